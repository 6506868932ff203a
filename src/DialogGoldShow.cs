/*
 * Fills a reward popup for either a money or a diamond amount: sets the title label, the optional
 * large icon, the small currency sprite and the amount text.
 */
using UnityEngine;

public class DialogGoldShow : BaseDialog {
	
	public UILabel itemName;

	public UISprite itemIcon;
	
	public UISprite gold;

	public UILabel gold_num;
	
	/// <summary>
	/// itemIcon may be left unassigned; gold, gold_num and itemName must be set.
	/// </summary>
	public void setGoldDialogByMoney(int gold0)
	{
		Debug.Log("gold： " + gold0);
		itemName.text = "MONEY";
		if(itemIcon != null)
		{
			itemIcon.spriteName = "UI_jinBi_4";
		}
		
		gold.spriteName = "UI_jinBi_1";
		gold_num.text = "" + gold0;
	}

	public void setGoldDialogByDiamond(int diamond0)
	{
		Debug.Log("gold： " + diamond0);
		itemName.text = "DIAMOND";
		if(itemIcon != null)
		{
			itemIcon.spriteName = "UI_zuanShi_2";
			itemIcon.MakePixelPerfect();
		}
		
		gold.spriteName = "UI_zuanShi_1";
		// MakePixelPerfect resizes the sprite to its source size; the money path skips this for
		// both sprites.
		gold.MakePixelPerfect();
		gold_num.text = "" + diamond0;
	}
	
	void Start()
	{
		
	}
	
	// Update is called once per frame
	
	void Update()
	{
		
	}
	
	protected override void BeforeClose()
	{
		
	}
	
	protected override void AfterClose()
	{
		
	}
}
