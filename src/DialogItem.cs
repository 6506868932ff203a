using UnityEngine;

/// <summary>
/// Same as DialogBox: base behaviour only.
/// </summary>
public class DialogItem : BaseDialog {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	protected override void BeforeClose()
	{
		
	}
	
	protected override void AfterClose()
	{
		
	}
}
