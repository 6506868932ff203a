// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): the values the game sets and reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public float alpha = 1;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// The placeholder art has no native pixel size, so the widget keeps its size.
	public void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	float fill = 1;
	// Kept within 0..1, as NGUI keeps it.
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
}
