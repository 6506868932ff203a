/*
 * Shows one PlayerItemData in a popup: its name, an icon chosen by stage, either attack (kind "3")
 * or HP, power, and a row of 1 to 5 stars whose placement depends on whether an icon is present.
 */
using UnityEngine;

public class DialogItemShow : BaseDialog {

	public UILabel itemName;
	
	public UISprite itemIcon;

	public UISprite atkLife;

	public UILabel atkLifeNum;

	public UISprite power;

	public UILabel powerNum;
	
	public Transform starTotal;
	
	public Transform[] stars = new Transform[5];
	
	public void setDialogByData(PlayerItemData playerItemData)
	{
		int typeId = playerItemData.typeId;
		string type = MyGameData.getKindByTyoeId(typeId);

		itemName.text = MyGameData.getShowNameByTyoeId(typeId);
		if(itemIcon != null)
		{
			string iconName = MyGameData.getFileNameByTyoeId(typeId);
			int stage = playerItemData.stage;
			// The icon file name's last character is replaced by the stage band plus one: stage 7
			// gives 7/5+1 = 2, so a name ending in 1 becomes one ending in 2.
			int tmp = stage / 5 + 1;
			string iconName_last = iconName.Substring(0, iconName.Length -1) + tmp;
			itemIcon.spriteName = iconName_last;
		}

		if(type == "3")
		{
			atkLife.spriteName = "UI_gongJiLi_1";
			atkLifeNum.text = "" + ((int)(playerItemData.attack));
		}
		else
		{
			atkLife.spriteName = "UI_shengMingZhi_1";
			atkLifeNum.text = "" + ((int)(playerItemData.itemHP));
		}

		powerNum.text = "" + (playerItemData.power);

		// star is stored as stage % 5, so starNum runs from 1 to 5; any other value leaves the
		// stars as they were.
		int starNum = playerItemData.star + 1;
		if(itemIcon != null)
		{
			// Default row position, kept for 1, 3 and 5 stars; the even counts below overwrite it.
			starTotal.localPosition = new Vector3(0, 23, 0);
		}
		else
		{
			starTotal.localPosition = new Vector3(11, 57.8f, 0);
		}

		switch(starNum)
		{
		// Odd counts light stars centred on index 2 (1 star lights index 2, 3 stars light indices
		// 1 to 3), so the row needs no shift.
		case 1:
			stars[0].gameObject.active = false;
			stars[1].gameObject.active = false;
			stars[2].gameObject.active = true;
			stars[3].gameObject.active = false;
			stars[4].gameObject.active = false;
			break;
		case 2:
			// Even counts light the left-most stars and move the whole row to centre them.
			stars[0].gameObject.active = true;
			stars[1].gameObject.active = true;
			stars[2].gameObject.active = false;
			stars[3].gameObject.active = false;
			stars[4].gameObject.active = false;
			
			if(itemIcon != null)
			{
				starTotal.localPosition = new Vector3(43, 23, 0);
			}
			else
			{
				starTotal.localPosition = new Vector3(40, 57.8f, 0);
			}

			break;
		case 3:
			stars[0].gameObject.active = false;
			stars[1].gameObject.active = true;
			stars[2].gameObject.active = true;
			stars[3].gameObject.active = true;
			stars[4].gameObject.active = false;
			break;
		case 4:
			stars[0].gameObject.active = true;
			stars[1].gameObject.active = true;
			stars[2].gameObject.active = true;
			stars[3].gameObject.active = true;
			stars[4].gameObject.active = false;

			if(itemIcon != null)
			{
				starTotal.localPosition = new Vector3(13, 23, 0);
			}
			else
			{
				starTotal.localPosition = new Vector3(10, 57.8f, 0);
			}
			break;
		case 5:
			stars[0].gameObject.active = true;
			stars[1].gameObject.active = true;
			stars[2].gameObject.active = true;
			stars[3].gameObject.active = true;
			stars[4].gameObject.active = true;
			break;
		default:
			break;
		}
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
