/*
 * Shield part that, on a button press on the player car, shows a shield effect and marks the car
 * as shielded until its duration runs out.
 */
using UnityEngine;

public class QiZhongQi : CarComponent {
	private bool startWork = false;
	private float cd = 10.0f;
	private float duration = 3.0f; 
	private float time = 0.0f;
	private GameObject teXiao;
	private ParticleSystem texiao_ps;

	private CarFightData carFightData;

	public QiZhongQi(ref GameObject gob){
		Debug.Log("QiZhongQi ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		// Small phones get a lighter effect with no particle handle, so texiao_ps stays null and
		// is only used when not on a small phone. Either effect is hidden until the shield is on.
		if (!MyGameData.isSmallPhone) {
			teXiao = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_huDun"));
			// The effect is first placed under the part's grandparent, and control later moves it
			// under the car root.
			teXiao.transform.parent = gameObject.transform.parent.parent;
			teXiao.transform.localPosition = new Vector3(0,1.5f,0);
			texiao_ps = teXiao.transform.particleSystem;
			
			teXiao.SetActiveRecursively(false);
			texiao_ps.Stop();
		} else {
			teXiao = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_huDun_xiaoY"));
			teXiao.transform.parent = gameObject.transform.parent.parent;
			teXiao.transform.localPosition = new Vector3(0,1.5f,0);
			teXiao.SetActiveRecursively(false);
		}
	}

	
	public override void control(){

		if(car.name!="player"){
			return;
		}
		if(carFightData==null){
			carFightData=car.GetComponent<CarFightData>();
		}
		// The effect is reparented and re-centred 1.5 units up only when it is not already a child
		// of the car.
		if( teXiao.transform.parent!=car.transform){
			teXiao.transform.parent = car.transform;
			teXiao.transform.localPosition = new Vector3(0,1.5f,0);
		}

		// Consumes the shared button flag. The flag and the onHuDun buff are added together, and
		// openHuDun removes them together.
		if (UI_battleButton.buttonIsPressed && startWork == false) {
			UI_battleButton.buttonIsPressed=false;
			startWork = true;
			time = 0;

			teXiao.SetActiveRecursively (true);
			if (!MyGameData.isSmallPhone) {
				// Looping is enabled only where the particle handle exists.
				texiao_ps.loop=true;
				texiao_ps.Play ();
			}
			
			carFightData.isOnHuDun=true;
			carFightData.buffs.Add(CarFightData.buff.onHuDun);
		}

		if (startWork == true) {
			openHuDun ();
		}
	}

	void openHuDun () {
		// time grows by fixedDeltaTime on each call, so the shield ends on the first call after
		// the sum passes 3.0.
		time += Time.fixedDeltaTime;
		
		
		if (time > duration) {
			startWork = false;
			teXiao.SetActiveRecursively (false);
			carFightData.isOnHuDun=false;
			
			// IndexOf finds the first onHuDun entry, which must still be in the list from
			// activation, so only one entry is removed.
			carFightData.buffs.RemoveAt(carFightData.buffs.IndexOf(CarFightData.buff.onHuDun));
		}
	}
}
