using UnityEngine;

public class end_trigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}

	/// <summary>
	/// Any collider reaching the finish trigger is treated as a moto and told it has arrived.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		other.gameObject.GetComponent<moto>().arrive();
	}
}
