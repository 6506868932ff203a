/*
 * Circles the main camera around the player at 20 degrees per second while keeping it aimed at the
 * player, starting 30 units ahead of the player's facing and 20 above. While
 * NewPlayerGuide.isOnGuide is set, Update instead disables this component and adds
 * BattleCameraControlByFinger to the main camera if it has none.
 */
using UnityEngine;

public class PreBattleCamera : MonoBehaviour {
	
	private GameObject player;
	private float len = 30 ;
	private float rotationVel = 20;
	
	
	private Vector3 shouldBePos;
	// Use this for initialization
	void Start () {
		
		// Returning here leaves player unset, but Update's guide branch returns before player is
		// ever read.
		if(NewPlayerGuide.isOnGuide){
			return ;
		}
		player = AssembleCenter.player;
		Vector3 relativePos = player.transform.forward * len;
		relativePos.y = 20;
		shouldBePos = player.transform.position + relativePos;
		transform.position = shouldBePos;
	}
	
	private float nearVel = 0.3f;
	// Update is called once per frame
	void Update () {
		
		if(NewPlayerGuide.isOnGuide){
			Camera.main.gameObject.GetComponent<PreBattleCamera>().enabled = false;
			if(Camera.main.gameObject.GetComponent<BattleCameraControlByFinger>() == null){
				Camera.main.gameObject.AddComponent<BattleCameraControlByFinger>();
			}
			return ;
		}
		
		// Time.deltaTime makes the orbit speed frame-rate independent: one full turn takes 18
		// seconds.
		Camera.main.transform.RotateAround(player.transform.position , Vector3.up, rotationVel * Time.deltaTime);
		
		Vector3 dir = transform.position - player.transform.position;
		Camera.main.transform.LookAt(player.transform);
	}
}
