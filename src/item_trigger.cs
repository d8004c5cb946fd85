/*
 * Pickup box that hands a moto an item, then hides itself and comes back after 5 seconds. The
 * collider skips motos with player id 0. The object named player0 is handled by a distance check
 * in Update instead, which also adds to main_game's counters and shows the matching release
 * button.
 */
using UnityEngine;

public class item_trigger : MonoBehaviour {


    /// <summary>
    /// Seconds spent hidden; it counts only while child 0 is inactive.
    /// </summary>
    private float _t = 0.0f;
    public int m_item_id;

	// Use this for initialization
	void Start () {
	
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<moto>().m_player_id == 0 )
			{
				return;
			}
        int _id = m_item_id;
        if (_id == 4)
        {
            // Item 4 is a random pick: Random.Range with ints leaves out the top value, so the
            // result is 1, 2 or 3.
            _id = Random.Range(1, 4);
        }

        other.gameObject.GetComponent<moto>().m_item_id = _id;
        // Random.Range(5, 10) gives a value from 5 to 9.
        other.gameObject.GetComponent<moto>().m_release_time = Random.Range(5, 10);

        Debug.Log("道具" + m_item_id);

        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        GetComponent<SphereCollider>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (!transform.GetChild(0).gameObject.activeSelf)
        {
            _t += Time.deltaTime;
            if (_t > 5.0f)
            {
                _t = 0;
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(true);
				GetComponent<SphereCollider>().enabled =true;
            }
        }

        // Also requires child 0 to be active, so the box can't be taken again while it is hidden.
        if (Vector3.Distance(transform.position, GameObject.Find("player0").transform.position) < 1.5f &&
            transform.GetChild(0).gameObject.activeSelf)
        {

            int _id = m_item_id;
            if (_id == 4)
            {
                _id = Random.Range(1, 4);
            }
			
			sys.app.play_sound("sound/car3d_fang");

            // 1 adds to m_item_0 and shows release_missile, 2 adds to m_item_1 and shows
            // release_boom, and 3 adds to m_item_2 and shows release_upspeed.
            if (_id == 1)
            {
                main_game.self.m_item_0++;

                autodrome.GetInstance().m_item_panel.transform.FindChild("release_missile").gameObject.SetActive(true);

            } else if(_id==2)
            {
                main_game.self.m_item_1++;

                autodrome.GetInstance().m_item_panel.transform.FindChild("release_boom").gameObject.SetActive(true);

            }else if(_id==3)
            {
                main_game.self.m_item_2++;

                autodrome.GetInstance().m_item_panel.transform.FindChild("release_upspeed").gameObject.SetActive(true);

            }


            GameObject.Find("player0").transform.GetComponent<moto>().m_item_id = _id;
            GameObject.Find("player0").transform.GetComponent<moto>().m_release_time = Random.Range(5, 10);

            Debug.Log("道具" + m_item_id);

            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
			
			GetComponent<SphereCollider>().enabled =false;
        }
        

	}
}
