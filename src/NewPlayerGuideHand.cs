/*
 * Drives a tutorial pointer hand with looping DOTween moves from its starting local position to a
 * target, and with a scripted drag of an inventory item that follows the hand. moveFakeItem1 or
 * moveFakeItem2 starts a drag through UI_main and sets one of two static flags. While a flag is
 * set, Update feeds the hand's position to UI_draggingItem every frame. stopFakeItem1 clears both
 * flags and releases the drag far off screen.
 */
using UnityEngine;
using DG.Tweening; 

public class NewPlayerGuideHand : MonoBehaviour
{

	private UISprite uiSprite;
	
	private Vector3 originPos;
	
	private Vector3 targetPos;
	
	private int dir;
	
	private float len = 100;
	
	/// <summary>
	/// Static, so these flags are shared by every hand instance.
	/// </summary>
	public static bool fakeItem1 = false;

	public static bool fakeItem2 = false;

	void Awake ()
	{	
		uiSprite = this.GetComponent<UISprite>();
		
		if(uiSprite == null)
		{
			return;
		}
		
		// Recorded once here; every later target is an offset from it. Without a UISprite it stays
		// at zero.
		originPos = transform.localPosition;
	}
	
	public void setDirAndLen(int dir0, float len0)
	{
		dir = dir0;
		len = len0;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}


	//教学1
	public void moveHand1()
	{
		Vector3 dura = new Vector3(-150, 100, 0);
		float t = 1.5f;

		targetPos = originPos + dura;

		// Sequence: return to the start in 0.3 s, travel for 1.5 s, then a 0.3 s tween to the same
		// point that holds the hand still before looping.
		Tweener tween1 = transform.DOLocalMove(originPos, 0.3f);
		Tweener tween2 = transform.DOLocalMove(targetPos, t);
		Tweener tween3 = transform.DOLocalMove(targetPos, 0.3f);

		Sequence move = DOTween.Sequence();

		move.Append(tween1);
		move.Append(tween2);
		move.Append(tween3);

		// Kept alive and repeated forever by the -1 loop count.
		move.SetAutoKill (false);
		move.SetEase(Ease.Linear).SetLoops(-1);

		move.Pause();
		move.Play ();

	}

	//教学2
	public void moveHand2()
	{
		Vector3 dura = new Vector3(250, 150, 0);
		float t = 1.5f;
		
		for(int i = 0; i < AssembleCenter.holo_ui.Length; i++)
		{
			string spriteName = AssembleCenter.holo_ui[i].GetComponent<UISprite>().spriteName;
			Debug.Log("name: " + spriteName);

			if(spriteName == "zhuangChe_kong_lunTai_2")
			{
				// When a slot showing that sprite is found, the offset comes from world positions
				// instead of the default (250, 150).
				dura = AssembleCenter.holo_ui[i].transform.position - this.transform.position;
				dura = dura * 240.00385f;
				dura.y -= 60;
				Debug.Log(dura);
				break;
			}
		}

		// Corrects x for aspect ratio against a 5:3 reference: 800x480 gives a factor of 1, and
		// 1920x1080 gives (5/3)/1.78 ≈ 0.94.
		dura.x = dura.x * (5.0f / 3.0f) / ((float)Screen.width / (float)Screen.height);

		targetPos = originPos + dura;

		Tweener tween1 = transform.DOLocalMove(originPos, 0.3f);
		Tweener tween2 = transform.DOLocalMove(targetPos, t);
		Tweener tween3 = transform.DOLocalMove(targetPos, 0.3f);
		
		Sequence move = DOTween.Sequence();
		
		move.Append(tween1);
		move.Append(tween2);
		move.Append(tween3);
		
		move.SetAutoKill(false);
		move.SetEase(Ease.Linear).SetLoops(-1);
		
		move.Pause();
		move.Play();		
	}

	//教学3
	public void moveFakeItem1(Vector3 dir, float time)
	{
		UI_main.instance.OnItemDrag (UI_main.instance.itemList[3][1].gameObject, new Vector2(1, 1));
		fakeItem1 = true;
		fakeItem2 = false;
	}

	//教学3
	public void moveFakeItem2(Vector3 dir, float time)
	{
		UI_main.instance.OnItemDrag (UI_main.instance.itemList[3][0].gameObject, new Vector2(1, 1));
		fakeItem1 = false;
		fakeItem2 = true;
		Debug.Log("moveFakeItem2");
	}

	public void controlFakeItem1()
	{
		if(fakeItem1)
		{
			Vector3 ori = transform.localPosition;
			Vector3 dura = ori + new Vector3(370, 420, 0);
			adjustScreenVector3(ref dura);
			
			UI_draggingItem.instance.touchDrag(dura);
		}
	}

	public void controlFakeItem2()
	{
		if(fakeItem2)
		{
			Vector3 ori = transform.localPosition;
			Vector3 dura = ori + new Vector3(280, 420, 0);
			adjustScreenVector3(ref dura);
			
			UI_draggingItem.instance.touchDrag(dura);
		}
	}

	private void adjustScreenVector3(ref Vector3 pos)
	{
		// Maps an 800x480 reference layout to screen pixels: at 1600x960, (370, 420) becomes (740,
		// 840).
		pos.x = pos.x * Screen.width / 800;
		pos.y = pos.y * Screen.height / 480;
	}

	public void stopFakeItem1()
	{
		fakeItem1 = false;
		fakeItem2 = false;
		AssembleCenter.isItemRePut = false;
		// Drags and releases at a point far outside the screen to end the scripted drag.
		UI_draggingItem.instance.touchDrag(new Vector3(-10000, -1000));
		UI_draggingItem.instance.touchUp(new Vector3(-10000, -1000));
		AssembleCenter.movingItem = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		controlFakeItem1();

		controlFakeItem2();
	}


	private void updateAnim()
	{
		
	}
	
	public void playMove(Vector3 dura)
	{
		targetPos = originPos + dura;
		
		TweenPosition.Begin(gameObject, 0.3f, targetPos);
	}
}
