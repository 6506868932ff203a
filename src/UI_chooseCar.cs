/*
 * Handles a blueprint save-slot button. The GameObject name save0, save1 or save2 picks the
 * blueprint index, and pressing the button switches AssembleCenter to that blueprint, destroys the
 * current car and builds a new one from the saved info.
 */
using UnityEngine;

public class UI_chooseCar : MonoBehaviour {
	
	int key;
	
	public UIEventListener areaBtn=new UIEventListener();
	UITexture uiTexture;
	public UI_chooseCar(){
		
	}
	
	void  Awake () {
		areaBtn.onPress+=OnBtnPress;
		
		// Any other name leaves key at its default value of 0.
		if(name == "save0"){
			key = 0;
		}
		else if(name == "save1"){
			key = 1;
		}
		else if(name == "save2"){
			key = 2;
		}
		
		uiTexture = (UITexture)GetComponent("UITexture");
		
	}
	
	
	// Use this for initialization
	void  Start () {
		
	}
	
	// Update is called once per frame
	void  Update () {
		
	}
	
	public void OnBtnPress(GameObject obj,bool isPress){
		if(isPress){ 
			// Pressing the slot that is already current does nothing.
			if(AssembleCenter.currentBluePrintNum != key){
				AssembleCenter.currentBluePrintNum = key;
				AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[key];
				AssembleCenter.destoryCurrentCar();
				AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[key]);
			}
		}
	}
}
