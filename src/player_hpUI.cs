using UnityEngine;

public class player_hpUI : MonoBehaviour {
	
	public UISprite blood_red;
	
	public float blood;
	float toTalBloodLen = 346;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		blood = BattleControlCenter.playerHp;
		// Fill is HP over total HP, not clamped. For example, 50/200 gives 0.25.
		float amount = BattleControlCenter.playerHp/BattleControlCenter.playerTotalHp;
		
		float hpLen = toTalBloodLen * amount;
		
		blood_red.fillAmount = amount;
	}
}
