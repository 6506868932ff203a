/*
 * Spear part whose hits are handled by an added weaponControl component, so control has no work to
 * do.
 */
using UnityEngine;

public class ChangMao : CarComponent {
	public ChangMao(ref GameObject gob,float atk0) :base(ref gob,atk0){
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		weaponControl wap = (weaponControl)gameObject.AddComponent("weaponControl");
		wap.setDamage(atk0);
		wap.setLayer (weaponlayer);
		wap.setBattleID ();
		
	}

	public override void control () {
		//do nothing
	}
}
