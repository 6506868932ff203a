/*
 * Holds the UI panels of the scene. Awake publishes this object as the static instance and creates
 * the dialog stack, so every other method relies on Awake having run. OpenDialog instantiates a
 * prefab from Resources under "UI/" plus a name, such as one of the PANEL_NAME constants, and
 * parents it under this container. The stack methods let callers track open BaseDialogs; PopDialog
 * and PeekDialog return null on an empty stack instead of throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainContainer : MonoBehaviour {
	public static MainContainer instance;
	
	public const string PANEL_NAME_SIGN = "SignPanel";
	public const string PANEL_NAME_SETTING = "SettingPanel";
	public const string PANEL_NAME_LIMIT = "LimitSellPanel";
	public const string PANEL_NAME_CRED = "CredictsPanel";
	public const string PANEL_NAME_DAILYSHOP = "DailyShopPanel";
	
	public const string PANEL_NAME_MISSIONBIG = "MissionBig";
	public const string PANEL_NAME_MISSIONBOARD = "MissionBoard";
	public const string PANEL_NAME_STOREPANEL = "StorePanel";
	public const string PANEL_NAME_PAY = "DialogPay";
	public const string PANEL_NAME_RANCH = "DialogRanch";
	
	public const string PANEL_NAME_PRODUCE = "DialogProduce";
	public const string PANEL_NAME_STORAGE = "DialogStorage";
	public const string PANEL_NAME_UPGRADE = "DialogUpgrade";
	public const string PANEL_NAME_COMFIRM = "DialogComfirm";
	
	public const string PANEL_NAME_HELP = "PanelHelp";
	public const string PANEL_NAME_QUIT = "DialogQuit";

    public const string PANEL_NAME_RATE = "RatePanel";

	
	
	/// <summary>
	/// Last in, first out: the top of the stack is the dialog pushed most recently.
	/// </summary>
	public Stack<BaseDialog> stackDialog;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		stackDialog = new Stack<BaseDialog>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Opens the dialog.
	///  open a panel dialog
	/// </summary>
	/// <returns>The dialog.</returns>
	/// <param name="panelName">Panel name.</param>
	public Transform OpenDialog(string panelName) {
		// For example, PANEL_NAME_PAY loads the resource at "UI/DialogPay".
		Object resourse = Resources.Load("UI/" + panelName);
		GameObject go = Instantiate(resourse) as GameObject;
		go.transform.parent = transform;
		// Setting parent keeps the world scale, so the local scale is reset to one so the panel
		// takes this container's scale.
		go.transform.localScale = Vector3.one;
		resourse = null;
		return go.transform;
	}
	
	public void PushDialog(BaseDialog dialog) {
		stackDialog.Push(dialog);
	}
	
	public BaseDialog PopDialog() {
		if (stackDialog.Count > 0)
			return stackDialog.Pop();
		return null;
	}
	public BaseDialog PeekDialog() {
		if (stackDialog.Count > 0)	
			return stackDialog.Peek();
		return null;
	}
	
	public int CountDialog() {
		return stackDialog.Count;
	}
}
