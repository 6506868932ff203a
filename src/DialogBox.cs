using UnityEngine;

/// <summary>
/// It takes the base open and close behaviour with empty callbacks.
/// </summary>
public class DialogBox : BaseDialog {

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
