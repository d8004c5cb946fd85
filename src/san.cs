using UnityEngine;

/// <summary>
/// The race banner: nowState 0 hides it, 1 shows it for 2 seconds and then hides it, 2 keeps it
/// shown.
/// </summary>
public class san : MonoBehaviour {

	public int nowState;
	private float m_time;

	void OnEnable () {
		m_time = 0;
	}

	void Update () {
		if(nowState == 0)
		{
			gameObject.SetActive(false);
		}
		else if(nowState == 1)
		{
			m_time += Time.deltaTime;
			if(m_time >= 2f)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
