/*
 * On Start, gives a scroll view a uniform world scale, taken from the y axis for vertical movement
 * or the x axis for horizontal movement. It then divides the panel's clip region and clip offset
 * by the new local scale and gives each child the inverse scale, so the content keeps its size.
 * Any other movement mode logs an error and changes nothing.
 */
using UnityEngine;

public class UI_UpdatePanelScale : MonoBehaviour {

	public UI_UpdatePanelScale() {}

	void Start () {
		UIScrollView component = transform.GetComponent<UIScrollView>();
		float scale = 1;
		if (component.movement == UIScrollView.Movement.Vertical) {
			scale = transform.lossyScale.y;
		} else if (component.movement == UIScrollView.Movement.Horizontal) {
			scale = transform.lossyScale.x;
		} else {
			Debug.LogError("Unsupported UIScrollView Movement");
			return;
		}
		// Each axis gets local * scale / lossy, so its world scale becomes scale. For example,
		// lossy (2, 1, 1) with vertical movement gives scale 1 and halves the local x.
		transform.localScale = new Vector3(transform.localScale.x * scale / transform.lossyScale.x, transform.localScale.y * scale / transform.lossyScale.y, transform.localScale.z * scale / transform.lossyScale.z);
		
		UIPanel panelScript = transform.GetComponent<UIPanel>();
		panelScript.baseClipRegion = new Vector4(panelScript.baseClipRegion.x / transform.localScale.x, panelScript.baseClipRegion.y / transform.localScale.y, panelScript.baseClipRegion.z / transform.localScale.x, panelScript.baseClipRegion.w / transform.localScale.y);
		panelScript.clipOffset = new Vector2(panelScript.clipOffset.x / transform.localScale.x, panelScript.clipOffset.y / transform.localScale.y);
		
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).localScale = new Vector3(1 / transform.localScale.x, 1 / transform.localScale.y, 1 / transform.localScale.z);
		}
	}
	

}
