// Stand-in for NGUI's widgets UIPanel, UILabel and UISprite (global namespace, as NGUI's are).
// Not NGUI: they hold what the game sets on them and draw nothing.

public class UIPanel : UnityEngine.MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UnityEngine.MonoBehaviour
{
	public string text = "";
	public float alpha = 1f;
}

public class UISprite : UnityEngine.MonoBehaviour
{
	public string spriteName = "";
	public int depth;
	private int m_width;

	public int width
	{
		get { return m_width; }
	}

	public void SetDimensions(int w, int h)
	{
		m_width = w;
	}
}
