/*
 * Gives a button press feedback. Start records the starting scale and hooks onPress; a press
 * tweens to 90% of that scale, and a release plays the button sound and tweens back, each over 0.3
 * s.
 */
using UnityEngine;

public class UI_ButtonPress : MonoBehaviour {

	private Vector3 originScale;
	public UI_ButtonPress(){
	}

	void Start () {
		originScale = transform.localScale;
		UIEventListener.Get(gameObject).onPress = ButtonPress;
	}
	
	void Update () {
		
	}
	
	public void ButtonPress(GameObject button, bool isPressed){
		if (isPressed){
			TypeChooseIconScale(button.transform, 0.3f, originScale*0.9f);
			}
		else{ 
				AudioController.instance.play(AudioType.s_button);
				TypeChooseIconScale(button.transform, 0.3f, originScale );
			}
	}
	
	public void TypeChooseIconScale(Transform trMove, float duration,  Vector3 scale){
		TweenScale.Begin(trMove.gameObject, 0.3f, scale);
	}
}
