// Stand-in for NGUI's UIPanel and UIScrollView: the clip region and scroll axis the game reads and sets; nothing is clipped.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Centre x, y and size z, w of the clip rectangle, before the scroll offset.
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public Vector4 finalClipRegion
	{
		get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical
	}

	public Movement movement;
}
