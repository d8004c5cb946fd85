/*
 * Runs the end-of-race results screen. AccountGame computes the gold reward from the finishing
 * rank, updates best score, stars and map unlocks in sys.app, saves, and sends a play log. The
 * buttons then return to the select scene, restart the map while spending stamina, or buy stamina
 * with gold or through PaymentSDK with a pending PayManager id. Update refreshes the stamina label
 * and maps Escape or Home on Android to the visible panel's action.
 */
using UnityEngine;

public class account : MonoBehaviour {
	
	public static account self;
	public GameObject mask;
	private float m_start_time;
	public UILabel m_gold_label_hd;
	public UILabel m_gold_label_jl;
	public UISprite[] Xing_L;
	public UISprite[] Xing_B;
	public GameObject Win_true;
	public GameObject Win_false;
	public GameObject ShopTiLi;
	public int count_dd;
	public int count_dl;
	public int count_js;
	/// <summary>
	/// Blocks a second next_game until the component is enabled again.
	/// </summary>
	bool canClick;
	void Awake(){
		self = this;
	}
	void OnEnable(){
		canClick = true;
	}
	int gold_jl;
	public void AccountGame(){
		Debug.LogWarning ("aaaaaaaaaaa");
		//计算金币
		if(sys.app.m_now_ranking > 3){
			// Only ranks 1 to 3 earn a reward; rank 1 reads m_reward[0].
			gold_jl = 0;
		}else{
			gold_jl = sys.app.m_t_map[sys.app.m_select_map].m_reward[(sys.app.m_now_ranking)-1];
		}
		m_gold_label_hd.text = sys.app.m_now_gold.ToString ();
		// The bonus is a percentage of the reward, set by the character's level. A reward of 100
		// with m_date2 of 20 shows 100+20, and the same 20 is added to gold and sent in the play
		// log.
		m_gold_label_jl.text = gold_jl.ToString ()+"+"+(int)(sys.app.m_t_directer[sys.app.m_select_dir].m_date2[sys.app.m_dir[sys.app.m_select_dir]-1]*gold_jl*0.01f);
		sys.app.m_gold += sys.app.m_now_gold+gold_jl+(int)(sys.app.m_t_directer[sys.app.m_select_dir].m_date2[sys.app.m_dir[sys.app.m_select_dir]-1]*gold_jl*0.01f);
        sys.app.m_score += sys.app.m_now_gold;

		//最高分
		float score= (float)sys.app.m_top_score [sys.app.m_select_map];
		// A lower score is kept as the best, and a stored 0 counts as no record yet.
		if (score == 0 || sys.app.m_now_score < score) {
			sys.app.m_top_score[sys.app.m_select_map] = sys.app.m_now_score;
		}
			
		// Stars are 4 minus the rank, so rank 1 gives 3; the record only ever rises.
		if (4-sys.app.m_now_ranking > (int)sys.app.m_top_star[sys.app.m_select_map]) {
			sys.app.m_top_star[sys.app.m_select_map] = 4-sys.app.m_now_ranking;
		}

		Xing_B [0].gameObject.SetActive (true);
		Xing_B [1].gameObject.SetActive (true);
		Xing_B [2].gameObject.SetActive (true);
		Xing_L [0].gameObject.SetActive (false);
		Xing_L [1].gameObject.SetActive (false);
		Xing_L [2].gameObject.SetActive (false);
		//玩家排名
		if (sys.app.m_now_ranking <= 3) {
			Win_true.gameObject.SetActive (true);
			sys.app.play_OneShotSound ("sound/hff_win");
			WinControl.self.win_index = sys.app.m_now_ranking;
			Win_true.transform.FindChild ("win").localPosition = new Vector3 (0, 550, 0);
			Win_false.gameObject.SetActive (false);
			int next = sys.app.m_select_map + 1;
			// A win unlocks the next map only if that map exists and is still locked at 0.
			if (next < sys.app.m_autodrome.Count && (int)(sys.app.m_autodrome [next]) == 0) {
				sys.app.m_autodrome [next] = 1;
			}
		} else {
			Win_true.gameObject.SetActive (false);
			Win_false.gameObject.SetActive (true);
		}
		sys.app.save ();
        // Success is taken from whether the win panel is now active.
        LogSender.self.sendPlayLog(Win_true.gameObject.activeSelf,sys.app.m_select_map, sys.app.m_select_dir, sys.app.m_dir[sys.app.m_select_dir], sys.app.m_select_moto, sys.app.m_moto_leve[sys.app.m_select_moto], count_dd, count_dl, count_js, gold_jl, (int)(sys.app.m_t_directer[sys.app.m_select_dir].m_date2[sys.app.m_dir[sys.app.m_select_dir] - 1] * gold_jl * 0.01f));
	}

