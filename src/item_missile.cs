/*
 * Steers a launched missile across the ground toward the nearest rival moto in front of it, and
 * blows it up after five seconds, on a hit, or when no ground is found below it. Each frame Update
 * picks a target from autodrome's motos, turns toward it with PointToAngle, moves forward, then
 * sets its height from a downward raycast. m_life is the shared timer: any value above 5 ends the
 * missile in the same frame.
 */
using UnityEngine;

public class item_missile : MonoBehaviour {

    public int m_point_id;
    public float m_speed = 120f;
	/// <summary>
	/// 100 means the missile is not launched yet, and Update does nothing until another value is
	/// set; that value is the launcher's id, and the moto with that id is never targeted.
	/// </summary>
	public int m_player_id = 100;
    /// <summary>
    /// Targeting only starts once this passes 0.1; a hit sets it to 100 and a missed ground raycast
    /// sets it to 10, and both values force the blast.
    /// </summary>
    private float m_life = 0;
    private float m_start_time = 0;
    private GameObject m_target_moto;
    private int m_road_layer;
    
	// Use this for initialization
	void Start () {
        m_road_layer = LayerMask.NameToLayer("road");
    }

    void OnTriggerEnter(Collider other)
    {
        

    }

	/// <summary>
	/// Returns the angle in radians of APoint around AOrigin on the x-z plane, from 0 up to under
	/// 2π, measured from +x toward +z; e.g. origin (0,0,0) and point (-1,0,1) give atan(-1) + π =
	/// 3π/4.
	/// </summary>
	double PointToAngle(Vector3 AOrigin, Vector3 APoint,float AEccentricity )
	 {  
	     if(APoint.x == AOrigin.x)
	     {  
	         if(APoint.z > AOrigin.z)
	         {  
	             return 90f / 180f * Mathf.PI;  
	         }
	         else
	         { 
	             return 270f / 180f * Mathf.PI;
	         } 
	     }
	     else if (APoint.z == AOrigin.z)
	     {  
	         if (APoint.x > AOrigin.x)
	         {  
	             return 0;  
	         }
	         else
	         { 
	             return 180f / 180f * Mathf.PI;
	         } 
	     }
	     else
	     {  
	         float ATan = Mathf.Atan((AOrigin.z - APoint.z) / (AOrigin.x - APoint.x) * AEccentricity);  
	         if ((APoint.x < AOrigin.x) && (APoint.z > AOrigin.z))
	         {
	             return (ATan + 180f / 180f * Mathf.PI);  
	         }
	         else if ((APoint.x < AOrigin.x) && (APoint.z < AOrigin.z))
	         {
	             return (ATan + 180f / 180f * Mathf.PI);  
	         }
	         else if ((APoint.x > AOrigin.x) && (APoint.z < AOrigin.z))
	         {
	             return (ATan + 360f / 180f * Mathf.PI);  
	         }
	         else
	         {
	             return ATan;  
	         }
	     }
	 }  
	
