/*
 * Shop panel that switches between the money and gold price views and sells three items for gold.
 * Each gold purchase spends m_item_game from sys.app, adds one to the matching item counter and
 * saves, then hides the panel and asks autodrome to refresh its item display.
 */
using UnityEngine;

public class item_shop : MonoBehaviour {

    public GameObject m_rmb;
    public GameObject m_gold;
    /// <summary>
    /// One price shared by all three gold purchases.
    /// </summary>
    public int m_item_game = 1200;

	// Use this for initialization
	void Start () {
        m_gold.SetActive(false);
        m_rmb.SetActive(true);
	}
	
    void show_rmb()
    {
        m_gold.SetActive(false);
        m_rmb.SetActive(true);
    }

    void show_gold()
    {
        m_gold.SetActive(true);
        m_rmb.SetActive(false);
    }

    void gold_buy_bomb()
    {
        // Gold equal to the price is enough.
        if (sys.app.m_gold >= m_item_game)
        { 
            sys.app.m_gold-=m_item_game;
            sys.app.m_item_0++;
            sys.app.save();
        }

        // Hiding and refreshing run even when gold was short and nothing was bought.
        hide();
        update_item();
        
    }
    void gold_buy_missile()
    {
        if (sys.app.m_gold >= m_item_game)
        {
            sys.app.m_gold -= m_item_game;
            sys.app.m_item_1++;
            sys.app.save();
        }
        hide();
        update_item();
    }
    void gold_buy_upspeed()
    {
        if (sys.app.m_gold >= m_item_game)
        {
            sys.app.m_gold -= m_item_game;
            sys.app.m_item_2++;
            sys.app.save(); 
        }
        hide();
        update_item();
    }


    void update_item()
    {
        autodrome.GetInstance().update_item();
    }

    void rmb_buy_bomb()
    {

    }
    void rmb_buy_missile()
    {

    }
    void rmb_buy_upspeed()
    {

    }

    void hide()
    {
        this.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
