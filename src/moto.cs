/*
 * Moves one racing motorcycle around a loop of track waypoints, steered either by the player's
 * input or, when m_auto is set, by the angle to the next target. restart_moto must run first: it
 * caches the CharacterController, resolves layers and resets state, and Update does nothing while
 * the controller is null. set_moto must also have run, because Update writes to the wheel and
 * speed-up transforms it finds. Each frame Update snaps the bike to the road height, steers and
 * leans, pushes away from other bikes, slows near road geometry, moves, then sets m_speed toward a
 * cap. That cap is raised by boost and lowered by an obstacle ahead. update_target_pos advances
 * m_point_id and the lap count m_count, and release_item fires held items.
 */
using UnityEngine;

public class moto : MonoBehaviour {
	public float m_rotate;						//旋转值
	public float m_rotateSpeed;					//旋转速度
	public float m_moto_rot;					//摩托车自身旋转值
	public float m_speed;						//移动速度
	public float m_controllability;				//可控性
	public float m_max_speed;					//最大速度值
	/// <summary>
	/// Caps the key-steering value m_rotateSpeed and the lean m_moto_angle.z, and is the heading
	/// error beyond which Update clamps the yaw to 40 degrees off the target.
	/// </summary>
	public float m_max = 88f;					//泊弯时摩托车最大旋转值
	public Transform m_moto_bady;				//摩托车对象
	public Transform m_front_wheel;				//前车轮对象
	public Transform m_back_wheel;				//后车轮对象
	public float m_min_collide_dis = 2f;		//碰撞判断距离
	public float m_force = 20f;					//速度增减值
	public bool m_auto = true;					//是否自动模式
	public Vector3 m_target_pos;				//目标位置
	/// <summary>
	/// Only y is used: restart_moto draws it from -0.6 to 0.6. Its sign picks the side of the road
	/// the target is shifted to, and its size is the fraction of the distance to road geometry on
	/// that side.
	/// </summary>
	public Vector3 m_add_pos;					//AI参数
	/// <summary>
	/// A push-away offset subtracted from each frame's movement. Update shrinks it every frame.
	/// </summary>
	public Vector3 m_add_speed;					//附加速度
	public Vector3 m_old_pos;					//上一个位置
	public GameObject m_camera;					//摄影机对象
	/// <summary>
	/// Seconds of boost left. While above zero, the speed cap is 1.6 times m_max_speed.
	/// </summary>
	public float m_add_speed_time;				//加速（氮气）时间
	public int m_point_id;						//跑道节点
	public int m_count;							//已跑圈数
	public int m_arrive;						//目标到达次数
	/// <summary>
	/// y is the yaw written to the root transform each frame. z is the lean, which also acts as the
	/// turn rate in degrees per second.
	/// </summary>
	public Vector3 m_moto_angle = new Vector3(0, 0, 0);//摩托车角度
	public int m_item_id;						//道具id
	/// <summary>
	/// Countdown before an auto bike uses its held item. The int overload of Random.Range gives 5
	/// to 9.
	/// </summary>
	public float m_release_time;				//道具使用时间
	public int m_player_id;						//玩家类型（0真实玩家，1-12ai
	private CharacterController m_controller;	//摩托车控制组件
	private CollisionFlags m_collisionFlags;	//摩托车碰撞组件
	private Transform m_up_speed_effect;		//加速光效
	/// <summary>
	/// Accumulates m_speed every frame and is used directly as the wheels' X angle.
	/// </summary>
	private float m_wheel_speed;				//车轮旋转速度
	/// <summary>
	/// Grows during boost. It pulls the chase camera back and adds 10 degrees of field of view per
	/// unit.
	/// </summary>
	private float m_add_cam_z;					//摄像机增加
	private int m_road_layer;					//跑道层级参数
	private int m_moto_layer;					//摩托车层级参数
	private int m_coin_layer;					//金币层级参数
	/// <summary>
	/// Read only in key steering: 1 turns left, 2 turns right, and any other value returns the
	/// steering to centre.
	/// </summary>
	public int m_dir;							//旋转方向
	public AudioSource m_audio_moto_0;
	public AudioSource m_audio_moto_1;
	public AudioSource m_audio_moto_2;
	public AudioSource m_audio_upspeed;
	public AudioSource m_audio_release;
	/// <summary>
	/// Baselines captured in Start. Update overwrites m_max_speed, m_force and m_controllability
	/// each frame for auto bikes, and scaling from these fixed values keeps the adjustment from
	/// compounding.
	/// </summary>
	private float ai_acc;
	private float ai_topSpeed;
	private float ai_control;
	private float ai_level;
	void Start() {
		ai_acc = m_force; 
		ai_topSpeed = m_max_speed;
		ai_control = m_controllability; 
		ai_level = 0;
	}
	void OnTriggerEnter(Collider other) {
		// m_moto_layer stays 0 until restart_moto sets it. Only other bikes' triggers stop this
		// bike dead.
		if (other.gameObject.layer != m_moto_layer) {
			return;
		}
		m_speed = 0;
		Debug.Log("摩托碰撞");
	}
	/// <summary>
	/// 设置摩托车
	/// </summary>
	public void set_moto(string name, int id) {
		GameObject moto_object;
		// id 0 loads the named prefab; any other id loads a random Ai_1 to Ai_4. The player prefab
		// keeps its parts one level deeper, under child 0, so the two branches search different
		// parents for the speedup, s and w children.
		if (id == 0) {
			moto_object = Resources.Load("unit/" + name) as GameObject;
		} else {
			moto_object = Resources.Load("unit/Ai_" + Random.Range(1, 5)) as GameObject;
		}
		GameObject moto = Instantiate(moto_object) as GameObject;
		moto.transform.parent = m_moto_bady;
		moto.transform.localPosition = new Vector3(0, 0, 0);
		moto.transform.localEulerAngles = new Vector3(0, 0, 0);
		if (id == 0) {
			m_up_speed_effect = moto.transform.GetChild(0).FindChild("speedup");
			m_front_wheel = moto.transform.GetChild(0).FindChild("s");
			m_back_wheel = moto.transform.GetChild(0).FindChild("w");
		} else {
			m_up_speed_effect = moto.transform.FindChild("speedup");
			m_front_wheel = moto.transform.FindChild("s");
			m_back_wheel = moto.transform.FindChild("w");
		}
		m_up_speed_effect.gameObject.SetActive(false);
		// Only the object named player0 plays the one-shot Ready animation.
		if (transform.gameObject.name == "player0") {
			moto.transform.GetChild(0).GetComponent<Animation>()["Ready"].wrapMode = WrapMode.Once;
			moto.transform.GetChild(0).GetComponent<Animation>().Play("Ready");
		}
	}
	/// <summary>
	/// 初始化设定
	/// </summary>
	public void restart_moto() {
		// Caching the controller here is what lets Update run, and the layer ids resolved below
		// are used by every raycast filter.
		m_controller = GetComponent<CharacterController>();
		m_moto_bady = transform.FindChild("moto_bady");
		int angle_y = Random.Range(0, 360);
		m_add_pos.x = 0;
		m_add_pos.z = 0;
		m_add_pos.y = Random.Range(-0.6f, 0.6f);
		m_road_layer = LayerMask.NameToLayer("road");
		m_moto_layer = LayerMask.NameToLayer("moto");
		m_coin_layer = LayerMask.NameToLayer("coin");
		m_release_time = Random.Range(5, 10);
		m_wheel_speed = 0f;
		m_add_speed_time = 0;
		m_moto_bady.localEulerAngles = new Vector3(0, 0, 0);
		m_add_speed = new Vector3(0, 0, 0);
		m_item_id = 0;
		m_point_id = 0;
		m_count = 0;
		m_arrive = 0;
		m_add_cam_z = 0;
		m_rotate = 0;
		m_rotateSpeed = 0;
		m_moto_rot = 0;
		m_speed = 0;
		// Runs before the target is used, so m_target_pos is valid and m_point_id may already
		// advance past point 0 if point 1 is closer.
		update_target_pos();
		m_moto_angle = transform.localEulerAngles;
		if (m_up_speed_effect != null){
			m_up_speed_effect.gameObject.SetActive(false);
		}
		m_old_pos = transform.position;
	}
	/// <summary>
	/// An id at or past the point count wraps to 0, so asking for m_point_id + 1 at the last point
	/// returns the first point.
	/// </summary>
	private Vector3 get_point_pos(int id) {
		if (autodrome.GetInstance().m_points.Count <= id)
			id = 0;
		return ((GameObject)autodrome.GetInstance().m_points[id]).transform.position;
	}
	/// <summary>
	/// 更新目标点
	/// </summary>
	private void update_target_pos() {
		// Without a track instance the previous target is kept unchanged.
		if (!autodrome.GetInstance()) {
			return;
		}
		Vector3 temp = get_point_pos(m_point_id) - transform.position;
		Vector3 temp2 = get_point_pos(m_point_id + 1) - transform.position;
		// Advances at most one point per call, once the following point is closer than the current
		// one. Wrapping back to 0 counts a lap.
		if (temp.magnitude > temp2.magnitude) {
			m_point_id++;
			if (autodrome.GetInstance().m_points.Count <= m_point_id) {
				m_point_id = 0;
				m_count++;
			}
		}
		m_target_pos = get_point_pos(m_point_id + 1);
		float t0 = (float)PointToAngle(transform.position, m_target_pos, 1.0f);
		// Turns the radian angle into a Unity yaw in degrees, where yaw 0 faces +z. A target along
		// +z gives PI/2, so -90 + 90 = 0. A target along +x gives 0, so the yaw is 90.
		t0 = (-t0 / 3.14f) * 180f + 90f;
		if (t0 < 0) {
			t0 = 360 + t0;
		}
		// A positive offset looks sideways at yaw t0 + 90, which is to the right of travel. The
		// ray starts 3 units up, and a road hit shifts the target by hit.distance times the
		// fraction. For example, a hit 10 away with y = 0.4 moves the target 4 units.
		if (m_add_pos.y > 0) {
			Vector3 add_pos = new Vector3(0, 0, 0);
			add_pos.x = Mathf.Sin(0.01744444f * (t0 + 90));
			add_pos.z = Mathf.Cos(0.01744444f * (t0 + 90));
			RaycastHit hit;
			if (Physics.Raycast(transform.position + new Vector3(0, 3, 0), add_pos, out hit)) {
				if (hit.transform.gameObject.layer == m_road_layer) {
					float len = hit.distance * m_add_pos.y;
					add_pos.x *= len;
					add_pos.z *= len;
					m_target_pos += add_pos;
					Debug.DrawLine(m_target_pos - add_pos, m_target_pos, new Color(1, 1, 1));
				}
			}
		} else {
			Vector3 add_pos = new Vector3(0, 0, 0);
			add_pos.x = Mathf.Sin(0.01744444f * (t0 - 90));
			add_pos.z = Mathf.Cos(0.01744444f * (t0 - 90));
			RaycastHit hit;
			if (Physics.Raycast(transform.position + new Vector3(0, 3, 0), add_pos, out hit)) {
				if (hit.transform.gameObject.layer == m_road_layer) {
					float len = hit.distance * Mathf.Abs(m_add_pos.y);
					add_pos.x *= len;
					add_pos.z *= len;
					m_target_pos += add_pos;
					Debug.DrawLine(m_target_pos - add_pos, m_target_pos, new Color(1, 0, 0));
				}
			}
		}
	}
	/// <summary>
	/// 摩托车到达检测
	/// </summary>
	public void arrive() {
		// Acts only on the last waypoint or after the first lap. The non-auto bike counts
		// arrivals, and reaching the map's round count minus one triggers the last-lap voice for
		// categories 0 and 2 and the last-lap UI for category 0. In category 1, TT_Count keeps the
		// highest m_arrive seen.
		if ((autodrome.GetInstance().m_points.Count - 1 == m_point_id) || m_count > 0) {
			if (!m_auto) {
				m_arrive++;
				if (m_arrive == sys.app.m_t_map[sys.app.m_select_map].m_round - 1) {
					if (sys.app.m_t_map[sys.app.m_select_map].m_category == 0 || sys.app.m_t_map[sys.app.m_select_map].m_category == 2) {
						sys.app.play_ZHYQ("sound/hff_zuihouyiquan");
					}
					if (sys.app.m_t_map[sys.app.m_select_map].m_category == 0) {
						autodrome.GetInstance().m_last.transform.GetComponent<san>().nowState = 1;
						autodrome.GetInstance().m_last.transform.FindChild("Tip").GetComponent<UILabel>().text = "最后一圈";
						autodrome.GetInstance().m_last.gameObject.SetActive(true);
					}
				}
				Debug.Log("第" + m_count + "圈");
			}
			if (sys.app.m_t_map[sys.app.m_select_map].m_category == 1) {
				if (m_arrive > autodrome.TT_Count)
					autodrome.TT_Count = m_arrive;
			}
		}
	}
	/// <summary>
	/// 设置方向
	/// </summary>
	public void set_directer(int id, string anim) {
		Debug.Log(sys.app.m_t_directer[id].m_name);
		Debug.Log(sys.app.m_select_moto);
		// The prefab path joins the directer's name with the selected motorcycle. The result is
		// parented under the body with the same rotation as the body's first child.
		GameObject directer_object = Resources.Load("directer/" + sys.app.m_t_directer[id].m_name + sys.app.m_select_moto) as GameObject;
		GameObject directer = Instantiate(directer_object) as GameObject;
		directer.transform.parent = m_moto_bady;
		directer.transform.localPosition = new Vector3(0, 0, 0);
		directer.transform.localEulerAngles = m_moto_bady.GetChild(0).localEulerAngles;
		// Only the object whose root is named player0 plays the requested animation once.
		if (directer.transform.root.name != "player0") {
			return;
		}
		directer.transform.GetChild(0).GetComponent<Animation>()[anim].wrapMode = WrapMode.Once;
		directer.transform.GetChild(0).GetComponent<Animation>().Play(anim);
	}
	/// <summary>
	/// 计算花式夹角
	/// </summary>
	private double PointToAngle(Vector3 AOrigin, Vector3 APoint, float AEccentricity) {
		// Returns the angle of APoint around AOrigin in the x-z plane, in radians, with +x at 0
		// and +z at PI/2. Equal x or z values are handled first so the slope never divides by
		// zero. Example: a point at (-1, 0, 1) from the origin has slope -1 and Atan -PI/4, and
		// since x is smaller and z larger the result is PI - PI/4 = 3PI/4.
		if (APoint.x == AOrigin.x) //正左的点或正右的点
		{
			if (APoint.z > AOrigin.z) //正左的点
				return Mathf.PI / 2;
			return Mathf.PI * 3 / 2;
		} else if (APoint.z == AOrigin.z) //正上或正下
		{
			if (APoint.x > AOrigin.x) //正上
				return 0;
			return Mathf.PI;
		}
		float ATan = Mathf.Atan((AOrigin.z - APoint.z) / (AOrigin.x - APoint.x) * AEccentricity);
		if (APoint.x < AOrigin.x && APoint.z > AOrigin.z)//第1象限  
			return Mathf.PI + ATan;
		else if (APoint.x < AOrigin.x && APoint.z < AOrigin.z)//第2象限   
			return Mathf.PI + ATan;
		else if (APoint.x > AOrigin.x && APoint.z < AOrigin.z) //第3象限 
			return Mathf.PI * 2 + ATan;
		else
			return ATan;
	}
	public void release_item(int i) {
		// A non-zero argument replaces the held item and fires it at once, while 0 fires whatever
		// is held. Item 3 boosts for 2 seconds, 2 drops a bomb 0.8 below the bike, and 1 launches
		// a missile carrying the current waypoint. The slot is cleared afterwards.
		if (i != 0) {
			m_item_id = i;
		}
		if (m_item_id == 0) {
			return;
		}
		if (m_item_id == 3) {
			m_add_speed_time = 2f;
			if (m_player_id == 0) {
				m_speed = m_max_speed;
				m_audio_upspeed.Play();
			}
		} else if (m_item_id == 2) {
			if (m_player_id == 0) {
				m_audio_release.Play();
			}
			GameObject item = Resources.Load("unit/use_boom") as GameObject;
			GameObject use = Instantiate(item, transform.position - new Vector3(0, 0.8f, 0), transform.rotation) as GameObject;
			use.GetComponent<boom_trigger>().m_player_id = m_player_id;
		} else if (m_item_id == 1) {
			GameObject item = Resources.Load("unit/missile") as GameObject;
			GameObject use = Instantiate(item, transform.position, transform.localRotation) as GameObject;
			use.GetComponent<item_missile>().m_player_id = m_player_id;
			use.GetComponent<item_missile>().m_point_id = m_point_id;
		}
		m_item_id = 0;
	}
	void Update() {
		// Guards run in this order: pause, results screen (player0's camera orbits the bike),
		// tutorial pause, and then a missing controller.
		if (autodrome.GetInstance().pause_panel.gameObject.activeSelf) {
			return;
		}
		if (autodrome.GetInstance().accouts_panel.gameObject.activeSelf) {
			if (transform.gameObject.name == "player0") {
				m_camera.transform.RotateAround(transform.position, Vector3.up, 10.0f * Time.deltaTime);
			}
			return;
		}
		if (autodrome.GetInstance().teachPause) {
			return;
		}
		if (m_controller == null) {
			return;
		}
		// Snaps the bike to 0.8 above the road directly below. No road hit leaves the height
		// unchanged.
		Vector3 pos = transform.position;//检测刷新高度
		RaycastHit hit;
		if(Physics.Raycast(pos, new Vector3(0, -1f, 0), out hit)) {
			if (hit.transform.gameObject.layer == m_road_layer) {
				pos.y = hit.point.y + 0.8f;
				transform.position = pos;
			}
		}
		// During the start countdown only the camera is placed, from the chosen view mode. Nothing
		// moves.
		if (autodrome.GetInstance().m_start_time < 4) {
			if (m_camera != null) {
				if (sys.app.m_shijiao == 0) {
					m_camera.transform.localPosition = new Vector3(0, 1.6f, -4.06f - m_add_cam_z);
				} else {
					m_camera.transform.localPosition = new Vector3(0f, 1f, .9f);
				}
				m_camera.transform.localEulerAngles = new Vector3(9.79f, 0, 0);
			}
			return;
		}
		if (transform.gameObject.name == "player0" && !transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.isPlaying) {
			transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation["Move"].wrapMode = WrapMode.Loop;
			transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Move");
			transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation["Move"].wrapMode = WrapMode.Loop;
			transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Move");
		}
		// At a standstill both engine sounds are restarted on every frame.
		if (m_speed == 0) {
			m_audio_moto_0.Play();
			m_audio_moto_1.Play();
		}
		float target_rot = (float)PointToAngle(transform.position, m_target_pos, 1.0f);
		target_rot = (-target_rot / 3.14f) * 180f + 90f;
		if (target_rot < 0) {
			target_rot = 360 + target_rot;
		}
		// After the two raycasts below, left.z and right.z hold the distance to road geometry on
		// each side when one is hit.
		Vector3 left = new Vector3(0, 0, 0);
		Vector3 right = new Vector3(0, 0, 0);
		left.x = Mathf.Sin(0.01744444f * (target_rot - 90));
		left.z = Mathf.Cos(0.01744444f * (target_rot - 90));
		right.x = Mathf.Sin(0.01744444f * (target_rot + 90));
		right.z = Mathf.Cos(0.01744444f * (target_rot + 90));
		if (Physics.Raycast(transform.position + new Vector3(0, 3, 0), left, out hit)) {
			if (hit.transform.gameObject.layer == m_road_layer) {
				left.z = hit.distance;
			}
		}
		if (Physics.Raycast(transform.position + new Vector3(0, 3, 0), right, out hit)) {
			if (hit.transform.gameObject.layer == m_road_layer) {
				right.z = hit.distance;
			}
		}
		// Taken before update_target_pos, so auto steering this frame uses the angle to the
		// previous target.
		float rot = target_rot - transform.localEulerAngles.y;
		update_target_pos();//更新目标点
		if (!m_auto) {
			if (sys.app.m_controller == 0)
			{/*重力感测转向*/
				// Tilt steering: the device's sideways acceleration times 180.
				m_rotateSpeed = -Input.acceleration.x * 180f;
			}
			else
			{/*按键转向*/
				// Keys ramp the value by 100 per second up to plus or minus m_max. With no key
				// held it returns to 0 at twice that rate, snapping to 0 once inside one step.
				float add_roate = Time.deltaTime * 100f;
				if (m_dir == 1)
				{/*左*/
					if (m_rotateSpeed < m_max)
					{
						m_rotateSpeed += add_roate;
					}
				}
				else if (m_dir == 2)
				{/*右*/
					if (m_rotateSpeed > -m_max)
					{
						m_rotateSpeed -= add_roate;
					}
				}
				else
				{
					if (Mathf.Abs(m_rotateSpeed) > add_roate)
					{
						if (m_rotateSpeed > 0)
						{
							m_rotateSpeed -= (add_roate * 2f);
						}
						else
						{
							m_rotateSpeed += (add_roate * 2f);
						}
					}
					else
					{
						m_rotateSpeed = 0;
					}
				}
			}
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				// In the Windows editor the mouse overrides all input: x = 400 steers straight,
				// and each pixel adds 0.3.
				m_rotateSpeed = (400 - Input.mousePosition.x) * 0.3f;
			}
			if (Input.GetKeyUp(KeyCode.A))
			{
				release_item(0);
			}
		}else {
			if(m_item_id > 0){
				// The item fires only after the countdown drops below zero. The countdown keeps
				// running while an item is held.
				if(m_release_time < 0){
					release_item(0);	
				}
				m_release_time -= Time.deltaTime;
			}
		}
		if(m_auto){
			if(transform.gameObject.name != "player0"){
				moto m = autodrome.GetInstance().m_motos[0].GetComponent<moto>();
				// Progress is laps times the point count plus the point id, compared with the
				// first bike in m_motos. More than 3 points ahead gives level -1 (limits times
				// 0.95), and more than 3 behind gives level 1 (times 1.05).
				if(m_count * autodrome.GetInstance().m_points.Count + m_point_id > m.m_count * autodrome.GetInstance().m_points.Count + m.m_point_id + 3){
					ai_level = -1;
				}else if(m_count * autodrome.GetInstance().m_points.Count + m_point_id < m.m_count * autodrome.GetInstance().m_points.Count + m.m_point_id - 3){
					ai_level = 1;
				} else {
					ai_level = 0;
				}
				m_max_speed = (0.05f * ai_level + 1) * ai_topSpeed; 
				m_force = (0.05f * ai_level + 1) * ai_acc; 
				m_controllability = (0.05f * ai_level + 1) * ai_control; 
			}
			// Wraps the error into the range -180 to 180. Target 10 with yaw 350 gives -340, which
			// becomes 20, so m_rotateSpeed is -120 and the yaw below increases toward the target.
			if (rot < -180) {
				rot = target_rot + 360 - transform.localEulerAngles.y;						
			}
			if (rot > 180) {
				rot = target_rot - (transform.localEulerAngles.y + 360);
			}
			m_rotateSpeed = -rot * 6f;
		}
		// Near road geometry on either side, the lean is nudged by a tenth of the left-right
		// distance difference.
		if (left.z < m_min_collide_dis || right.z < m_min_collide_dis) {//切弯时的限制
			m_moto_angle.z += (left.z - right.z) * 0.1f;
		}
		if (m_moto_angle.z != m_rotateSpeed) {//根据加速度旋转摩托
			// Eases the lean toward m_rotateSpeed at m_controllability per second.
			m_moto_angle.z += (m_rotateSpeed - m_moto_angle.z) * Time.deltaTime * m_controllability;
		}
		if (m_moto_angle.z > m_max) { //最大旋转值限制
			m_moto_angle.z = m_max;
		}
		if (m_moto_angle.z < -m_max) {
			m_moto_angle.z = -m_max;
		}
		// The body shows only half of the lean.
		m_moto_bady.localEulerAngles = new Vector3(0, 0, m_moto_angle.z * 0.5f);
		// The lean doubles as the turn rate: the yaw drops by z degrees per second. An error of at
		// least m_max places the yaw 40 degrees off the target, on the side of the error.
		float rot2 = transform.localEulerAngles.y - m_moto_angle.z * Time.deltaTime;
		float rot3 = target_rot - rot2;
		if (rot3 < -180) {
			rot3 = target_rot + 360 - rot2;
		}
		if (rot3 > 180) {
			rot3 = target_rot - (rot2 + 360);
		}
		if (Mathf.Abs(rot3) < m_max) {
			m_moto_angle.y = rot2;
		} else {
			if (rot3 > 40) {
				m_moto_angle.y = target_rot - 40;
			}
			if (rot3 < -40) {
				m_moto_angle.y = target_rot + 40;
			}
		}
		transform.localEulerAngles = new Vector3(0, m_moto_angle.y, 0);
		if (m_camera != null) {
			if (sys.app.m_shijiao == 0) {
				m_camera.transform.localPosition = new Vector3(0, 1.6f, -4.06f - m_add_cam_z);
			} else {
				m_camera.transform.localPosition = new Vector3(0f, 1f, .9f);
			}
			// The camera rolls by a fifth of the lean, and the field of view widens during boost.
			m_camera.transform.localEulerAngles = new Vector3(9.79f, 0, -m_moto_angle.z * 0.2f);
			m_camera.GetComponent<Camera>().fieldOfView = 60f + m_add_cam_z * 10;
		}
		Vector3 moveDirection = new Vector3(0, 0, 0);
		// Moves along the yaw at m_speed per second, with the push-away offset subtracted.
		moveDirection.x = (float)System.Math.Sin(transform.localEulerAngles.y / 180 * 3.1415f) * m_speed;
		moveDirection.z = (float)System.Math.Cos(transform.localEulerAngles.y / 180 * 3.1415f) * m_speed;
		moveDirection *= Time.deltaTime;
		// Decays the push by deltaTime * 10 of itself. At 60 fps about 17 percent is lost each
		// frame.
		m_add_speed -= m_add_speed * Time.deltaTime * 10f;
		moveDirection -= m_add_speed;
		for (int i = 0; i < autodrome.GetInstance().m_motos.Count; i++) {
			GameObject moto = autodrome.GetInstance().m_motos[i];
			// A bike with a different player id less than 1 unit from the predicted position sets
			// a horizontal push of length 0.1 toward it, which is subtracted. When several
			// overlap, the last one checked wins.
			if (moto.GetComponent<moto>().m_player_id != m_player_id) {
				Vector3 this_diff = moto.transform.position - (transform.position + moveDirection);
				if (this_diff.magnitude < 1f) {
					m_add_speed = this_diff;
					m_add_speed.y = 0f;
					m_add_speed.Normalize();
					m_add_speed *= 0.1f;
				}
			}
		}
		if (moveDirection.magnitude > 0) {
			// Road geometry within 1 unit along the movement stops the bike and zeroes its speed.
			// Within 2.5 units the step is scaled by d / 2.5, so at 2 units it shrinks to 0.8.
			// Boost does not change this.
			if (Physics.Raycast(transform.position, moveDirection, out hit)) {
				if (hit.transform.gameObject.layer == m_road_layer) {
					float d = Vector3.Distance(transform.position, hit.point);
					if(m_add_speed_time > 0){
						if (d < 1f) {
							moveDirection = moveDirection.normalized * 0;
							m_speed = 0;
						} else if (d < 2.5f) {
							moveDirection = moveDirection * d / 2.5f;
						}
					}else{
						if (d < 1f) {
							moveDirection = moveDirection.normalized * 0;
							m_speed = 0;
						} else if (d < 2.5f) {
							moveDirection = moveDirection * d / 2.5f;
						}
					}
				}
			}
		}
		// The returned flags decide below whether the bike accelerates.
		m_collisionFlags = m_controller.Move(moveDirection);
		float maxSpeed = m_max_speed;
		// Boost raises the cap and runs its animations and effect. The camera pull-back grows at 5
		// per second while it is below the remaining boost time, and shrinks at 1 per second after
		// boost ends.
		if (m_add_speed_time > 0) {
			maxSpeed *= 1.6f;
			m_add_speed_time -= Time.deltaTime;
			if (m_add_speed_time > 0) {
				if (transform.gameObject.name == "player0" && !transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("SpeedUP")) {
					transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation["SpeedUP"].wrapMode = WrapMode.Loop;
					transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("SpeedUP");
					transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation["SpeedUP"].wrapMode = WrapMode.Loop;
					transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("SpeedUP");
				}
				m_up_speed_effect.gameObject.SetActive(true);
			} else {
				if (transform.gameObject.name == "player0" && transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("SpeedUP")) {
					transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Move");
					transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Move");
				}
				m_up_speed_effect.gameObject.SetActive(false);
			}
			if (m_add_cam_z < m_add_speed_time) {
				m_add_cam_z += Time.deltaTime * 5f;
			}
		} else {
			if (m_add_cam_z > 0) {
				m_add_cam_z -= Time.deltaTime;
			}
		}
		Vector3 moveDirection2 = new Vector3(0, 0, 0);
		moveDirection2.x = Mathf.Sin(0.01744444f * transform.localEulerAngles.y);
		moveDirection2.z = Mathf.Cos(0.01744444f * transform.localEulerAngles.y);
		// The y component is the height change since the last frame, so the forward probe follows
		// the slope.
		moveDirection2.y = transform.position.y - m_old_pos.y;
		m_old_pos = transform.position;
		float line_height = 100.0f;
		if (Physics.Raycast(transform.position + new Vector3(0, 2, 0), moveDirection2, out hit)) {
			if (hit.transform.gameObject.layer == m_road_layer) {
				line_height = hit.distance;
				if (line_height < 30) {
					Debug.DrawLine(transform.position + new Vector3(0, 2, 0), hit.point, new Color(1, 0, 0));
				} else {
					Debug.DrawLine(transform.position + new Vector3(0, 2, 0), hit.point, new Color(1, 1, 0));
				}
			}
		}
		// Road geometry closer than 10 units ahead lowers the cap in proportion: at 4 units the
		// cap becomes 0.4 of itself. With no hit the probe stays at 100 and the cap is unchanged.
		if (line_height < 10) {
			maxSpeed *= line_height / 10f;
		}
		// Only a pure side contact, not combined with other flags, bleeds speed above 40 by 1 per
		// second. Otherwise the bike gains m_force per second below the cap, or loses
		// m_controllability times 10 per second above it.
		if (m_collisionFlags == CollisionFlags.Sides) {//碰撞处理
			if (m_speed > 40) {
				m_speed -= Time.deltaTime * 1;
			}
		} else {
			if (m_speed < maxSpeed) {
				m_speed += Time.deltaTime * m_force;
			} else {
				m_speed -= Time.deltaTime * m_controllability * 10f;
			}
		}
		m_wheel_speed += m_speed;
		m_front_wheel.localEulerAngles = new Vector3(m_wheel_speed, 0, 0);
		m_back_wheel.localEulerAngles = new Vector3(m_wheel_speed, 0, 0);
	}
}
