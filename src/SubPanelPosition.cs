/*
 * Rebuilds a UIPanel's scale and clip region shortly after Start, after invokeTime (0.02 s by
 * default), if doSet is true. SetPanel detaches the panel and its children, makes the panel's
 * scale uniform from its y scale, and reattaches everything. It then widens the clip width by
 * NuiCamera.ratio.
 */
using UnityEngine;

public  class SubPanelPosition : MonoBehaviour {
	public enum ScreenDirection{
		horizontal,
		vertical
	}

	public bool doSet = true;
	public float invokeTime = 0.02f;
	public float size = 480f;
	private Transform parent;
	private Transform child;
	private float ScaleSize;


	private UIPanel PanelScript;
	private Vector4 originVec4; 
	private float rateX = 1;
	private float rateY = 1;
	
	public ScreenDirection screenDirection = ScreenDirection.horizontal;

	private bool panelInit = false;

	// Use this for initialization
	void Start () {
		panelInit = false;
		if(doSet)
		Invoke("SetPanel",invokeTime);
	
		
	}
	void SetPanel(){
		panelInit = true;
		// This overwrites any value of size set in the inspector.
		size = 480;
		parent = transform.parent;
		int length = transform.childCount;
		Transform[] childs = new Transform[length];
		for (int i = 0; i < length; i++) {
			childs[i] = transform.GetChild (i);
		}
		
		PanelScript = transform.GetComponent<UIPanel>();
		
		//this is make origin panel clip to large; non-childrens;
		
		transform.parent = null;
		for (int i = 0; i < length; i++) 
		{
			childs[i].parent = null;
		}
		
		
		// The y scale is copied to every axis, so (1.2, 1, 1) becomes (1, 1, 1). The Vector4 is
		// converted to a Vector3, which drops w.
		ScaleSize =transform.localScale.y;
		transform.localScale = new Vector4(ScaleSize,ScaleSize,ScaleSize,ScaleSize);
		transform.parent = parent;
		for(int i =0; i < length;i ++)
		{
			// The children were detached before the rescale and reattaching keeps their world
			// transforms, so their world size stays the same.
			childs[i].parent = transform;
		}
		float panelScale = transform.localScale.x;
		// Only the width is multiplied: a width of 800 with a ratio of 1.2 becomes 960, while the
		// position and height stay the same.
		originVec4 =  new Vector4(PanelScript.finalClipRegion.x,
		                          PanelScript.finalClipRegion.y,
		                          PanelScript.finalClipRegion.z * NuiCamera.ratio,
		                          PanelScript.finalClipRegion.w);
		PanelScript.baseClipRegion = originVec4;
		
	}
	// Update is called once per frame
	void LateUpdate () {
		
	}
}
