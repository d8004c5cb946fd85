using UnityEngine;

/// <summary>
/// Bomb left on the track; any moto entering the trigger is stopped and the bomb is consumed,
/// except the rider who dropped it.
/// </summary>
public class boom_trigger : MonoBehaviour {
	
	/// <summary>
	/// the player is who release the bomb
	/// </summary>
	public int m_player_id = 100;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}

	/// <summary>
	/// Every collider entering is assumed to carry a moto component.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		//the player who release the bomb
		//can NOT touch the bomb:(
		if(m_player_id == other.gameObject.GetComponent<moto>().m_player_id)
		{
			//release the only player control it
			m_player_id = 100;
			return;
		}

		other.gameObject.GetComponent<moto>().m_speed = 0;
		Debug.LogWarning("11111111   other   :"+other.name );
		// Only the local rider plays the hit animation, and the check stops it restarting while it
		// is already playing.
		if(other.name == "player0"&&!other.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.IsPlaying("Boom"))
		{
			Debug.LogWarning("00000");
			other.transform.FindChild("moto_bady").GetChild(0).GetChild(0).animation.Play("Boom");
			other.transform.FindChild("moto_bady").GetChild(1).GetChild(0).animation.Play("Boom");
		}

        GameObject txf_prefab = Resources.Load("unit/firexplosion") as GameObject;
        GameObject txf = Instantiate(txf_prefab, other.transform.position, other.transform.rotation) as GameObject;
        Destroy(txf, 1.0f);
		Destroy(this.gameObject);
	}
}
