/*
 * Runs one race on the map chosen in sys.app, covering setup, the HUD, the race rules for four map
 * categories, the tutorial and the handoff to the results screen. Start configures labels and
 * timers from the map table. The first Update calls restart_autodrome, which builds the waypoint
 * list, spawns the player bike (index 0) and AI bikes at spawn markers, scatters item pickups and
 * opens plane_Panel. While that panel is open Update does nothing. After it closes, Update runs a
 * four-second countdown, advances the race clock, ranks the player, refreshes the minimap and
 * speed HUD, and applies the category's end rule. Each GameOver method sets m_end_time, and Update
 * counts that down before opening the results panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller for the race. Other scripts reach it through the static m_autodrome set in
/// Awake. Almost all race state is read from and written to sys.app, main_game.self and
/// account.self.
/// </summary>
public class autodrome : MonoBehaviour {
	/// <summary>
	/// Race clock in seconds. It only advances while the player has not reached the map's round
	/// count; every end condition and the stored score use it.
	/// </summary>
	public float m_time       = 0;
	/// <summary>
	/// Extra delay added before the first elimination in category 1. It starts at FT_Time and is
	/// zeroed once the first elimination happens.
	/// </summary>
	private float fT_Time     = 0;
	/// <summary>
	/// Value of m_time at the most recent elimination; the next one is due TT_Time seconds after
	/// it.
	/// </summary>
	private float t_time      = 0;
	/// <summary>
	/// Time limit for category 2 maps, copied from the map table in Start.
	/// </summary>
	public float XianShi_time = 0;
	/// <summary>
	/// Divisor that maps world x/z to minimap coordinates. For example, x 250 and z -100 with a
	/// size of 5 give an icon at (50, -20).
	/// </summary>
	public float m_minmap_size = 1;


	public UILabel         m_ranking_label;
	public UILabel         m_speed_label;
	public UILabel         m_quan_label;
	public UILabel         m_time_label;
	public UILabel         m_start_time_label;
	public GameObject      m_speed_bar;
	public GameObject      m_map_panel;

	public UILabel         m_gold_label;
	public GameObject      m_MaxTL_Panel;
	/// <summary>
	/// Minimap icons, one per bike, in the same order as m_motos. restart_game and the HUD loop
	/// index both lists together.
	/// </summary>
	public ArrayList       m_unit_points;
	/// <summary>
	/// Item pickups spawned by add_item.
	/// </summary>
	public ArrayList       m_items;

	public UIPanel accouts_panel;
	public UIPanel teach_panel;
	public UIPanel Tip_panel;
	/// <summary>
	/// True only while the first-run tutorial is active; Update calls ShowTeaching only while it is
	/// set.
	/// </summary>
	private bool isTeaching = false;
	private float teachTime = 0f;
	private int teachStep   = 0;
	/// <summary>
	/// While true, Update returns before m_start_time advances, which freezes the race clock and
	/// ranking. ShowTeaching keeps running, so its own timer keeps going.
	/// </summary>
	public bool teachPause = false;
	/// <summary>
	/// The three release methods set teachPass1 to teachPass3 the first time each item is used;
	/// ShowTeaching waits on them to move to the next step.
	/// </summary>
	public bool teachPass0 = false;
	public bool teachPass1 = false;
	public bool teachPass2 = false;
	public bool teachPass3 = false;
	public bool teachPass4 = false;

	public UIPanel main_panel;
	public UIPanel pause_panel;
	public UIPanel plane_Panel;
    /// <summary>
    /// Place number printed in the next elimination message. It counts down from 7 with each AI
    /// bike removed and is reset to 7 in restart_autodrome.
    /// </summary>
    private int delect_ID = 7;

	public GameObject      m_bomb;
	public GameObject      m_missile;
	public GameObject      m_upspeed;
	public UILabel         m_input_label;
	public UILabel         m_sound_label;
	public UIPanel         m_back_panel;
	public UIPanel         m_item_panel;
	/// <summary>
	/// Guard that makes restart_autodrome run only once after Start clears it, even though Update
	/// calls it every frame.
	/// </summary>
	public bool            m_restart_autodrome = false;

	/// <summary>
	/// Bikes in spawn order. Index 0 is always the player, and each bike's name is "player" plus
	/// its index, which TaoTai parses back.
	/// </summary>
	public List<GameObject> m_motos = new List<GameObject>();
	public ArrayList       m_star  = new ArrayList();

	public  static        int TT_Count     = 0;
	public  float         TT_Time       = 15;
	public  float         FT_Time       = 30;
	public  float         FL_Time       = 50;
	/// <summary>
	/// Last rank shown on the HUD. It starts at 0, so the first computed rank always counts as a
	/// change.
	/// </summary>
	private int           m_ranking     = 0;
	/// <summary>
	/// Seconds since the race view went live: 0 to 4 is the countdown, and from 4 on the race runs.
	/// It stops advancing while teachPause is set.
	/// </summary>
	public float          m_start_time  = 0;
	/// <summary>
	/// Set to 1.0 by every GameOver method. While it is positive, Update only fades in the back
	/// panel and then opens the results.
	/// </summary>
	public float          m_end_time    = 0;
	/// <summary>
	/// Gates for pausing and for the three item buttons. The tutorial clears them all and opens
	/// them one at a time.
	/// </summary>
	public bool           pauseCan      = true;
	public bool           daodanCan     = true;
	public bool           dileiCan      = true;
	public bool           jiasuCan      = true;

	/// <summary>
	/// Waypoints found by name, in numeric order.
	/// </summary>
	public ArrayList        m_points;
	/// <summary>
	/// Pool of multipliers for AI bike stats. Each AI bike draws one and removes it, so no two
	/// bikes share an entry.
	/// </summary>
	private List<float>    _parameters = new List<float>();
	public UISprite         m_left_button;
	public UISprite         m_right_button;
	public GameObject       m_cam;
	public GameObject       m_last;
	public UISprite         m_not_gold;

	public GameObject       m_camera_speedline;
	public AudioSource      m_sound;

	/// <summary>
	/// Most recent instance, assigned in Awake and returned by GetInstance.
	/// </summary>
	public static autodrome m_autodrome;

	public static autodrome GetInstance(){
		return m_autodrome;
	}

	public void Awake(){
		m_autodrome = this;
	}

	public void select_menu(){
		Application.LoadLevel("select");
	}

	/// <summary>
	/// Sets up the HUD for the map's category: 0 hides the timer and shows laps and rank, 1 shows
	/// an elimination timer and rank, 2 shows a timer and laps without rank, and 3 hides laps.
	/// </summary>
	void Start () {
		if(sys.app.m_t_map[sys.app.m_select_map].m_category == 0)
		{
			m_time_label.gameObject.SetActive(false);
			m_quan_label.transform.localPosition = m_time_label.transform.localPosition;
			m_quan_label.text = "圈数：";
			m_ranking_label.text = "排名：";
		}
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 1)
		{
			m_quan_label.gameObject.SetActive(false);
			m_time_label.text = "淘汰计时：";
			m_quan_label.text = "圈数：";
			m_ranking_label.text = "排名：";
		}
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 2)
		{
			m_ranking_label.gameObject.SetActive(false);
			m_time_label.text = "计时：";
			m_quan_label.text = "圈数：";
		}
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3)
		{
			m_quan_label.gameObject.SetActive(false);
			m_time_label.text = "计时：";
			m_ranking_label.text = "奖励关卡";
		}


		// Timers and the minimap scale come from the selected map. fT_Time must be reset here
		// because the category 1 logic consumes it.
		m_minmap_size   = sys.app.m_t_map[sys.app.m_select_map].min_map_size;
		TT_Time         = sys.app.m_t_map[sys.app.m_select_map].tt_time;
		FT_Time         = sys.app.m_t_map[sys.app.m_select_map].ft_time;
		FL_Time         = sys.app.m_t_map[sys.app.m_select_map].fl_time;
		XianShi_time    = sys.app.m_t_map[sys.app.m_select_map].xianshi_time;
		m_restart_autodrome = false;
		fT_Time        = FT_Time;
		m_cam = GameObject.Find("Camera");

		if(sys.app.m_t_map[sys.app.m_select_map].m_category == 0)
			plane_Panel.transform.FindChild ("Stretch").FindChild ("GameObject").FindChild ("Tip_cate").GetComponent<UISprite> ().spriteName = "hy-gq-tubiao1";
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 1)
			plane_Panel.transform.FindChild ("Stretch").FindChild ("GameObject").FindChild ("Tip_cate").GetComponent<UISprite> ().spriteName = "hy-gq-tubiao3";
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 2)
			plane_Panel.transform.FindChild ("Stretch").FindChild ("GameObject").FindChild ("Tip_cate").GetComponent<UISprite> ().spriteName = "hy-gq-tubiao4";
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3)
			plane_Panel.transform.FindChild ("Stretch").FindChild ("GameObject").FindChild ("Tip_cate").GetComponent<UISprite> ().spriteName = "hy-gq-tubiao2";
	}

	/// <summary>
	/// Writes the stock counts held in sys.app into the three item button labels.
	/// </summary>
	public void update_item(){
		m_bomb.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_0.ToString( );
		m_missile.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_1.ToString( );
		m_upspeed.transform.FindChild("Label").GetComponent<UILabel>().text = sys.app.m_item_2.ToString( );
	}

	/// <summary>
	/// Shows the left/right touch buttons when the controller mode is 1 and hides them when it is
	/// 0. It only toggles when the current visibility disagrees, so it is cheap to call every
	/// frame.
	/// </summary>
	private void updata_config(){
		if(sys.app.m_controller == 1 && m_left_button.gameObject.activeSelf == false){
			m_left_button.gameObject.SetActive(true);
			m_right_button.gameObject.SetActive(true);
		}

		if(sys.app.m_controller == 0 && m_left_button.gameObject.activeSelf == true){
			m_left_button.gameObject.SetActive(false);
			m_right_button.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The three controller methods set the player bike's m_dir: 2 for right, 1 for left and 0 when
	/// the button is released.
	/// </summary>
	public void controller_right () {
		GameObject _moto = m_motos[0];
		_moto.GetComponent<moto>().m_dir = 2;
	}

	public void controller_left () {
		GameObject _moto = m_motos[0];
		_moto.GetComponent<moto>().m_dir = 1;
	}

	public void controller_release () {
		GameObject _moto = m_motos[0];
		_moto.GetComponent<moto>().m_dir = 0;
	}

	/// <summary>
	/// Any positive mode goes back to 0 and 0 goes to 1, then the buttons are refreshed.
	/// </summary>
	public void controller_game(){
		if(sys.app.m_controller > 0)
			sys.app.m_controller = 0;
		else
			sys.app.m_controller = 1;
		updata_config();
	}

    /// <summary>
    /// Builds the race once: item stock, waypoints, bikes, AI stats and pickups. It ends by showing
    /// plane_Panel, which holds Update until that panel closes.
    /// </summary>
    public void restart_autodrome()
    {
        if (m_restart_autodrome)
		   return;
	    // On the first run (m_teaching 0) the tutorial starts with every button locked and one of
	    // each item. Otherwise the race starts with no items.
	    if(sys.app.m_teaching == 0)
        {
            isTeaching = true;
			pauseCan   = false;
			daodanCan  = false;
			dileiCan   = false;
			jiasuCan   = false;
			main_game.self.m_item_0 = 1;
			main_game.self.m_item_1 = 1;
			main_game.self.m_item_2 = 1;
		}
        else
        {
			main_game.self.m_item_0 = 0;
			main_game.self.m_item_1 = 0;
			main_game.self.m_item_2 = 0;
		}
        account.self.count_dd = 0;
        account.self.count_dl = 0;
        account.self.count_js = 0;
		sys.app.m_now_gold      = 0;
        delect_ID               = 7;
        sys.app.play_mus(string.Empty);
        update_item();
        sound_show();
        updata_config();
        m_restart_autodrome = true;
        m_back_panel.enabled = true;
		// All lists are recreated, so a second call would drop references to anything already
		// spawned.
		m_unit_points       = new ArrayList();
		m_items             = new ArrayList();
		m_motos             = new List<GameObject>();
		m_points            = new ArrayList();
		int _index          = 0;
        s_map _map = sys.app.m_t_map[sys.app.m_select_map];

        Debug.Log("start map" + sys.app.m_select_map);
        m_map_panel.transform.GetChild(0).GetComponent<UISprite >().spriteName = _map.m_minmap;
        if (sys.app.m_select_map == 3 || sys.app.m_select_map == 8) {
            m_map_panel.gameObject.SetActive(false);
        }
		//创建点
		while(true){
			// Collects waypoints named m_point plus a two-digit index starting at 01 (01 to 09,
			// then 10 and up), and stops at the first missing name.
			_index += 1;
			string _name;
			if(_index < 10)
				_name = _map.m_point + "0" + _index;
			else
				_name = _map.m_point + _index;
			GameObject _res = GameObject.Find(_name);
			if(_res != null){
				m_points.Add(_res);
			}else{
				break;
			}
		}
        Debug.Log("路标点" + _map.m_point + m_points.Count);
		m_start_time = 0;
		m_end_time   = 0;
		_index       = 0;
		_parameters.Clear();
        Debug.LogWarning("_parameters   :  | " + _parameters.Count);
		// On maps with three or more stars the AI gets ten random multipliers that rise with
		// difficulty. With m_nandu at 10 the range is 0.85 to 1.05. m_nandu then goes up by one,
		// capped at 20. Maps with fewer stars use the map's fixed performance list.
		if((int)sys.app.m_top_star[sys.app.m_select_map] >= 3  ){
			for (int i = 0; i < 10; i++) {
				_parameters.Add(Random.Range(0.8f + 0.005f*sys.app.m_nandu, 1f + 0.005f*sys.app.m_nandu));
			}
			sys.app.m_nandu ++;
			if(sys.app.m_nandu > 20){
				sys.app.m_nandu = 20;
			}
		}
		else{
			for (int i = 0; i < _map.m_performance.Count; i++) {
				_parameters.Add(_map.m_performance[i]);
			}
		}
        
        Debug.LogWarning("_parameters   :  | " + _parameters.Count);
        Debug.LogWarning("_parameters   :  | " + _parameters);
        // Reseeds Unity's random generator from the current clock second before bikes and items
        // are chosen.
        Random.seed = System.DateTime.Now.Second;
        //初始化摩托车
		while(true){
         
			// Spawns one bike per spawn marker, named m_swa plus 0, 1, 2 and so on, until a name
			// is missing.
			GameObject _swa   = GameObject.Find(_map.m_swa + _index);
			GameObject _res;
            int _moto_id = 0;
			// The AI bike model index is random and then wrapped by the model count. For example,
			// m_npc_moto 2 gives 0 to 4, and with 4 models a roll of 4 becomes 0. Index 0 always
			// uses the player's selected bike.
			if((int)sys.app.m_top_star[sys.app.m_select_map] < 3 )
                _moto_id = Random.Range(0, _map.m_npc_moto + 3);
			else
				_moto_id = Random.Range(0, sys.app.m_select_moto + 3);
			_moto_id %= sys.app.m_moto_num;
			if(_index == 0){
				_moto_id              = sys.app.m_select_moto;
				Transform _qizi = m_map_panel.transform.FindChild("qizi");
				// The player's start flag on the minimap is placed from spawn marker 0 at the
				// minimap scale.
				_qizi.transform.localPosition = new Vector3(_swa.transform.position.x / m_minmap_size,_swa.transform.position.z / m_minmap_size,0) ;
			}

			s_moto _s_moto        = sys.app.m_t_moto[_moto_id];
			_res = Resources.Load("moto/moto_out") as  GameObject;
			if(_swa == null){
				Debug.Log("摩托创建" + _index);
				break;
			}

			// Hides the spawn marker and clones the shared bike prefab at its position and
			// rotation.
			_swa.renderer.enabled = false;
			GameObject _moto      = GameObject.Instantiate(_res,_swa.transform.position,_swa.transform.localRotation) as GameObject;
			m_motos.Add(_moto);
			 _moto.name = "player" + _index;
			_moto.GetComponent<moto>().restart_moto();
			_moto.GetComponent<moto>().m_player_id = _index;
			// The camera is parented to the player bike. Stats come from the bike table at the
			// player's upgrade level, with level 1 reading index 0.
			if(_index == 0){
				int  _moto_leve = sys.app.m_moto_leve[sys.app.m_select_moto];
				m_cam.transform.parent = _moto.transform;
				_moto.GetComponent<moto>().m_auto             = false;
				_moto.GetComponent<moto>().m_max_speed        = _s_moto.m_date2[_moto_leve-1];
				_moto.GetComponent<moto>().m_controllability  = _s_moto.m_date1[_moto_leve-1];
				_moto.GetComponent<moto>().m_force            = _s_moto.m_date3[_moto_leve-1];
				_moto.GetComponent<moto>().m_camera           = m_cam;
				_moto.GetComponent<moto>().set_moto(_s_moto.m_name,_index);
				_moto.GetComponent<moto>().set_directer(sys.app.m_select_dir , "Ready");
			}else{
				_moto.GetComponent<moto>().set_moto(_s_moto.m_name,_index);
				if((int)sys.app.m_top_star[sys.app.m_select_map] < 3 ){
					_s_moto = sys.app.m_t_moto[_map.m_npc_moto];
				}else{
					_s_moto = sys.app.m_t_moto[sys.app.m_select_moto];
				}

				_moto.GetComponent<moto>().m_auto             = true;
				// Each AI stat is the map's AI base value times one multiplier drawn from the
				// pool. For example, a base speed of 60 and a multiplier of 0.9 give 54. The entry
				// is then removed.
				int _random = Random.Range(0,_parameters.Count);
				float _parameter = _parameters[_random];
				_moto.GetComponent<moto>().m_controllability  = sys.app.m_t_map[sys.app.m_select_map].m_ai_Date[1] * _parameter;
				_moto.GetComponent<moto>().m_max_speed        = sys.app.m_t_map[sys.app.m_select_map].m_ai_Date[0] * _parameter;
				_moto.GetComponent<moto>().m_force            = sys.app.m_t_map[sys.app.m_select_map].m_ai_Date[2] * _parameter;
				_parameters.RemoveAt(_random);
			}
			_index += 1;
    }
    _index = 0;

    //创建道具
    ArrayList _items = new ArrayList();
    // Walks the same numbered waypoint names again and hides their renderers. These become the
    // candidate anchors for item rows.
    while (true)
    {
        _index += 1;
        string _name;
        if (_index < 10)
            _name = _map.m_point + "0" + _index;
        else
            _name = _map.m_point + _index;
        GameObject _res = GameObject.Find(_name);
        if (_res != null)
        {
            _res.renderer.enabled = false;
            _items.Add(_res);
        }
        else
        {
            break;
        }
    }
    // Places up to six rows of five "?" pickups. On category 3 maps no rows are placed: the tip
    // panel opens and the method returns here.
    for (int i = 0; i < 6; i++)
	{
		if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3)
		{
			plane_Panel.transform.FindChild ("Stretch").FindChild ("GameObject").FindChild ("Tip").GetComponent<UILabel> ().text = sys.app.m_t_map[sys.app.m_select_map].m_tip;
			plane_Panel.gameObject.SetActive(true);
			return ;
		}
			
        // The anchor index is drawn from 6 up to Count-4, because the upper bound of Random.Range
        // is exclusive. That keeps _rand + 1 a valid next waypoint and skips the first six.
        int _rand = Random.Range(6, _items.Count-3);
        int _rand2 = Random.Range(1, 7);
        Debug.Log("道具创建" + _rand);
        GameObject _gameO_0 = _items[_rand] as GameObject;
		GameObject _gameO_1 = _items[_rand + 1] as GameObject;
		GameObject _gameO_temp = null;
        // Rotates the segment toward the next waypoint by ±90° on the ground plane to get two
        // opposite sideways unit vectors.
        Vector3 _dirb = new Vector3(-1 * (_gameO_1.transform.position - _gameO_0.transform.position).z, 0 , (_gameO_1.transform.position - _gameO_0.transform.position).x);
        Vector3 _dirl = new Vector3((_gameO_1.transform.position - _gameO_0.transform.position).z, 0 , -1 * (_gameO_1.transform.position - _gameO_0.transform.position).x);
        _dirb = _dirb.normalized;
        _dirl = _dirl.normalized;
        _gameO_0.transform.localEulerAngles = new Vector3(0, 0, 0);
        _gameO_temp = Resources.Load("unit/item_wenhao") as GameObject;

        // Offsets of 6, 3, 0, 3 and 6 units, half toward each side, lay a row across the track
        // centred on the anchor.
        Vector3 _add0 = new Vector3(_dirb.x * 6 , _dirb.y * 6 , _dirb.z * 6);
        add_item(_add0, _gameO_temp, _gameO_0);
        Debug.Log("道具创建" + _rand2);

        Vector3 _add1 = new Vector3(_dirb.x * 3, _dirb.y * 3, _dirb.z * 3);
        add_item(_add1, _gameO_temp, _gameO_0);
        Debug.Log("道具创建" + _rand2);

        Vector3 _add2 = new Vector3(0, 0, 0);
        add_item(_add2, _gameO_temp, _gameO_0);
        Debug.Log("道具创建" + _rand2);


        Vector3 _add3 = new Vector3(_dirl.x * 3, _dirl.y * 3, _dirl.z * 3);
        add_item(_add3, _gameO_temp, _gameO_0);
        Debug.Log("道具创建" + _rand2);

        Vector3 _add4 = new Vector3(_dirl.x * 6, _dirl.y * 6, _dirl.z * 6);
        add_item(_add4, _gameO_temp, _gameO_0);
        Debug.Log("道具创建" + _rand2);


        // The used anchor leaves the candidate list, so later rows pick a different waypoint.
        _items.Remove(_gameO_0);

    }
    // Shows the map's tip text. Update stays idle until this panel is closed.
    plane_Panel.transform.FindChild("Stretch").FindChild("GameObject").FindChild("Tip").GetComponent<UILabel>().text = sys.app.m_t_map[sys.app.m_select_map].m_tip;
    plane_Panel.gameObject.SetActive(true);
}

	/// <summary>
	/// Drops a pickup onto the road below the anchor plus an offset. If nothing on the "road" layer
	/// is hit, no pickup is made.
	/// </summary>
	private void add_item(Vector3 _add, GameObject _res, GameObject _object) {
		RaycastHit __hit;
		Vector3 _pos = _object.transform.position;
		// The ray starts 10 units above the anchor, reaches 200 units down and only hits colliders
		// on the "road" layer.
		_pos.y += 10;
		if (Physics.Raycast(_pos + _add, new Vector3(0,-1,0), out __hit, 200,LayerMask.GetMask("road"))) {
			// The pickup sits 0.1 above the hit surface. The offset's y is 0, so adding it only
			// shifts x and z.
			_pos.y = __hit.point.y + 0.1f;
	        _pos +=_add;
	        GameObject _sub = GameObject.Instantiate(_res) as GameObject;
	        _sub.transform.position = _pos;
	        m_items.Add(_sub);
		}
    }

	//释放道弹
    public void release_item_daodan(){
		// The three release methods share one flow: check the gate, show Tip_panel if main_game's
		// stock is below 1, mark the tutorial step, fire on the player bike, take one from stock,
		// count the use for the results, and refresh the labels.
		if(!daodanCan)
			return;
		if(main_game.self.m_item_0 < 1){
			Tip_panel.gameObject.SetActive(true);
			return ;
		}
		// Marking this flag is what lets ShowTeaching's step 1 finish.
		if(!GetInstance().teachPass1){
			GetInstance().teachPass1 = true;
		}
		GameObject _moto = m_motos[0];
		// Item id 1 goes to the bike here; the other two methods use ids 2 and 3.
		_moto.GetComponent<moto>().release_item(1);
		_moto.GetComponent<moto>().m_item_id = 1;
		main_game.self.m_item_0 --;
		account.self.count_dd ++;
		update_item();
	}

	//释放地雷
	public void release_item_dilei(){
		// Uses the second item slot with id 2 and completes tutorial step 2.
		if(!dileiCan)
			return;
		if(main_game.self.m_item_1 < 1){
			Tip_panel.gameObject.SetActive(true);
			return ;
		}
		if(!GetInstance().teachPass2){
			GetInstance().teachPass2 = true;
		}
		GameObject _moto = m_motos[0];
		_moto.GetComponent<moto>().release_item(2);
		_moto.GetComponent<moto>().m_item_id = 2;
		main_game.self.m_item_1 --;
		account.self.count_dl ++;
		update_item();
	}

	//释放加速
	public void release_item_jiasu(){
		// Uses the third item slot with id 3 and completes tutorial step 3, which ends the
		// tutorial.
		if(!jiasuCan)
			return;
		if(main_game.self.m_item_2 < 1){
			Tip_panel.gameObject.SetActive(true);
			return ;
		}
		if(!GetInstance().teachPass3){
			GetInstance().teachPass3 = true;
		}
		GameObject _moto = m_motos[0];
		_moto.GetComponent<moto>().release_item(3);
		_moto.GetComponent<moto>().m_item_id = 3;
		main_game.self.m_item_2 --;
		account.self.count_js ++;
		update_item();
	}

	private void updata_item_icon(){
		GameObject _moto = m_motos[0];
	}

	//声音
	public void sound_show(){
	}

	/// <summary>
	/// Switches sys.app's sound flag between 0 and 1; any positive value becomes 0.
	/// </summary>
	public void sound_game(){
		if(sys.app.m_sound > 0)
			sys.app.m_sound = 0;
		else
			sys.app.m_sound = 1;
		sound_show();
	}

	/// <summary>
	/// Swaps the main HUD for the pause panel. Update then only handles the Android back key until
	/// return_game swaps them back.
	/// </summary>
	public void pause_game(){
		if(!pauseCan)
			return ;
		main_panel.gameObject.SetActive(false);
		pause_panel.gameObject.SetActive(true);
		sound_show();
	}

	public void return_game(){
		main_panel.gameObject.SetActive(true);
		pause_panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the race without respawning: clocks, countdown label, elimination timing and panels
	/// are reset, and every bike goes back to its spawn marker. m_unit_points must already hold an
	/// icon for each bike, because the second loop indexes it with the bike count.
	/// </summary>
	public void restart_game(){
        sys.app.play_mus(string.Empty);
		m_time_label.text           = string.Empty;
		m_start_time                = 0;
		m_time                      = 0;
		m_start_time_label.text     = "3";
		m_start_time_label.alpha    = 1;
        TT_Count                    = 0;
        fT_Time                     = FT_Time;
        t_time                      = 0;
		main_panel.gameObject.SetActive(true);
		accouts_panel.gameObject.SetActive(false);
		pause_panel.gameObject.SetActive(false);
		if(m_camera_speedline.activeSelf){
			m_camera_speedline.SetActive(false);
		}
		//重打击 位置
		s_map _map = sys.app.m_t_map[sys.app.m_select_map];
		// Each bike's spawn marker is found by m_swa plus its index, as in restart_autodrome. The
		// player's bike gets manual control back.
		for (int i = 0; i < m_motos.Count; i++){
            GameObject _moto = m_motos[i];
            GameObject _swa = GameObject.Find(_map.m_swa + i);
            if (i == 0)
            {
                _moto.GetComponent<moto>().m_auto = false;
            }
            _moto.transform.position = _swa.transform.position;
			_moto.transform.localRotation = _swa.transform.localRotation;
			_moto.GetComponent<moto>().restart_moto();
            Debug.Log("restart " + i);
        }

		//更新UI
		for (int i = 0; i < m_motos.Count; i++){
			GameObject _point = m_unit_points[i] as GameObject;
			GameObject _moto = m_motos[i];
			Vector3 _pos = new Vector3(_moto.transform.position.x / m_minmap_size,_moto.transform.position.z / m_minmap_size,0);
			_point.transform.localPosition = _pos;
		}
		
		updata_item_icon();
	}


	/// <summary>
	/// Runs every frame in a fixed order: panel guards, Android back key, one-time setup, HUD
	/// values, end delay, demo guard, fade-in, minimap icons, countdown, race clock and category
	/// rules, ranking, minimap positions, speed HUD, lap label, and rank change animations.
	/// </summary>
	void Update () {
		// The tip panel opened by restart_autodrome blocks everything, including setup, until it
		// is hidden.
		if(plane_Panel.gameObject.activeSelf)
			return ;
		// While paused, the back or menu key on Android resumes the race unless it has ended.
		// Nothing else runs.
		if(pause_panel.gameObject.activeSelf){
			if(Application.platform == RuntimePlatform.Android){
				if (Input.GetKeyDown (KeyCode.Escape)||Input.GetKeyDown(KeyCode.Menu)){
					Debug.LogError("Back");
					if(m_end_time > 0 || accouts_panel.gameObject.activeSelf)
						return ;
					if(plane_Panel.gameObject.activeSelf)
						return ;
					if(pause_panel.transform.gameObject.activeSelf){
                        return_game();
					}
				}
			}
			return;
		}
		// On Android the back or menu key pauses the race, but not after it has ended or while the
		// results panel is up.
		if(Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown (KeyCode.Escape)||Input.GetKeyDown(KeyCode.Menu)){
                if (m_end_time > 0 || accouts_panel.gameObject.activeSelf)
                    return;
                if (!pause_panel.transform.gameObject.activeSelf){
                    pause_game();
				}
			}
		}

        // Only the first call does anything, because of m_restart_autodrome.
        restart_autodrome();
        update_item();
        updata_config();
        m_gold_label.text = sys.app.m_now_gold.ToString();

        // End phase: the back panel fades in at 0.5 alpha per second. When the one-second delay
        // goes below zero, the results panel opens and account.self.AccountGame runs.
        if (m_end_time > 0){//结束
			m_end_time -= Time.deltaTime;
			if(m_back_panel.alpha < 1){
				m_back_panel.alpha += (Time.deltaTime * 0.5f);
				if(!m_back_panel.enabled){
					m_back_panel.enabled = true;
				}
			}
			
			if(m_end_time < 0){
                accouts_panel.gameObject.SetActive(true);
                main_panel.gameObject.SetActive(false);
				account.self.AccountGame();
                //结算
            }
            return;
		}

        // Once a GameOver method hands the player bike to the AI, the rest of Update stops
        // running.
        if (m_motos.Count > 0 && m_motos[0].GetComponent<moto>().m_auto){//演示模式
            return;
        }

		// Fades the back panel out at 1 alpha per second and disables it when alpha goes below
		// zero.
		if(m_back_panel.alpha > 0){
			m_back_panel.alpha -= Time.deltaTime;
			if(m_back_panel.alpha < 0){
				m_back_panel.enabled = false;
			}
		}


        //显示小地图ICON
        if (m_start_time == 0 && m_unit_points.Count == 0){//第一次生成
 			// Icons are created only on the first frame, when the clock is at 0 and the list is
 			// empty. The player gets the player icon and every other bike an NPC icon.
 			for (int i = 0; i < m_motos.Count; i++){
 				GameObject _unit_moto = m_motos[i];
 				if(_unit_moto == null){
 					break;
                }
                GameObject _point;
                if (i == 0)
                {
                    _point = Resources.Load("ui/player_point") as GameObject;
                }
                else
                {
                    _point = Resources.Load("ui/npc_point") as GameObject;
                }
                Vector3 _pos = new Vector3(_unit_moto.transform.position.x / m_minmap_size, _unit_moto.transform.position.z / m_minmap_size, 0);
				GameObject _res = GameObject.Instantiate(_point) as GameObject;
				_res.transform.parent = m_map_panel.transform;
				_res.transform.localScale = new Vector3(2.5f,2.5f,0);
				_res.transform.localPosition = _pos;
				// Depth is the bike count minus the index, so the player's icon is drawn above all
				// others.
				_res.GetComponent<UISprite>().depth = m_motos.Count -i;
				m_unit_points.Add(_res);
            }

		}

		// Countdown label is 4 minus the whole seconds elapsed: 0.3 s shows "4" and 3.9 s shows
		// "1". A sound plays only when the digit changes.
		if(m_start_time < 4){//倒计时 -> 摩托动 -> 开始计时 -> 
			string _start_time =  (4 - (int)m_start_time).ToString();
			if(_start_time != m_start_time_label.text){
				sys.app.play_OneShotSound("sound/hff_" + _start_time);
				m_start_time_label.text = _start_time;
			}
		}
		else{
			// The first frame after 4 s shows "GO", plays the start animation and sound, starts
			// the music, and on category 3 shows the m_last banner. Later frames fade the label
			// out.
			if(m_start_time_label.text != "GO"){
				sys.app.play_OneShotSound("sound/hff_start");
				m_start_time_label.text = "GO";
				m_motos[0].transform.FindChild("moto_bady").GetChild(0).GetChild(0).GetComponent<Animation>().animation.CrossFade("Start");
				m_motos[0].transform.FindChild("moto_bady").GetChild(1).GetChild(0).GetComponent<Animation>().animation.CrossFade("Start");
				sys.app.play_mus("sound/hff_game_bgm");
					
				if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3)
				{
				m_last.transform.GetComponent<san>().nowState = 2;
				m_last.gameObject.SetActive(true);

				}
				
			}else{
				if(m_start_time_label.alpha > 0)
					m_start_time_label.alpha -= Time.deltaTime;
			}

			// When the rider animation stops, it switches to a looping "Move". The rank-change
			// animations below only play while "Move" is playing.
			if(!m_motos[0].transform.FindChild("moto_bady").GetChild(0).GetChild(0).GetComponent<Animation>().animation.isPlaying){
				m_motos[0].transform.FindChild("moto_bady").GetChild(0).GetChild(0).GetComponent<Animation>().animation["Move"].wrapMode = WrapMode.Loop;
				m_motos[0].transform.FindChild("moto_bady").GetChild(0).GetChild(0).GetComponent<Animation>().animation.CrossFade("Move");
				m_motos[0].transform.FindChild("moto_bady").GetChild(1).GetChild(0).GetComponent<Animation>().animation["Move"].wrapMode = WrapMode.Loop;
				m_motos[0].transform.FindChild("moto_bady").GetChild(1).GetChild(0).GetComponent<Animation>().animation.CrossFade("Move");
			}

			// ShowTeaching runs here, after the countdown. It keeps running while teachPause stops
			// the clock.
			if(isTeaching){
				ShowTeaching();
			}
		}
		// With teachPause set, the clock, race rules, ranking and HUD all freeze.
		if(teachPause){
			return ;
		}
		// Nothing below this runs during the countdown or when there are no bikes.
		m_start_time += Time.deltaTime;
		if(m_start_time < 4)
			return;
		if(m_motos.Count <= 0)
			return ;
		int _userRanking = 1;
		Vector3 _to_target;
		GameObject _moto = m_motos[0];

        // When the player reaches the map's round count, category 2 and category 0 end the race.
        // Other categories stop advancing m_time.
        if (_moto.GetComponent<moto>().m_arrive >= sys.app.m_t_map[sys.app.m_select_map].m_round){//完成比赛
            if (sys.app.m_t_map[sys.app.m_select_map].m_category == 2)
            {
                if (_moto.GetComponent<moto>().m_auto)
                    return;
                GameOver_XianShi();
                return;
            }
			else if(sys.app.m_t_map[sys.app.m_select_map].m_category == 0)
			{
				GameOver_JingSu();
			}
        }
		else{
        //更新圈数
			m_time += Time.deltaTime;
			m_time_label.text = sys.app.get_time_text_min(m_time);

			// Category 1 eliminates the last-placed bike first at TT_Time + FT_Time, then every
			// TT_Time after. With 15 and 30 that is 45 s, 60 s, 75 s and so on. The label shows
			// the seconds left.
			if (sys.app.m_t_map[sys.app.m_select_map].m_category == 1)//淘汰赛
            {//刷新EndPoint
				m_time_label.text = "淘汰计时：" + ((int)(t_time + TT_Time + fT_Time - m_time));
				Debug.LogWarning("淘汰赛  fT_Time  : " + fT_Time);
				if (m_time >= t_time + TT_Time + fT_Time)
				{
					// Recording the time and zeroing fT_Time means later eliminations use only
					// TT_Time.
					t_time = m_time;
					fT_Time = 0;
					TaoTai();
					

                }
            }
			else if (sys.app.m_t_map[sys.app.m_select_map].m_category == 2)//限时赛
			{
				// Category 2 ends when the clock passes XianShi_time. In the last 10 seconds the
				// m_last banner shows the countdown.
				if(m_time > XianShi_time)
				{
					m_last.transform.GetComponent<san>().nowState = 0;
					GameOver_XianShi();
					m_time_label.text = "计时：0 秒";
				}
				else
				{
					m_time_label.text = "计时：" + (int)(XianShi_time - m_time) + "秒";
					if(XianShi_time - m_time <= 10)//倒计时10秒
					{
						m_last.transform.GetComponent<san>().nowState = 2;
						m_last.gameObject.SetActive(true);
						m_last.transform.FindChild("Tip").GetComponent<UILabel>().text="倒计时：" + (int)(XianShi_time - m_time);
					}
				}

			}
			else if (sys.app.m_t_map[sys.app.m_select_map].m_category == 3)//福利赛
			{
				m_ranking_label.text = "奖励关卡";
				// Category 3 ends after FL_Time seconds and meanwhile shows the seconds left in
				// the banner.
				if (m_time > FL_Time) 
				{
					GameOver_FuLi();
                }
                else
                {
					m_last.transform.FindChild("Tip").GetComponent<UILabel>().text="倒计时：" + (int)(FL_Time - m_time);
                }
			}
        }
		//刷新进度
        if (sys.app.m_t_map[sys.app.m_select_map].m_category == 1)
        {
            // Player rank is 1 plus the number of bikes ahead. A bike is ahead if it has a higher
            // m_count; with an equal m_count, a higher m_point_id; with the same point too, a
            // shorter distance to its m_target_pos. Two bikes ahead give rank 3. Eliminated,
            // inactive bikes are still compared.
            for (int i = 1; i < m_motos.Count; i++)
            {
                GameObject _nmoto = m_motos[i];
                if (_nmoto.GetComponent<moto>().m_count > _moto.GetComponent<moto>().m_count)
                {
                    _userRanking += 1;
                }
                else if (_nmoto.GetComponent<moto>().m_count == _moto.GetComponent<moto>().m_count)
                {
                    if (_nmoto.GetComponent<moto>().m_point_id > _moto.GetComponent<moto>().m_point_id)
                    {
                        _userRanking += 1;
                    }
                    else if (_nmoto.GetComponent<moto>().m_point_id == _moto.GetComponent<moto>().m_point_id)
                    {
                        _to_target = _moto.GetComponent<moto>().m_target_pos - _moto.GetComponent<moto>().transform.position;
                        float _dis0 = _to_target.magnitude;
                        _to_target = _nmoto.GetComponent<moto>().m_target_pos - _nmoto.GetComponent<moto>().transform.position;
                        float _dis1 = _to_target.magnitude;
                        if (_dis0 > _dis1)
                        {
                            _userRanking += 1;
                        }
                    }
                }
            }
        }
		else if(sys.app.m_t_map[sys.app.m_select_map].m_category != 2)
        {
            // Same ranking rule for categories 0 and 3. Category 2 skips ranking, so _userRanking
            // stays 1.
            for (int i = 1; i < m_motos.Count; i++)
            {
                GameObject _nmoto = m_motos[i];
                if (_nmoto.GetComponent<moto>().m_count > _moto.GetComponent<moto>().m_count)
                {
                    _userRanking += 1;
                }
                else if (_nmoto.GetComponent<moto>().m_count == _moto.GetComponent<moto>().m_count)
                {
                    if (_nmoto.GetComponent<moto>().m_point_id > _moto.GetComponent<moto>().m_point_id)
                    {
                        _userRanking += 1;
                    }
                    else if (_nmoto.GetComponent<moto>().m_point_id == _moto.GetComponent<moto>().m_point_id)
                    {
                        _to_target = _moto.GetComponent<moto>().m_target_pos - _moto.GetComponent<moto>().transform.position;
                        float _dis0 = _to_target.magnitude;
                        _to_target = _nmoto.GetComponent<moto>().m_target_pos - _nmoto.GetComponent<moto>().transform.position;
                        float _dis1 = _to_target.magnitude;
                        if (_dis0 > _dis1)
                        {
                            _userRanking += 1;
                        }
                    }
                }
            }
        }
        // Moves every minimap icon to its bike's scaled x and z. Category 3 skips this.
        for (int i = 0; i < m_motos.Count; i++){//刷新UI 
			if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3)
				break;
			GameObject _point = m_unit_points[i] as GameObject;
			GameObject _unit_moto = m_motos[i];
			Vector3 _pos = new Vector3(_unit_moto.transform.position.x / m_minmap_size,_unit_moto.transform.position.z / m_minmap_size,0);
			_point.transform.localPosition = _pos;
        }

		float _speed = _moto.GetComponent<moto>().m_speed;
		float _max_speed = _moto.GetComponent<moto>().m_max_speed;
		// Speed bar level is the speed fraction times 10, truncated. Speed 27 of 60 gives 4,
		// lighting Sprite0 to Sprite4. Sprite0 stays lit even at zero speed.
		int _ss = (int)(10 * _speed /_max_speed);

		for (int i = 0; i <10; i++) {
			if(i <= _ss){
				m_speed_bar.transform.FindChild("Sprite" + i).gameObject.SetActive(true);	
			}else{
				m_speed_bar.transform.FindChild("Sprite" + i).gameObject.SetActive(false);	
			}
		}

		// Displayed speed is twice the internal speed, so speed lines turn on at internal speed 50
		// and above.
		int _show_speed = (int)(_speed * 2);
		if(m_camera_speedline.activeSelf && _show_speed < 100){
			m_camera_speedline.SetActive(false);	
		}
		if(!m_camera_speedline.activeSelf && _show_speed >= 100){
			m_camera_speedline.SetActive(true);	
		}
		// Negative speed shows as 0 on the label only; the speed line check above uses the raw
		// value.
		if(_show_speed <= 0)
			_show_speed = 0;
		m_speed_label.text = _show_speed.ToString() + "KM/H";

        if (_moto.GetComponent<moto>().m_arrive < sys.app.m_t_map[sys.app.m_select_map].m_round)
        {
			// Categories 1 and 3 show fixed lap text; the others show the current lap as arrive +
			// 1 over the map's rounds.
			if(sys.app.m_t_map[sys.app.m_select_map].m_category == 3 || sys.app.m_t_map[sys.app.m_select_map].m_category == 1)
				m_quan_label.text = "圈数：  最大值";
			else
            	m_quan_label.text = "圈数  " + (_moto.GetComponent<moto>().m_arrive + 1) + "/" + sys.app.m_t_map[sys.app.m_select_map].m_round ;
   
        }
        // When rank changes: reaching 1st plays "TopOne", a better rank plays "Back", and a worse
        // rank plays "Hit". On the first frame m_ranking is 0, so any rank other than 1 plays
        // "Hit".
        if (m_ranking != _userRanking){
            if (_userRanking == 1){
                if (_moto.name == "player0")
                {
					Debug.LogWarning("00000 1111  000");	

					if(_moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("Move"))
						{
                        _moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("TopOne");
                        _moto.transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("TopOne");
						}
                }
            }
            else if (_userRanking < m_ranking){
                if (_moto.name == "player0")
                {
					Debug.LogWarning("00000 1111  000");	

					if(_moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("Move"))
						{
                        _moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Back");
                        _moto.transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Back");
						}
                }
                
            }
            else
            {
                if (_moto.name == "player0")
                {
					Debug.LogWarning("00000 1111  000");	

					if(_moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("Move"))
						{
                        _moto.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Hit");
                        _moto.transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Hit");
						}
                }
            }
            m_ranking = _userRanking;
			m_ranking_label.text =  "排名   "+ m_ranking.ToString();
        }

    }
    
     
	
	/// <summary>
	/// Bike chosen by the latest elimination pass.
	/// </summary>
	GameObject _moto_TT;
	public void TaoTai(){
        //找到后最后一个就是Player
        for (int i = 0; i < m_motos.Count; i++)
        {
            // Finds the last-placed active bike: lowest m_count, then lowest m_point_id, then the
            // greatest distance to its target. It starts from the player at index 0.
            if (!m_motos[i].activeSelf)
                continue;

			if( i == 0)
				_moto_TT = m_motos[i];
            else if (_moto_TT.GetComponent<moto>().m_count > m_motos[i].GetComponent<moto>().m_count)
            {
				_moto_TT = m_motos[i];
            }
            else if (_moto_TT.GetComponent<moto>().m_count == m_motos[i].GetComponent<moto>().m_count)
            {
                if (_moto_TT.GetComponent<moto>().m_point_id > m_motos[i].GetComponent<moto>().m_point_id)
                {
                    _moto_TT = m_motos[i];
                }
                else if (_moto_TT.GetComponent<moto>().m_point_id == m_motos[i].GetComponent<moto>().m_point_id)
                {
                    Vector3 _to_target = _moto_TT.GetComponent<moto>().m_target_pos - _moto_TT.GetComponent<moto>().transform.position;
                    float _dis0 = _to_target.magnitude;
                    _to_target = m_motos[i].GetComponent<moto>().m_target_pos - m_motos[i].GetComponent<moto>().transform.position;
                    float _dis1 = _to_target.magnitude;
                    if (_dis0 < _dis1)
                    {
                        _moto_TT = m_motos[i];
                    }
                }
            }
        }
		// Recovers the bike's index from its name: "player3" splits on 'r' into "playe" and "3",
		// giving 3.
		string _substr = _moto_TT.name;
		string[] sArray =_substr.Split('r');   
		int _index = int.Parse(sArray[1]);

		// If the player is last, the race ends. Otherwise that AI bike and its minimap icon are
		// deactivated and the banner announces its place.
		if(_index == 0){//Player Out 结束
			Debug.LogWarning("Moto");
			GameOver_TaoTai();
		}else{
			Debug.LogWarning("Delect    Moto");
			Debug.LogWarning(_moto_TT.name);
			_moto_TT.SetActive(false);
			(m_unit_points[_index] as GameObject).SetActive(false);
				m_last.transform.GetComponent<san>().nowState = 1;
				m_last.transform.FindChild("Tip").GetComponent<UILabel>().text="第" + delect_ID +"名已被淘汰";
				delect_ID --;
			m_last.gameObject.SetActive(true);
		}
    }

    /// <summary>
    /// Category 1 end: the AI drives the player bike, a one-second end delay starts, and the race
    /// time and current rank are stored for the results.
    /// </summary>
    private void GameOver_TaoTai()//淘汰結束
    {
        if (sys.app.m_t_map[sys.app.m_select_map].m_category != 1)
            return;

        GameObject _moto = m_motos[0];
        _moto.GetComponent<moto>().m_auto = true;
        m_end_time = 1.0f;
        sys.app.m_now_score = m_time;
        sys.app.m_now_ranking = m_ranking;
    }

	/// <summary>
	/// Category 2 end: the finish rank depends on the time left. With a 60 s limit, finishing at 48
	/// s gives 1 (58 &lt; 60), at 53 s gives 2 (58 &lt; 60 but 63 is not), and later gives 3. Not
	/// finishing gives 7.
	/// </summary>
	private void GameOver_XianShi()//限时结束
    {
        if (sys.app.m_t_map[sys.app.m_select_map].m_category != 2)
            return;

        GameObject _moto = m_motos[0];
        _moto.GetComponent<moto>().m_auto = true;
        m_end_time = 1.0f;

        if (_moto.GetComponent<moto>().m_arrive >= sys.app.m_t_map[sys.app.m_select_map].m_round)//完成比赛
        {
            if (m_time + 10f < XianShi_time)
            {
                m_ranking = 1;
            }
            else if (m_time + 5f < XianShi_time)
            {
                m_ranking = 2;
            }
            else
            {
                m_ranking = 3;
            }
        }
        else
        {
            m_ranking = 7;
        }
        sys.app.m_now_score = m_time;
        sys.app.m_now_ranking = m_ranking;
    }

	/// <summary>
	/// Category 0 end: stores the race time and the rank last shown on the HUD.
	/// </summary>
	private void GameOver_JingSu()
    {
        if (sys.app.m_t_map[sys.app.m_select_map].m_category != 0)
            return;

        GameObject _moto = m_motos[0];
        _moto.GetComponent<moto>().m_auto = true;
        m_end_time = 1.0f;
        sys.app.m_now_score = m_time;
        sys.app.m_now_ranking = m_ranking;
    }

	/// <summary>
	/// Category 3 end: rank is always 1. The score stored in sys.app is not changed here.
	/// </summary>
	private void GameOver_FuLi()
    {
        if (sys.app.m_t_map[sys.app.m_select_map].m_category != 3)
            return;

        GameObject _moto = m_motos[0];
        _moto.GetComponent<moto>().m_auto = true;
        m_end_time = 1.0f;
	    sys.app.m_now_ranking = 1;
        m_ranking = 1;
    }

	/// <summary>
	/// Tutorial steps start only after 5 seconds of race time. Each step waits 5 seconds, then
	/// shows its panel and pauses, then enables one item until the player uses it. Step 0 goes on
	/// to step 1 (missile), then 2 (mine), then 3 (boost).
	/// </summary>
	public void ShowTeaching(){
		if(m_start_time > 5)
		{
			// The tutorial timer counts only after 5 s of m_start_time. It keeps counting while
			// teachPause freezes m_start_time, so each timed window can still end.
			teachTime += Time.deltaTime;
		if(!teach_panel.gameObject.activeSelf){
			teach_panel.gameObject.SetActive(true);
		}
		Debug.Log("teachTime" + teachTime);
		Debug.Log("teachStep" + teachStep);
		if(teachStep == 0){
			// Step 0 shows its panel and pauses between 5 and 8 s, then hides it, resumes and
			// resets the timer for step 1.
			if (teachTime < 5)
			{
			}else if(teachTime < 8){
				if(!teach_panel.transform.FindChild("Step0").gameObject.activeSelf){
					teach_panel.transform.FindChild("Step0").gameObject.SetActive(true);
                    sys.app.play_OneShotSound("sound/hff_teaching");
					teachPause = true;
				}
			}else{
				teach_panel.transform.FindChild("Step0").gameObject.SetActive(false);
				teachPause = false;
				teachStep = 1;
				teachTime = 0;
			}
			
		}else if(teachStep == 1){
			if (teachTime < 5)
			{
			}else if(teachTime < 6){
				
				if(!teach_panel.transform.FindChild("Step1").gameObject.activeSelf){
					teach_panel.transform.FindChild("Step1").gameObject.SetActive(true);
					teachPause = true;
				}
			}else{
				// Steps 1 to 3 keep their pause on and enable only their own item, re-enabling it
				// every frame, until the matching teachPass flag is set by using that item.
				if(!daodanCan)
					daodanCan = true;
				if(teachPass1){
					daodanCan = false;
					teachStep = 2;
					teachPause = false;
					teachTime = 0;
					teach_panel.transform.FindChild("Step1").gameObject.SetActive(false);
				}
			}
		}else if(teachStep == 2){
			if (teachTime < 5)
			{
			}else if(teachTime < 5.5f){
				// Step 2's panel window is only half a second long, from 5 to 5.5 s.
				if(!teach_panel.transform.FindChild("Step2").gameObject.activeSelf){
					teach_panel.transform.FindChild("Step2").gameObject.SetActive(true);
					teachPause = true;
				}
			}else{
				if(!dileiCan)
					dileiCan = true;
				if(teachPass2){
					dileiCan = false;
					teachStep = 3;
					teachPause = false;
					teachTime = 0;
					teach_panel.transform.FindChild("Step2").gameObject.SetActive(false);
				}
			}
		}else if(teachStep == 3){
			if (teachTime < 5)
			{
			}else if(teachTime < 6){
				if(!teach_panel.transform.FindChild("Step3").gameObject.activeSelf){
					sys.app.play_OneShotSound("sound/hff_teach_danqi");
					teach_panel.transform.FindChild("Step3").gameObject.SetActive(true);
					teach_panel.transform.FindChild("Step3").FindChild("GameObject").FindChild("upspeed").FindChild("Label").GetComponent<UILabel>().text = main_game.self.m_item_2 + "";
					teachPause = true;
				}
			}else{
				if(!jiasuCan)
					jiasuCan = true;
				if(teachPass3){
					
					teach_panel.transform.FindChild("Step3").gameObject.SetActive(false);
					isTeaching = false;
					teachPause = false;
					teachTime = 0;
					// Finishing step 3 records that the tutorial is done, saves it so later races
					// skip the tutorial, and reopens pausing and all three items.
					sys.app.m_teaching = 1;
					sys.app.save();
					jiasuCan  = true;
					daodanCan = true;
					dileiCan  = true;
					pauseCan  = true;
				}
			}
		}
		}
	}
}
