using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The garage screen: the assemble and back buttons, and the inventory entries (itemList[0..3]:
/// body, wheel, fitting, weapon, one entry per item) that start dragging a part onto the car.
/// </summary>
public class UI_main : MonoBehaviour
{
	public static UI_main instance;

	public Transform backButton;
	public Transform assembleButton;

	public List<GameObject>[] itemList = new List<GameObject>[4];

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UIEventListener.Get(backButton.gameObject).onClick = backClick;
		UIEventListener.Get(assembleButton.gameObject).onClick = assembleClick;
		setBackButton();

		// One entry per inventory item, its icon named after the part's file; dragging it picks
		// the part up.
		for(int type = 0; type < 4; type++)
		{
			itemList[type] = new List<GameObject>();
			List<PlayerItemData> dataList = MyGameData.playerItemManager.getDataListByType(type);
			for(int i = 0; i < dataList.Count; i++)
			{
				GameObject item = new GameObject("item_" + type + "_" + i);
				item.transform.parent = transform;
				item.transform.localPosition = new Vector3(i * 100, -type * 100, 0);
				item.AddComponent<UISprite>().spriteName = MyGameData.getFileNameByTyoeId(dataList[i].typeId);
				UIEventListener.Get(item).onDrag = OnItemDrag;
				itemList[type].Add(item);
			}
		}
	}

	/// <summary>
	/// The back button shows on every screen but the main one.
	/// </summary>
	public void setBackButton()
	{
		backButton.gameObject.SetActiveRecursively(MyGameData.currentScreen != MyScreen.main);
	}

	private void assembleClick(GameObject go)
	{
		MyGameData.setScreen(MyScreen.edit);
		setBackButton();
	}

	// Back leaves the store if it is open, else returns to the main screen.
	private void backClick(GameObject go)
	{
		if(UI_up.isOnStore)
		{
			UI_up.instance.closeStore();
			return;
		}
		MyGameData.setScreen(MyScreen.main);
		setBackButton();
	}

	/// <summary>
	/// Dragging an inventory entry picks its part up, unless a part is already moving.
	/// </summary>
	public void OnItemDrag(GameObject go, Vector2 delta)
	{
		if(AssembleCenter.movingItem != null)
		{
			return;
		}
		for(int type = 0; type < 4; type++)
		{
			int id = itemList[type].IndexOf(go);
			if(id < 0)
			{
				continue;
			}
			PlayerItemData playerItemData = MyGameData.playerItemManager.getDataListByType(type)[id];
			AssembleCenter.currentPlayerItemID = id;
			AssembleCenter.currentPlayerItemType = type;
			AssembleCenter.currentTypeID = playerItemData.typeId;
			AssembleCenter.movingPlayerItemData = playerItemData;
			AssembleCenter.movingItemStage = playerItemData.stage;
			if(type == 0)
			{
				AssembleCenter.movingCarBodyInfo = MyGameData.playerItemManager.playerCarBodyInfoList[id];
			}
			AssembleCenter.createMovingItemById(playerItemData.typeId, playerItemData.stage);
			return;
		}
	}
}
