/*
 * One of a group of sibling tab buttons that choose the item type stored in
 * UI_data.chooseItemType. Awake maps the object name ui_1 to ui_4 onto a type, sets the
 * highlighted or plain sprite, and collects the sibling buttons. A click stores this button's
 * type, highlights this button and dims the siblings. Start applies the same highlight or dim from
 * the stored type, which also sets the button's position.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_chooseItemtype : MonoBehaviour 
{
	private UI_chooseItemtype instance;
	UISprite spriteIcon;
	Values.ItemType thisIconType = Values.ItemType.wuqi;
	/// <summary>
	/// Filled in Awake with the component found on every other child of the same parent.
	/// </summary>
	List<UI_chooseItemtype> otherButtons;
	
	Transform tr;

	void Awake()
	{
		instance = this;
		tr = transform;
		spriteIcon = gameObject.GetComponent<UISprite>();
		setSprite();
		findBrothers();
		UIEventListener.Get(gameObject).onClick = clickHandle;
	}

	void Start()
	{
		// Shows the stored selection as a click would, without changing it.
		if(thisIconType == UI_data.chooseItemType){
			lightUp();
		}else{
			lightDown();
		}
	}
	
	void findBrothers(){
		otherButtons = new List<UI_chooseItemtype>();
		GameObject firstParent = gameObject.transform.parent.gameObject;
		for(int i=0;i<firstParent.transform.childCount;i++){
			UI_chooseItemtype thisButton = (UI_chooseItemtype)firstParent.transform.GetChild(i).GetComponent("UI_chooseItemtype");
			if(thisButton != this){ 
				Debug.Log("ui_chooseItemtype: "+thisButton);
				otherButtons.Add(thisButton);
			}
		}
		
		Debug.Log(gameObject.name + " _otherButtons: " + otherButtons.Count) ;
	}
	void setSprite(){
		switch(gameObject.name){
		case "ui_1":
			thisIconType = Values.ItemType.wuqi;
			break;
		case "ui_2":
			thisIconType = Values.ItemType.cheshen;
			break;
		case "ui_3":
			thisIconType = Values.ItemType.peijian;
			break;
		case "ui_4":
			thisIconType = Values.ItemType.luntai;
			break;
		// Any other name keeps the default type, wuqi.
		default:
			break;
		}
		
		if(thisIconType == UI_data.chooseItemType){
			spriteIcon.spriteName = "UI_zhuangBeiXuanZe_1";
			spriteIcon.depth = 3;
		}else{
			spriteIcon.spriteName = "UI_zhuangBeiXuanZe_2";
			spriteIcon.depth = 2;
		}
		
	}
	
	void clickHandle(GameObject go)
	{
		check();
	}
	
	public void check(){
		// Clicking the type that is already chosen changes nothing.
		if(UI_data.chooseItemType != thisIconType){
			UI_data.chooseItemType = thisIconType;
			
			lightUp();
			foreach(UI_chooseItemtype oneButton in otherButtons){
				oneButton.lightDown();
			}
			
		}
	}
	public void lightUp(){
		spriteIcon.spriteName = "UI_zhuangBeiXuanZe_1";
		spriteIcon.depth = 3;
		Vector3 localposition = gameObject.transform.localPosition;
		// A highlighted button sits at y -42 and draws at depth 3; a dimmed button sits at -48
		// with depth 2.
		localposition.y = -42f;
		tr.localPosition = localposition;
		
		Debug.Log(name +"_tr.localPosition");
	}
	public void lightDown(){
		spriteIcon.spriteName = "UI_zhuangBeiXuanZe_2";
		spriteIcon.depth = 2;
		Vector3 localposition = tr.localPosition;
		localposition.y = -48f;
		tr.localPosition = localposition;
	}
}
