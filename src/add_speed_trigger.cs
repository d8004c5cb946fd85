/*
 * Sets m_add_speed_time to 2 on the moto of any collider that enters.
 */
using UnityEngine;

/*增加速度*/
public class add_speed_trigger : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		other.gameObject.GetComponent<moto>().m_add_speed_time = 2f;//添加一个加速buff
	}


}
