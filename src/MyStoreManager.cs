using UnityEngine;

/// <summary>
/// The store screen: one tab per kind of goods (buttonGoodsType) and the goods list each tab shows
/// (goodsList, same order).
/// </summary>
public class MyStoreManager : MonoBehaviour
{
	public static MyStoreManager instance;

	public Transform[] buttonGoodsType;
	public Transform[] goodsList;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		foreach(Transform button in buttonGoodsType)
		{
			UIEventListener.Get(button.gameObject).onClick = onTypeChooseClick;
		}
	}

	/// <summary>
	/// Lights the chosen tab and shows its goods list; the other tabs are dimmed and their lists
	/// hidden.
	/// </summary>
	public void onTypeChooseClick(GameObject go)
	{
		for(int i = 0; i < buttonGoodsType.Length; i++)
		{
			bool chosen = buttonGoodsType[i].gameObject == go;
			buttonGoodsType[i].GetComponent<UISprite>().alpha = chosen ? 1 : 0.6f;
			goodsList[i].gameObject.SetActiveRecursively(chosen);
		}
	}
}
