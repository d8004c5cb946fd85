// Builds each scene and prefab the game loads by name, wiring their fields as the Unity scene
// files would. Scenes are Unity files that can't be written here, so the host creates their
// objects; the engine stand-in runs their Awake and OnEnable once a builder returns.
using System.Xml;
using UnityEngine;

public static class Scenes
{
	/// <summary>The first scene, the one the device opens.</summary>
	public const string Boot = "main";
	/// <summary>Tracks are a closed loop of 16 waypoints on a circle of this radius.</summary>
	public const float Radius = 80f;

	public static void Register()
	{
		Engine.AddScene(Boot, BuildBoot);
		Engine.AddScene("loading", BuildLoading);
		Engine.AddScene("login", BuildLogin);
		Engine.AddScene("select", BuildSelect);
		foreach (XmlElement map in Table("t_map", "map"))
		{
			string point = map.GetAttribute("point");
			string swa = map.GetAttribute("swa");
			Engine.AddScene(map.GetAttribute("name"), () => BuildTrack(point, swa));
		}
		Engine.AddPrefab("moto/moto_out", MotoOut);
		foreach (XmlElement bike in Table("t_moto", "moto"))
			Engine.AddPrefab("unit/" + bike.GetAttribute("name"), () => Model(bike.GetAttribute("name"), true));
		for (int i = 1; i <= 4; i++)
			Engine.AddPrefab("unit/Ai_" + i, () => Model("Ai", false));
		int bikes = Table("t_moto", "moto").Count;
		foreach (XmlElement rider in Table("t_directer", "directer"))
			for (int i = 0; i < bikes; i++)
				Engine.AddPrefab("directer/" + rider.GetAttribute("name") + i, () => Animated(rider.GetAttribute("name")));
		Engine.AddPrefab("unit/item_wenhao", ItemBox);
		Engine.AddPrefab("unit/missile", () => Add<item_missile>("missile").gameObject);
		Engine.AddPrefab("unit/use_boom", () => Add<boom_trigger>("use_boom").gameObject);
		Engine.AddPrefab("unit/firexplosion", () => Obj("firexplosion"));
		Engine.AddPrefab("unit/firexplosion_new", () => Obj("firexplosion_new"));
		Engine.AddPrefab("ui/player_point", () => Add<UISprite>("player_point").gameObject);
		Engine.AddPrefab("ui/npc_point", () => Add<UISprite>("npc_point").gameObject);
	}

	static XmlNodeList Table(string name, string row)
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(((TextAsset)Resources.Load(name)).text);
		return xml.DocumentElement.SelectNodes(row);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static void BuildBoot()
	{
		Add<AldeniaManager>("AldeniaManager");
		Add<SDKManager>("SDKManager");
		Add<JavaInterface>("JavaInterface");
		main_game game = Add<main_game>("main_game");
		game.m_play_sound = Add<AudioSource>("play_sound", game.gameObject);
		game.m_play_mus = Add<AudioSource>("play_mus", game.gameObject);
		game.m_play_zhyq = Add<AudioSource>("play_zhyq", game.gameObject);
		// PayManager sits on PaymentSDK's object, which stays loaded, so purchases land in any scene.
		GameObject pay = Obj("PaymentSDK");
		pay.AddComponent<PaymentSDK>();
		pay.AddComponent<PayManager>();
	}

	static void BuildLoading()
	{
		loading l = Add<loading>("loading");
		l.m_prograss = Add<UISprite>("prograss", l.gameObject);
		l.m_tip = Add<UILabel>("tip", l.gameObject);
	}

	static void BuildLogin()
	{
		login l = Add<login>("login");
		GameObject ui = l.gameObject;
		l.m_seting = Obj("seting", ui, false);
		l.m_sets = Obj("sets", ui, false);
		l.m_help = Obj("help", ui, false);
		l.m_About = Obj("About", ui, false);
		l.m_reward_panel = Obj("reward_panel", ui);
		for (int i = 0; i < 7; i++)
			Add<UIPanel>("day_" + i, l.m_reward_panel);
		l.m_player_id = Add<UILabel>("player_id", ui);
		l.labUid = Add<UILabel>("labUid", ui);
		l.objKefu = Obj("kefu", ui);
		l.objMore = Obj("more", ui, false);
	}

	static void BuildSelect()
	{
		moto_show s = Add<moto_show>("moto_show");
		s.m_gold_label = Add<UILabel>("gold", s.gameObject);
		s.m_mass_label = Add<UILabel>("mass", s.gameObject);
		s.m_moto_leve_label = Add<UILabel>("moto_leve", s.gameObject);
		s.m_dir_leve_label = Add<UILabel>("dir_leve", s.gameObject);
	}

	static GameObject Children(GameObject parent, params string[] names)
	{
		foreach (string n in names)
			Obj(n, parent);
		return parent;
	}

