// Builds each scene and prefab the game loads by name, wiring their fields as the Unity scene
// files would. Scenes are Unity files that can't be written here, so the host creates their
// objects; the engine stand-in runs their Awake and OnEnable once a builder returns.
using UnityEngine;

public static class Scenes
{
	/// <summary>The first scene, the one the device opens.</summary>
	public const string Boot = "main";

	public static void Register()
	{
		Engine.AddScene(Boot, BuildBoot);
		Engine.AddScene("loading", BuildLoading);
		Engine.AddScene("login", BuildLogin);
		Engine.AddScene("select", BuildSelect);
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
}
