/*
 * Loading screen that shows a random tip, grows a progress bar over sys.app.m_load_time seconds,
 * and then loads the scene named in sys.app.m_load_name.
 */
using UnityEngine;

public class loading : MonoBehaviour {
	
    private float time = 0.0f;
    public UISprite m_prograss;
	public UILabel m_tip;
	
    private float _x = 0.0f;
	// Use this for initialization
	void Start () {
		time = 0;
		
		// Picks tip0 to tip12.
		int i = Random.Range(0, 13);

        m_tip.text = sys.app.m_commons["tip"+i];
	}
	
	// Update is called once per frame
	void Update () {
        if (time < sys.app.m_load_time)
        {
            time += Time.deltaTime;
            _x = time / sys.app.m_load_time;
            if (_x > 1)
            {
                _x = 1;
            }
            Debug.LogWarning("_x : " + _x);
            // The width is 1280 times the fraction, with a floor of 80; e.g. a load time of 2 at
            // time 0.5 gives 320.
            m_prograss.SetDimensions((int)(1280 * _x < 80 ? 80 : 1280 * _x), 70);
        }
        else
        {
            // Resets the time to 0.5 for the next load.
            sys.app.m_load_time = 0.5f;
            Debug.Log("loading..."+sys.app.m_load_name);
			
			Application.LoadLevel(sys.app.m_load_name);
        }
	}
	
}
