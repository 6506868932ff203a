/*
 * Animates four label transforms and four triangle transforms until the battle starts. Start
 * caches their local positions; each Update before isGameStarted sways every label along local x
 * by ±10·sin(3·totalTime), even indexes opposite to odd ones, keeping its cached y and z. Each
 * triangle turns 2 degrees per frame around the world origin's up axis.
 */
using UnityEngine;

public class GroundEffect : MonoBehaviour {
	
	public Transform[] battleCarWord = new Transform[4];
	public Transform[] sanjiao = new Transform[4];
	public Vector3[] word_pos = new Vector3[4];
	public Vector3[] sanjiao_pos = new Vector3[4];
	
	void Start(){
		// All four slots of both arrays must be assigned, or this loop throws.
		for(int i = 0;i< 4;i++){
			word_pos[i] = battleCarWord[i].localPosition;
			
			sanjiao_pos[i] = sanjiao[i].localPosition;
		}
	}
	
	
	void Update(){
		if(!BattleControlCenter.isGameStarted){
			moveWordByTime();
		}
	}
	
	void moveWordByTime(){   
		for(int i = 0;i< 4;i ++){
			int mm = 1;
			if(i %2 == 0){
				mm = -1;
			}else{
				mm = 1;
			}
			Vector3 temp = new Vector3(mm*10*Mathf.Sin(3 * BattleControlCenter.totalTime),word_pos[i].y,word_pos[i].z);
			battleCarWord[i].localPosition = temp;
			
			sanjiao[i].RotateAround( Vector3.zero ,Vector3.up, 2f);
		}
	
	}
				
	
	
	
	
}
