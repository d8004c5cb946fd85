using UnityEngine;

/// <summary>
/// On the results' win panel; account sets the rank the panel shows.
/// </summary>
public class WinControl : MonoBehaviour {

	public static WinControl self;
	public int win_index;

	void Awake () {
		self = this;
	}
}