	public void continue_game(){
		Application.LoadLevel ("select");
	}

	public void restart_game(){
		// Too little stamina opens the stamina shop instead; at 100 the buy button is hidden and
		// the tip is shown.
		if (sys.app.m_mass < sys.app.m_t_map[sys.app.m_select_map].m_CutMass) {
			ShopTiLi.SetActive(true);
			if(sys.app.m_mass == 100){
				ShopTiLi.transform.FindChild("Stretch").FindChild("Tili_Label").GetComponent<UILabel>().text = "100/100";
				ShopTiLi.transform.FindChild("Stretch").FindChild("AddButton").FindChild("Background_buy").gameObject.SetActive(false);
				ShopTiLi.transform.FindChild("Stretch").FindChild("AddButton").FindChild("tips").gameObject.SetActive(true);
			}else{
				ShopTiLi.transform.FindChild("Stretch").FindChild("Tili_Label").GetComponent<UILabel>().text = sys.app.m_mass+"/100";
				ShopTiLi.transform.FindChild("Stretch").FindChild("AddButton").FindChild("Background_buy").gameObject.SetActive(true);
				ShopTiLi.transform.FindChild("Stretch").FindChild("AddButton").FindChild("tips").gameObject.SetActive(false);
			}
			return;
		}

		// With full stamina and an elapsed timer, the recovery timer restarts from now plus the
		// m_date3 value for the m_massMotoId character's level.
		if (sys.app.m_mass == 100 && sys.app.m_time < sys.app.get_tick ()) {
			sys.app.m_time = sys.app.get_tick () + sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId]-1];
		}
		sys.app.play_mus(string.Empty);
		// The map's stamina cost is deducted only while m_mass_cut is 1; PayManager id 13 clears
		// it.
		if (sys.app.m_mass_cut == 1) {
			sys.app.m_mass -= sys.app.m_t_map[sys.app.m_select_map].m_CutMass ;
		}
		s_map m_map = sys.app.m_t_map [sys.app.m_select_map];
		mask.SetActive (true);
		sys.app.save ();
		Application.LoadLevel (m_map.m_name);
	}
	public void next_game(){
		if(!canClick)return;
		canClick = false;
		// Advances only while the next index is below m_autodrome_num; otherwise the current map
		// is kept.
		if (sys.app.m_select_map + 1 < sys.app.m_autodrome_num) {
			sys.app.m_select_map++;
			if ((int)sys.app.m_autodrome [sys.app.m_select_map] <= 0) {
				sys.app.m_autodrome [sys.app.m_select_map] = 1;
			}
		}
		sys.app.save ();
		main_game.self.needGoMap = true;
		Application.LoadLevel ("select");
	}
	public void upLevel_game(){
		mask.SetActive (true);
		Application.LoadLevel ("select");
	}
	public void hideTiLi(){
		ShopTiLi.SetActive (false);
	}

	public void BuyTiLi(){
		if(sys.app.m_mass >= 100){
			autodrome.GetInstance().m_MaxTL_Panel.SetActive(true);
			return;
		}
		
		// Without 1000 gold, charge 9 starts with pending id 14, which grants gold and then makes
		// this same purchase.
		if(sys.app.m_gold >= 1000){
			sys.app.m_gold -= 1000;
			sys.app.m_mass = System.Math.Min(sys.app.m_mass + 30, 100);
			LogSender.self.sendConsumeLog(1, PayReason.Buy, 0, sys.app.m_select_map);
			sys.app.save();
		}else{
			PayManager.nowPayId = 14;
			PaymentSDK.self.startPayment(9);
		}
	}
	
	public void BuyAllTiLi(){
		// An m_mass_cut of 0 means restarts no longer cost stamina, so the max panel is shown
		// instead of a charge.
		if(sys.app.m_mass_cut == 0){
			autodrome.GetInstance().m_MaxTL_Panel.SetActive(true);
			return;
		}
		PayManager.nowPayId = 13;
		PaymentSDK.self.startPayment(6);//购买无限制体力
	}
	void Update(){
		if(autodrome.GetInstance().accouts_panel.gameObject.activeSelf){
			ShopTiLi.transform.FindChild("Stretch").FindChild("Tili_Label").GetComponent<UILabel>().text = sys.app.m_mass+"/100";
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
			{
				//未关闭倒计時
				if(autodrome.GetInstance().m_end_time > 0 || !autodrome.GetInstance().accouts_panel.gameObject.activeSelf)return;
				if(ShopTiLi.activeSelf){
					hideTiLi();
				}else if(Win_true.activeSelf){
	            	next_game();
	            }else if(Win_false.activeSelf){
					continue_game();
				}
			}
		}
	}
}
