using UnityEngine;

/// <summary>
/// The select screen: shows gold, stamina and the selected bike's and rider's levels, and starts the selected track.
/// </summary>
public class moto_show : MonoBehaviour {

	public static moto_show self;
	public UILabel m_gold_label;
	public UILabel m_mass_label;
	public UILabel m_moto_leve_label;
	public UILabel m_dir_leve_label;

	void Awake () {
		self = this;
	}

	void Start () {
		FristUpdateDate();
	}

	public void FristUpdateDate()
	{
		m_gold_label.text = sys.app.m_gold.ToString();
		m_mass_label.text = sys.app.m_mass + "/100";
		m_moto_leve_label.text = sys.app.m_moto_leve[sys.app.m_select_moto].ToString();
		m_dir_leve_label.text = sys.app.m_dir[sys.app.m_select_dir].ToString();
	}

	public void start_game(){
		s_map m_map = sys.app.m_t_map [sys.app.m_select_map];
		if (sys.app.m_mass < m_map.m_CutMass) {
			return;
		}
		if (sys.app.m_mass == 100 && sys.app.m_time < sys.app.get_tick ()) {
			sys.app.m_time = sys.app.get_tick () + sys.app.m_t_directer[sys.app.m_massMotoId].m_date3[sys.app.m_dir[sys.app.m_massMotoId]-1];
		}
		if (sys.app.m_mass_cut == 1) {
			sys.app.m_mass -= m_map.m_CutMass;
		}
		sys.app.save ();
		Application.LoadLevel (m_map.m_name);
	}
}