	static void BuildTrack(string point, string swa)
	{
		Add<Camera>("Camera");
		GameObject ui = Obj("UI Root");
		autodrome a = Add<autodrome>("autodrome", ui);
		a.main_panel = Add<UIPanel>("main_panel", ui);
		GameObject main = a.main_panel.gameObject;
		a.m_ranking_label = Add<UILabel>("ranking", main);
		a.m_speed_label = Add<UILabel>("speed", main);
		a.m_quan_label = Add<UILabel>("quan", main);
		a.m_time_label = Add<UILabel>("time", main);
		a.m_start_time_label = Add<UILabel>("start_time", main);
		a.m_gold_label = Add<UILabel>("gold", main);
		a.m_input_label = Add<UILabel>("input", main);
		a.m_sound_label = Add<UILabel>("sound", main);
		a.m_speed_bar = Obj("speed_bar", main);
		for (int i = 0; i < 10; i++)
			Obj("Sprite" + i, a.m_speed_bar);
		a.m_map_panel = Obj("map_panel", main);
		Add<UISprite>("minimap", a.m_map_panel);
		Obj("qizi", a.m_map_panel);
		a.m_bomb = Add<UILabel>("Label", Obj("bomb", main)).transform.parent.gameObject;
		a.m_missile = Add<UILabel>("Label", Obj("missile", main)).transform.parent.gameObject;
		a.m_upspeed = Add<UILabel>("Label", Obj("upspeed", main)).transform.parent.gameObject;
		a.m_item_panel = Add<UIPanel>("item_panel", main);
		foreach (string release in new[] { "release_missile", "release_boom", "release_upspeed" })
			Obj(release, a.m_item_panel.gameObject, false);
		a.m_left_button = Add<UISprite>("left", main, false);
		a.m_right_button = Add<UISprite>("right", main, false);
		a.m_not_gold = Add<UISprite>("not_gold", main, false);
		a.m_last = Obj("last", ui, false);
		a.m_last.AddComponent<san>();
		Add<UILabel>("Tip", a.m_last);
		a.pause_panel = Add<UIPanel>("pause_panel", ui, false);
		a.plane_Panel = Add<UIPanel>("plane_Panel", ui, false);
		GameObject intro = Obj("GameObject", Obj("Stretch", a.plane_Panel.gameObject));
		Add<UISprite>("Tip_cate", intro);
		Add<UILabel>("Tip", intro);
		a.teach_panel = Add<UIPanel>("teach_panel", ui, false);
		for (int i = 0; i < 4; i++)
			Obj("Step" + i, a.teach_panel.gameObject, false);
		Add<UILabel>("Label", Obj("upspeed", Obj("GameObject", a.teach_panel.transform.FindChild("Step3").gameObject)));
		a.Tip_panel = Add<UIPanel>("Tip_panel", ui, false);
		a.m_MaxTL_Panel = Obj("MaxTL_Panel", ui, false);
		a.m_back_panel = Add<UIPanel>("back_panel", ui);
		a.m_camera_speedline = Obj("speedline", ui, false);
		a.m_sound = Add<AudioSource>("race_sound", ui);

		a.accouts_panel = Add<UIPanel>("accouts_panel", ui, false);
		GameObject results = a.accouts_panel.gameObject;
		account r = Add<account>("account", ui);
		r.mask = Obj("mask", ui, false);
		r.m_gold_label_hd = Add<UILabel>("gold_hd", results);
		r.m_gold_label_jl = Add<UILabel>("gold_jl", results);
		r.Xing_L = new UISprite[3];
		r.Xing_B = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			r.Xing_L[i] = Add<UISprite>("Xing_L" + i, results);
			r.Xing_B[i] = Add<UISprite>("Xing_B" + i, results);
		}
		r.Win_true = Obj("Win_true", results, false);
		r.Win_true.AddComponent<WinControl>();
		Obj("win", r.Win_true);
		r.Win_false = Obj("Win_false", results, false);
		r.ShopTiLi = Obj("ShopTiLi", results, false);
		GameObject stretch = Obj("Stretch", r.ShopTiLi);
		Add<UILabel>("Tili_Label", stretch);
		Children(Obj("AddButton", stretch), "Background_buy", "tips");

		item_shop shop = Add<item_shop>("item_shop", ui, false);
		shop.m_rmb = Obj("rmb", shop.gameObject);
		shop.m_gold = Obj("gold", shop.gameObject);

		for (int k = 0; k < 16; k++)
		{
			double f = k * System.Math.PI / 8;
			Add<Renderer>(point + (k + 1).ToString("00")).transform.position = new Vector3((float)(Radius * System.Math.Cos(f)), 0, (float)(Radius * System.Math.Sin(f)));
		}
		// Eight start slots in pairs behind waypoint 01, facing along the loop (+z there).
		for (int i = 0; i < 8; i++)
			Add<Renderer>(swa + i).transform.position = new Vector3(Radius + (i % 2 == 0 ? -2 : 2), 0.8f, -3 - 4 * (i / 2));
		Add<Collider>("end").gameObject.AddComponent<end_trigger>().transform.position = new Vector3(Radius, 0, 0);
		Add<Collider>("add_speed").gameObject.AddComponent<add_speed_trigger>().transform.position = new Vector3(-Radius, 0, 0);
	}

	static GameObject MotoOut()
	{
		GameObject g = Obj("moto_out");
		g.layer = LayerMask.NameToLayer("moto");
		g.AddComponent<CharacterController>();
		moto m = g.AddComponent<moto>();
		GameObject body = Obj("moto_bady", g);
		m.m_moto_bady = body.transform;
		m.m_audio_moto_0 = body.AddComponent<AudioSource>();
		m.m_audio_moto_1 = body.AddComponent<AudioSource>();
		m.m_audio_moto_2 = body.AddComponent<AudioSource>();
		m.m_audio_upspeed = body.AddComponent<AudioSource>();
		m.m_audio_release = body.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>A bike model: the player's has its parts under an animated child 0, a rival's at its root.</summary>
	static GameObject Model(string name, bool animated)
	{
		GameObject g = animated ? Animated(name) : Obj(name);
		Children(animated ? g.transform.GetChild(0).gameObject : g, "speedup", "s", "w");
		return g;
	}

	static GameObject Animated(string name)
	{
		GameObject g = Obj(name);
		Add<Animation>("body", g);
		return g;
	}

	static GameObject ItemBox()
	{
		item_trigger box = Add<item_trigger>("item_wenhao");
		box.m_item_id = 4;
		box.gameObject.AddComponent<SphereCollider>();
		return Children(box.gameObject, "box", "light");
	}
}
