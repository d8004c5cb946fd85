/*
 * Title screen. On Start it plays music, reads the daily reward state from moto_login.dat and
 * marks the current reward day; award and single_start write that state back. Buttons open and
 * close the help, about, setting and sets panels, and on Android Escape closes the top open panel
 * or exits. save must write the three values in the same order and types that Start reads them.
 */
using System;
using System.IO;
using UnityEngine;

public class login : MonoBehaviour {


    public GameObject m_seting;
    public GameObject m_reward_panel;
	public GameObject m_sets;
	public GameObject m_help;
	public GameObject m_About;
	
    public UILabel m_player_id;
    public long m_time = 0;
    public int m_day = 1000;
    public int m_reward = 0;


	public UILabel labUid;
	public GameObject objKefu;
	public GameObject objMore;
    void OnEnable()
    {
        labUid.text = AldeniaManager.instance.GetUserId();
        // Hides the customer-service button when any of the four AldeniaManager checks is true;
        // the more-games button is only ever switched on here.
        if (AldeniaManager.instance.isCM() || AldeniaManager.instance.isCMMM() || AldeniaManager.instance.isCU() || AldeniaManager.instance.isCX())
            objKefu.SetActive(false);
        else
            objKefu.SetActive(true);


        if (PaymentSDK.self.haveMoreGame())
            objMore.SetActive(true);
    }

	// Use this for initialization
	void Start () {

        sys.app.play_mus("sound/hff_Main");

		
        FileStream _file = new FileStream(Application.persistentDataPath + "//moto_login.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryReader _br = new BinaryReader(_file);
        // An empty file keeps the defaults 0, 1000 and 0.
        if (_file.Length <= 0)
        {
            
        }
        else
        {
			//存盘
            m_time = _br.ReadInt64();
            m_day = _br.ReadInt32();
            m_reward = _br.ReadInt32();
        }

        _file.Close();

        reward();
        

	}

    void save()
    {
        Debug.Log(Application.persistentDataPath);
        FileStream _file = new FileStream(Application.persistentDataPath + "//moto_login.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryWriter _bw = new BinaryWriter(_file);
        // Writes 16 bytes from the start of the file: 8 for the long and 4 for each int.
        _bw.Write(m_time);
        _bw.Write(m_day);
        _bw.Write(m_reward);
        _file.Close();
    }
	
	
	public void single_start()
	{		
        save();
		Application.LoadLevel("select");
	}

    void reward()
    {
        // Caps the index at 6 so it fits day_0 to day_6; e.g. the 7 left after the seventh award
        // shows as 6.
        if (m_reward > 6)
        {
            m_reward = 6;
        }
        
        // A gap of more than 172800 get_tick units since the last award starts the days over at 0.
        if (sys.app.get_tick() - m_time > 172800)
        {
            m_reward = 0;
        }
        else
            if (m_day != DateTime.Now.Day)
            {

            }


        // Only runs while the reward panel is active; the current day is fully opaque and the
        // others sit at 0.2.
        for (int i = 0; i < 7 && m_reward_panel.activeSelf; i++)
        {
            GameObject _g = GameObject.Find("day_" + i);
            if (m_reward == i)
            {
                _g.GetComponent<UIPanel>().alpha = 1.0f;
            }
            else
            {
                _g.GetComponent<UIPanel>().alpha = 0.2f;
            }
        }
    
    }
    public void award()
    {
        // Random.Range with ints gives a value from 60000 to 66665.
        sys.app.m_self_ranking = UnityEngine.Random.Range(60000, 66666);
        // Stores when the award was taken and the day of the month, then moves on to the next
        // reward day.
        m_time = sys.app.get_tick();
        m_day = DateTime.Now.Day;
        m_reward++;
        save();
        sys.app.save();
        m_reward_panel.SetActive(false);
    }
	
	public void end()
	{
		Debug.Log("Game Exit !");
        sys.app.save();
        SDKManager.instance.sdkInstance.ExitGame();
    }

	public void hide_seting()
	{
		m_seting.SetActive(false);
	}	
	
	public void hide_sets()
	{
		m_sets.SetActive(false);
	}	
	
	public void seting()
	{
		m_seting.SetActive(true);
        Debug.Log("显示设置");
	}
	
	public void ShowSets()
	{
        
		if(m_sets.gameObject.activeSelf)
		{
			m_sets.SetActive(false);
		}
		else
		{
			m_sets.SetActive(true);
		}
	}

	public void OpenKeFu()
	{
		AldeniaManager.instance.showKefu();
		Debug.Log("客服失败");
	}

	public void OpenMore()
	{
		if(PaymentSDK.self.haveMoreGame())
			PaymentSDK.self.startMoreGame();
	}

	/// <summary>
	/// 显示帮助
	/// </summary>
	public void OpenHelp()
	{
		m_help.SetActive(true);
	}

	/// <summary>
	/// 显示关于
	/// </summary>
	public void OpenAbout()
	{
		m_About.SetActive(true);
	}

	public void CloseHelp()
	{
		m_help.SetActive(false);
	}

	public void CloseAbout()
	{
		m_About.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// The panels are checked in this order, so each press closes only the first open
				// one.
				if(m_help.gameObject.activeSelf)
				{
					m_help.SetActive(false);
				}
				else if(m_About.gameObject.activeSelf)
				{
					m_About.SetActive(false);
				}
				else if(m_seting.activeSelf)
				{
					hide_seting();
				}
				else if(m_sets.activeSelf)
				{
					hide_sets();
				}
				else
				{
					end();
				}
			}
		}
    	
	}
}