	// Update is called once per frame
	void Update () {

		if(m_player_id == 100)
		{
			return;
		}

		// Keeps the speed at 160 or more, so the 120 default is raised on the first active frame.
		if(m_speed<160)
		{
			m_speed=160;
		}

        float _last_dis = 10000f;
        GameObject _last_goal=null;
        // The loop is skipped while m_life is 0.1 or less, so no target is picked just after
        // launch.
        for(int i = 0;i<autodrome.GetInstance().m_motos.Count&&m_life>0.1f; ++i)
	    {
           GameObject _moto_player= autodrome.GetInstance().m_motos[i];
		
			if(_moto_player.GetComponent<moto>().m_player_id==m_player_id)
			{
				continue ;
			}
            Vector3 _p = (_moto_player.transform.position - transform.position);
			// Within 2 units the moto is stopped and m_life jumps to 100, so the missile explodes
			// at the end of this frame.
			if(_p.magnitude<2.0)
			{
                _moto_player.GetComponent<moto>().m_speed =0;
				m_life = 100;


				Debug.LogWarning("11111111   other   :"+_moto_player.name );
				if(_moto_player.name == "player0")
				{
					Debug.LogWarning("00000 1111  000");
					if(!_moto_player.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("Missile"))
					{
						_moto_player.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Missile");
						_moto_player.transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Missile");
					}
				}
			}
            float angle = (float)PointToAngle(transform.position, _moto_player.transform.position, 1);
            // Turns the math angle into a heading like localEulerAngles.y, with 0 along +z and
            // growing toward +x: 3π/4 becomes -135 + 90 = -45, and then 315.
            angle = -(angle) / 3.14f * 180 + 90;
            if (angle < 0)
            {
                angle = 360 + angle;
            }
			
            float _d_angle =Mathf.Abs(angle - transform.localEulerAngles.y);
			
            if (_p.magnitude < _last_dis)
            {//发现目标
                // A moto counts only if it lies within 30 degrees of the current heading, on
                // either side of 0/360; e.g. 350 against 5 gives 345, which passes the > 330 test.
                if (_d_angle < 30 || _d_angle > (360 - 30))
				{//在角度内
                    _last_goal = _moto_player;
					_last_dis = _p.magnitude;
				}
            }
		}

		// With no candidate this frame, the earlier target is kept.
		if(_last_goal)
		{
        	m_target_moto = _last_goal;
		}


        float _euler_y = transform.localEulerAngles.y;
        float _d_y;
        Vector3 _v=new Vector3(0,0,0);
		
        if(m_target_moto)
		{
	        float _angle = (float)PointToAngle(transform.position, m_target_moto.transform.position, 1);
	        _angle = -(_angle) / 3.14f * 180 + 90;
	        if (_angle < 0)
	        {
	            _angle = 360 + _angle;
	        }


	        _d_y = transform.eulerAngles.y - (_angle);
            if (_d_y < -180)
            {
                _d_y = _angle + 360 - transform.localEulerAngles.y;
            }
            if (_d_y > 180)
            {
                _d_y = (_angle) - (transform.localEulerAngles.y + 360);
            }

            // A positive value means the target heading is smaller, so the heading drops by 60
            // degrees per second; e.g. heading 90 and target 45 give 45, and the heading
            // decreases.
            if (_d_y > 0)
            {
                _euler_y -= 60 * Time.deltaTime;
            }
            else if (_d_y < 0)
            {
                _euler_y += 60 * Time.deltaTime;
            }

            _euler_y = _euler_y % 360;
        }

        // Moves along the heading: 90 degrees puts all of m_speed on +x and almost none on z,
        // scaled by deltaTime.
        _v.x = (float)System.Math.Sin(_euler_y / 180f * 3.1415) * m_speed;
        _v.z = (float)System.Math.Cos(_euler_y / 180f * 3.1415) * m_speed;
        _v.y = 0;
        _v *= Time.deltaTime;


        transform.localEulerAngles = new Vector3(0, _euler_y, 0);

        transform.position += _v;
        Vector3 _pos = transform.position;

        RaycastHit _info;
        // Holds the missile 0.8 above whatever the downward ray hits.
        if (Physics.Raycast(_pos, new Vector3(0, -1, 0), out _info ))
        {
            _pos.y = _info.point.y + 0.8f;
        }
        else
        {
            m_life =10;
        }
        transform.position = _pos;


        m_life += Time.deltaTime;
        m_start_time += Time.deltaTime;

        // Spawns the fire effect for one second and removes the missile.
        if(m_life>5.0f)
        {
            //爆炸
            GameObject txf_prefab = Resources.Load("unit/firexplosion_new") as GameObject;
            GameObject txf = Instantiate(txf_prefab, transform.position, transform.rotation) as GameObject;
            Destroy(txf, 1.0f);
        
            Destroy(this.gameObject);

            Debug.Log("导弹爆炸");

        }
       
	}
}
