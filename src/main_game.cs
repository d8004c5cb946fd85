/*
 * Keeps the player's progress, settings and loaded game templates in one component that survives
 * scene changes and is reachable through the static self field. Awake sets self and clears
 * PlayerPrefs. Start sizes the per-track, per-bike and per-driver lists and seeds the first
 * entries, then calls load. load parses the XML templates from Resources, overlays the binary save
 * file, credits m_mass for time spent away, saves, and leaves for the login scene. Update keeps
 * adding m_mass over time, and save must write fields in exactly the order load reads them.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class main_game : MonoBehaviour {

    public static main_game self;

	/// <summary>
	/// These three counts set the lengths of the per-track, per-bike and per-driver lists and the
	/// number of entries in the save file. Changing one makes older save files read out of step.
	/// </summary>
	public int m_autodrome_num = 30;
	public int m_moto_num = 6;
	public int m_direct_num = 3;
	public int m_wuqi_num;
	
	public bool needGoMap;
	public bool needBackMap;
	/// <summary>
	/// The entries are boxed values: int in m_autodrome and m_top_star, float in m_top_score. save
	/// unboxes them with casts, so storing any other type throws InvalidCastException.
	/// </summary>
	public ArrayList m_autodrome = new ArrayList();
	public ArrayList m_top_score = new ArrayList();
	public ArrayList m_top_star = new ArrayList();
	
	// t_moto
	public List<int> m_moto_leve = new List<int>();
	// t_direct
	public List<int> m_dir = new List<int>();
	public List<int> m_wuqi = new List<int>();

	// t_moto
	public int m_select_moto;
	// t_direct
	public int m_select_dir; 
	public int m_select_wuqi;
	// t_map
	public int m_select_map;	
	public int m_mass_cut = 1;
	// 音效 0关闭 1打开
	public int m_sound = 1;
	public int m_controller;
	public int m_shijiao;
	#region 记录
	public int m_gold = 1000;
	public int m_mass = 100;
	public int m_massMotoId;//默认0
	public int m_item_0 = 3;
	public int m_item_1 = 3;
	public int m_item_2 = 3;
	// 教学
	public int m_teaching;//默认0
	/// <summary>
	/// Time in whole seconds from get_tick. Update sets it to the moment the next m_mass point is
	/// due, and load measures time away from it.
	/// </summary>
	public long m_time;
	#endregion
	public List<s_moto> m_t_moto = new List<s_moto>();
	public List<s_map> m_t_map = new List<s_map>();
	public List<s_directer> m_t_directer = new List<s_directer>();
	
	public string m_load_name = "login";
	
	public bool m_firstgame;
	
	public int m_score;
	public string[] skulist;
	
	public int m_now_ranking = 1;
	public int m_ad =1;
	public AudioSource m_play_sound;
	public AudioSource m_play_mus;
	public AudioSource m_play_zhyq;
	
	public float m_load_time = 2.6f;
    

	public float m_now_score;
	public int m_now_gold;
	public int m_nandu;
	
	public int m_self_ranking;
	public int m_review_num;
	
	public ArrayList m_player_name =new ArrayList(); 
	public ArrayList m_temp_player_name =new ArrayList(); 
	public string m_player_id ;
	

	public Dictionary<string, string> m_commons = new Dictionary<string, string>();   // common文件中数据
	public int m_spa;
	
	/// <summary>
	/// Awake runs before any Start, so self is set before other components' Start methods run.
	/// DeleteAll wipes every PlayerPrefs key on each launch; progress lives only in the save file.
	/// </summary>
	void Awake () {
		self = this;
		PlayerPrefs.DeleteAll();
		
		Debug.LogWarning("gold : " + m_gold);
		
	}
	void Start () {
	
        // The lists are filled to full length before load, because load and save index them up to
        // each count.
        for (int i = 0; i < m_autodrome_num; i++)
        { 
			m_autodrome.Add(0);
			m_top_score.Add(0.0f);
			m_top_star.Add(0);
		}
        for (int i = 0; i < m_moto_num; i++)
        { 
			m_moto_leve.Add(0);
			
		}
        for (int i = 0; i < m_direct_num; i++)
        { 
			m_dir.Add(0);
			
		}
		
		// The first bike and first driver start at level 2, and the first track is marked 1, so a
		// new player has one usable entry of each. A non-empty save file overwrites these values.
		sys.app.m_moto_leve[0] = 2;
		m_massMotoId = 0;
		m_teaching = 0;
		sys.app.m_dir[0] = 2;
		sys.app.m_autodrome[0] = 1;
		
		
		m_select_moto = 0;
        m_select_dir = 0;
        m_select_wuqi = 0;
		m_mass_cut = 1;
        m_select_map = 0;
		m_mass = 100;
		
		// DontDestroyOnLoad must run before load, because load ends by switching scenes and this
		// object has to outlive that switch.
		DontDestroyOnLoad(gameObject);
		load ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
    
    /// <summary>
    /// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds since year 1 in
    /// local time.
    /// </summary>
    public long get_tick()
    {
        return DateTime.Now.Ticks / 10000000;
    }

    /// <summary>
    /// Formats whole seconds as mm:ss and drops hours: 125 gives "02:05", and 3725 also gives
    /// "02:05" because minutes are taken modulo 60.
    /// </summary>
    public string get_time_text(int time)
    {
        string str1 = ((time / 60) % 60).ToString();
        if (str1.Length < 2)
        {
            str1 = "0" + str1;
        }
        string str2 = (time % 60).ToString();
        if (str2.Length < 2)
        {
            str2 = "0" + str2;
        }
        return str1 + ":" + str2;
    }

    /// <summary>
    /// Same as get_time_text with a hundredths field added. 65.5 gives minutes 01, seconds 05, and
    /// (int)6550 % 100 = 50, so "01:05:50".
    /// </summary>
    public string get_time_text_min(float time)
    {
        string str1 = ((int)(time / 60) % 60).ToString();
        if (str1.Length < 2)
        {
            str1 = "0" + str1;
        }
        string str2 = ((int)time % 60).ToString();
        if (str2.Length < 2)
        {
            str2 = "0" + str2;
        }
        string str3 = ((int)(time * 100) % 100).ToString();
        if (str3.Length < 2)
        {
            str3 = "0" + str3;
        }
        return str1 + ":" + str2 + ":" + str3;
    }
    
    #region load
	/// <summary>
	/// Each template reader uses int.Parse or float.Parse on attributes. A missing attribute
	/// returns an empty string, and parsing it throws FormatException, which stops load before the
	/// save file is read. float.Parse follows the current culture's decimal separator.
	/// </summary>
	private void load()
    {
		XmlDocument xml = new XmlDocument();
        TextAsset text = Resources.Load("t_moto") as TextAsset;
        xml.LoadXml(text.text);
        XmlElement root = xml.DocumentElement;
        XmlNodeList mNodeList = root.SelectNodes("moto");
        foreach (XmlElement ele in mNodeList) 
        {
			s_moto itemMoto = new s_moto();
            itemMoto.m_max_Leve = int.Parse(ele.GetAttribute("leve"));
            itemMoto.m_controllability = float.Parse(ele.GetAttribute("controllability"));
            itemMoto.m_speed = float.Parse(ele.GetAttribute("speed"));
            itemMoto.m_force = float.Parse(ele.GetAttribute("force"));
            itemMoto.m_name = ele.GetAttribute("name");
            itemMoto.m_show_name = ele.GetAttribute("show_name");
            itemMoto.m_rmb = float.Parse(ele.GetAttribute("rmb"));
            itemMoto.m_msg = ele.GetAttribute("msg");

            // Child elements are appended in document order, so list index n matches the nth child
            // of that kind.
            XmlNodeList mNodeList1 = ele.SelectNodes("gold");
            foreach (XmlElement ele1 in mNodeList1) 
            {
				itemMoto.m_gold.Add(int.Parse(ele1.GetAttribute("value")));
            }
			
            XmlNodeList mNodeList2 = ele.SelectNodes("date1");
            foreach (XmlElement ele1 in mNodeList2) 
            {
				itemMoto.m_date1.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList3 = ele.SelectNodes("date2");
            foreach (XmlElement ele1 in mNodeList3) 
            {
				itemMoto.m_date2.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList4 = ele.SelectNodes("date3");
            foreach (XmlElement ele1 in mNodeList4) 
            {
				itemMoto.m_date3.Add(int.Parse(ele1.GetAttribute("value")));
            }
            Debug.Log("摩托模板" + itemMoto.m_name);
            this.m_t_moto.Add(itemMoto);
        }
		
		text = Resources.Load("t_map") as TextAsset;
        xml.LoadXml(text.text);
        root = xml.DocumentElement;
        mNodeList = root.SelectNodes("map");
        foreach (XmlElement ele in mNodeList) {
			s_map itemMap = new s_map();
            itemMap.m_show_name = ele.GetAttribute("name_show");
            itemMap.m_show_Pic_name = ele.GetAttribute("m_show_Pic_name");
            itemMap.m_name = ele.GetAttribute("name");
            itemMap.m_point = ele.GetAttribute("point");
            itemMap.m_swa = ele.GetAttribute("swa");
            itemMap.m_npc_moto = int.Parse(ele.GetAttribute("npc_moto"));
            itemMap.m_gold = int.Parse(ele.GetAttribute("gold"));
            itemMap.m_minmap = ele.GetAttribute("min_map");
			itemMap.m_round = int.Parse( ele.GetAttribute("round"));
			itemMap.m_category = int.Parse( ele.GetAttribute("map_category"));
			itemMap.m_inJl = int.Parse( ele.GetAttribute("inJl"));
			itemMap.m_tip = ele.GetAttribute("m_tip");
			itemMap.m_CutMass = int.Parse( ele.GetAttribute("m_CutMass"));
			itemMap.min_map_size = int.Parse( ele.GetAttribute("min_map_size"));
			itemMap.tt_time = int.Parse( ele.GetAttribute("tt_time"));
			itemMap.ft_time = int.Parse( ele.GetAttribute("ft_time"));
			itemMap.fl_time = int.Parse( ele.GetAttribute("fl_time"));
			itemMap.xianshi_time = int.Parse( ele.GetAttribute("xianshi_time"));

			XmlNodeList mNodeList1 = ele.SelectNodes("performance");
            foreach (XmlElement ele1 in mNodeList1) {
				itemMap.m_performance.Add(float.Parse(ele1.GetAttribute("value")));
            }
			
			XmlNodeList mNodeList2 = ele.SelectNodes("reward");
            foreach (XmlElement ele1 in mNodeList2) {
				itemMap.m_reward.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList3 = ele.SelectNodes("dates");
            foreach (XmlElement ele1 in mNodeList3) {
				itemMap.m_ai_Date.Add(int.Parse(ele1.GetAttribute("value")));
            }

            Debug.Log("地图模板" + itemMap.m_name);
            Debug.Log("地图模板" + itemMap.m_performance.Count);
            this.m_t_map.Add(itemMap);

        }
		
		text = Resources.Load("t_directer") as TextAsset;
        xml.LoadXml(text.text);
        root = xml.DocumentElement;
        mNodeList = root.SelectNodes("directer");
        foreach (XmlElement ele in mNodeList) {
			s_directer itemDirecter = new s_directer();
            itemDirecter.m_max_Leve = int.Parse(ele.GetAttribute("leve"));
            itemDirecter.m_name = ele.GetAttribute("name");
            itemDirecter.m_show_name = ele.GetAttribute("show_name");
            itemDirecter.m_rmb = float.Parse(ele.GetAttribute("rmb"));
            itemDirecter.m_tili = float.Parse(ele.GetAttribute("tili"));
            itemDirecter.m_jinbi = float.Parse(ele.GetAttribute("jinbi"));
            itemDirecter.m_pinghen = float.Parse(ele.GetAttribute("pinghen"));
            itemDirecter.m_msg = ele.GetAttribute("msg");

            XmlNodeList mNodeList1 = ele.SelectNodes("gold");
            foreach (XmlElement ele1 in mNodeList1) {
				itemDirecter.m_gold.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList2 = ele.SelectNodes("date1");
            foreach (XmlElement ele1 in mNodeList2) {
				itemDirecter.m_date1.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList3 = ele.SelectNodes("date2");
            foreach (XmlElement ele1 in mNodeList3) {
				itemDirecter.m_date2.Add(int.Parse(ele1.GetAttribute("value")));
            }
            XmlNodeList mNodeList4 = ele.SelectNodes("date3");
            foreach (XmlElement ele1 in mNodeList4) {
				itemDirecter.m_date3.Add(int.Parse(ele1.GetAttribute("value")));
            }
            Debug.Log("车手模板" + itemDirecter.m_name);
            this.m_t_directer.Add(itemDirecter);
        }
		
		text = Resources.Load("t_common") as TextAsset;
		xml.LoadXml(text.text);
		root = xml.DocumentElement;
		mNodeList = root.SelectNodes("common");
		foreach (XmlElement ele in mNodeList) {
			Debug.Log("共用参数" + ele.GetAttribute("key") + "=" + ele.GetAttribute("value"));
			// Dictionary.Add throws ArgumentException if two common entries share a key.
			this.m_commons.Add(ele.GetAttribute("key"), ele.GetAttribute("value"));
		}
		
		Debug.Log (Application.persistentDataPath);
        
		// OpenOrCreate makes an empty file on first run. The length check below then keeps the
		// defaults set in Start.
		FileStream mFileStream = new FileStream(Application.persistentDataPath + "//SaveBraraFen.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryReader mReader = new BinaryReader(mFileStream);
        if (mFileStream.Length == 0)
        {
			mFileStream.Close();
        }
        else
        {
            // The read order and types here must match save exactly; BinaryReader has no field
            // markers. ReadString reads the length-prefixed string that BinaryWriter.Write(string)
            // produces.
            m_select_moto = mReader.ReadInt32();
            m_select_dir = mReader.ReadInt32();
            m_select_wuqi = mReader.ReadInt32();
			m_mass_cut = mReader.ReadInt32();
            m_select_map = mReader.ReadInt32();
			m_controller = mReader.ReadInt32();
			m_sound = mReader.ReadInt32();
			m_shijiao = mReader.ReadInt32();
			m_gold = mReader.ReadInt32();
			m_mass = mReader.ReadInt32();
			m_massMotoId = mReader.ReadInt32();
			m_teaching = mReader.ReadInt32();
			m_time = mReader.ReadInt64();
			m_nandu = mReader.ReadInt32();
            m_item_0 = mReader.ReadInt32();
            m_item_1 = mReader.ReadInt32();
            m_item_2 = mReader.ReadInt32();
			m_player_id = mReader.ReadString();
            for (int i = 0; i < m_autodrome_num; i++)
            { 
				m_autodrome[i] = mReader.ReadInt32();
				m_top_score[i] = mReader.ReadSingle();
				m_top_star[i] = mReader.ReadInt32();
			}
            for (int i = 0; i < m_moto_num; i++)
            { 
				m_moto_leve[i] = mReader.ReadInt32();
			}
            for (int i = 0; i < m_direct_num; i++)
            { 
				m_dir[i] = mReader.ReadInt32();
			}
			mFileStream.Close();
        }
		#region
		Debug.LogWarning("sys.app.m_massMotoId  : " + sys.app.m_massMotoId + "    |     "+ sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId] - 1]);
		
		// Offline regeneration works in whole intervals of date3 seconds. The interval is taken
		// from the driver template at m_massMotoId, at the entry for that driver's level minus
		// one. Example: m_time 1000, now 1600, interval 120 gives dd 5, so m_mass rises by 5 and
		// m_nandu falls by 5. If m_time is still in the future, integer division gives 0 or a
		// negative count.
		long dd = (get_tick() - m_time)/sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId] - 1];
		
		Debug.LogWarning("Time   :" + sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId] - 1]);
		// m_mass is not capped here; Update clamps it to 0..100 on the next frame.
		m_mass += (int)dd;
		m_nandu -= (int)dd;
		if(m_nandu < 0)
		{
			m_nandu = 0;
		}
		#endregion
		// The stored sound setting is replaced by the payment SDK's music flag on every launch.
		m_sound = PaymentSDK.self.isMusic()? 1: 0;
		// Saving here writes the offline gain into the file before the scene changes.
		save ();
		load_scene ("login");

    }

    /// <summary>
    /// Records the requested scene in m_load_name and switches to the scene named "loading".
    /// </summary>
    public void load_scene(string name)
    {
		m_load_name = name;
		Application.LoadLevel("loading");
    }
    #endregion

    #region save
    public void save()
    {   
        // The writer starts at offset 0 and writes the same sequence that load reads. m_player_id
        // is written through sys.app rather than this instance's field.
        FileStream mFileStream = new FileStream(Application.persistentDataPath + "//SaveBraraFen.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryWriter mWriter = new BinaryWriter(mFileStream);
        mWriter.Write(m_select_moto);
        mWriter.Write(m_select_dir);
        mWriter.Write(m_select_wuqi);
		mWriter.Write(m_mass_cut);
        mWriter.Write(m_select_map);  
		mWriter.Write(m_controller);
		mWriter.Write(m_sound);
		mWriter.Write(m_shijiao);

		mWriter.Write(m_gold);
		mWriter.Write(m_mass);
		mWriter.Write(m_massMotoId);
		mWriter.Write(m_teaching);
		mWriter.Write(m_time);
		mWriter.Write(m_nandu);
        mWriter.Write(m_item_0);
        mWriter.Write(m_item_1);
        mWriter.Write(m_item_2);
		
		mWriter.Write(sys.app.m_player_id);
		
        for (int i = 0; i < m_autodrome_num; i++)
        { 
			// These casts unbox the ArrayList entries, so each must hold exactly an int or a float
			// as noted on m_autodrome.
			mWriter.Write((int)m_autodrome[i]);
			mWriter.Write((float)m_top_score[i]);
			mWriter.Write((int)m_top_star[i]);
		}
        for (int i = 0; i < m_moto_num; i++)
        { 
			mWriter.Write(m_moto_leve[i]);
		}
        for (int i = 0; i < m_direct_num; i++)
        { 
			mWriter.Write(m_dir[i]);
		}
        Debug.Log("储存记录");
        mFileStream.Close();
    }
    #endregion
 
	/// <summary>
	/// m_sound of 0 mutes this method and the other effect methods. play_mus does not check it.
	/// Replacing the clip here cuts off whatever m_play_sound was playing; the OneShot variants
	/// layer sounds instead.
	/// </summary>
	public void play_sound(string name)
	{
		if(m_sound == 0)
			return;
		AudioClip v=Resources.Load(name) as AudioClip;
		m_play_sound.clip = v;
		m_play_sound.Play();
	}
	
	public void play_OneShotSound(string name)
	{
		if(m_sound == 0)
			return;
		AudioClip v=Resources.Load(name) as AudioClip;
		m_play_sound.PlayOneShot(v);	
	}
	
	public void play_ZHYQ(string name)
	{
		if(m_sound == 0)
			return;
		AudioClip v=Resources.Load(name) as AudioClip;
		m_play_zhyq.PlayOneShot(v);	
	}
	
	public void play_mus(string name)
	{
		AudioClip v=Resources.Load(name) as AudioClip;
		m_play_mus.clip = v;
		m_play_mus.Play();	
	}

	/// <summary>
	/// While m_mass is below 100, one point is added each time the stored due time passes. The next
	/// due time is now plus the same date3 interval used in load. Example: interval 120 at tick
	/// 5000 sets m_time to 5120.
	/// </summary>
	void Update(){
		if(sys.app.m_mass < 100){
			if(sys.app.m_time < sys.app.get_tick())
			{
				sys.app.m_time = sys.app.get_tick() + sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId] - 1];
				Debug.LogWarning("Time   :" + sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId] - 1]);
				sys.app.m_mass ++;
			}
		}
		// The clamp runs every frame, so values pushed past the limits by load or other code
		// settle within 0..100.
		if(m_mass > 100){m_mass = 100;}else if(m_mass < 0){m_mass = 0;}
	}

}
