/*
 * Turns car-part models into working parts and describes car bodies. WeaponFactory picks a
 * CarComponent subclass by the part's model name. The constructor finds named children and
 * attaches weaponControl or bulletControl with the attack and weapon layer. The factory then adds
 * mesh colliders, tags and layers over the part's hierarchy and stamps the car, type and item ids
 * on the result. After that, each call to a part's control() advances it one step: melee parts
 * spin, swing or replay an animation with damage on a moving child, while shooters count fireTime
 * up to fireCDTime and clone a child template into a free Rigidbody projectile. CarBodyInfo parses
 * a body's hole layout from four comma-separated strings and rebuilds the same strings.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Long saw: damage sits on the child "wuQi_changJu_2", and control() keeps the air sound and the
/// "Take 001" animation looping.
/// </summary>
public class ChangJu : CarComponent
{
	/// <summary>
	/// The part's own name is saved in name before setCompName replaces gob.name; the factory's
	/// switch has already used the name it was given, so the rename does not affect which class was
	/// chosen.
	/// </summary>
	public ChangJu (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{	
		Debug.Log("ChangJu ------------------");
		this.gameObject = gob;
		this.name = gob.name;
		gob.name = setCompName ();
		juTiao = gob.transform.Find("wuQi_changJu_2").gameObject;
		MeshCollider collider = juTiao.GetComponent<MeshCollider>();
		weaponControl myWeaponController=(weaponControl)(juTiao.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
	}
	
	private GameObject juTiao=null;
	private bool startWork=false;
	/// <summary>
	/// The first call starts the air sound. Later calls restart it whenever it has stopped and
	/// replay the animation whenever it ends, so both loop for as long as control() keeps being
	/// called.
	/// </summary>
	public override void control(){
		if (startWork == false) {
			startWork=true;
			carAudioController.play(AudioType.s_air);
		}
		if(startWork==true&&carAudioController.IsAudioPlaying(AudioType.s_air)==false){
			carAudioController.play(AudioType.s_air);
		}
		if (gameObject.animation.isPlaying == false) {
			gameObject.animation.Play("Take 001");
		}
	}
	
}
/// <summary>
/// Hammer: the head child swings between two angles, turning slowly one way and fast the other, and
/// switches direction on the angle it reaches.
/// </summary>
public class ZaChui : CarComponent
{
	public ZaChui (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{	
		this.gameObject = gob;
		name=gob.name;
		gob.name=setCompName();
		chuitou = gameObject.transform.FindChild("wuQi_zaChui_1_a").gameObject;
		weaponControl myWeaponController=(weaponControl)(chuitou.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();

	}
	private GameObject chuitou = null;
	private float time = 0;
	private const float chuitouAttackTime = 3;
	private chuiziState state =chuiziState.attack;
	private float euler=0;
	private float perAttackTime=chuitouAttackTime;
	/// <summary>
	/// back turns the head slowly, attack turns it the other way twelve times as fast; the hammer
	/// starts in attack.
	/// </summary>
	private enum chuiziState {back,attack,}
	public override void control(){
		time += Time.fixedDeltaTime;
		// The raw x angle runs from 0 to 360. Folding values above 180 gives a signed angle, e.g.
		// 300 becomes -60, so the thresholds -50 and 75 below can be compared directly. When the y
		// angle reads exactly 180, 90 is added to the folded value.
		euler = chuitou.transform.localEulerAngles.x;
		if (euler > 180)
			euler -= 360;
		euler = euler + 90 * (chuitou.transform.localEulerAngles.y == 180f ? 1 : 0);
		// Both state checks run in the same call, so the call that switches back to attack also
		// makes the first attack turn.
		if (state == chuiziState.back) {
			// Each step turns by fixedDeltaTime times 1.8 (180*0.02*0.5); with a 0.02 s step that
			// is 0.036 per call. back ends once the signed angle is -50 or lower.
			chuitou.transform.RotateAroundLocal(Vector3.right,-Time.fixedDeltaTime*(180*0.02f*0.5f));
			if(time>0&&euler<=-50)	{
				state = chuiziState.attack;
				time = 0;
			}
		} 
		if (state == chuiziState.attack) {		
			// Same factor times 12, so a 0.02 s step turns 0.432 per call. The swing ends at 75 or
			// above and back begins; time is reset on each switch.
			chuitou.transform.RotateAroundLocal(Vector3.right,Time.fixedDeltaTime*(180*0.02f*0.5f*6*2));
			if(time>0&&euler>=75)	{
				state = chuiziState.back;
				time = 0;
			}
		}
		
	}

}
/// <summary>
/// Flail: the whole part spins about its shaft while, over the first 3 seconds, the chain stretches
/// and the ball drops out, then both hold their end values.
/// </summary>
public class Lunchui : CarComponent
{
	public Lunchui (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{	
		this.gameObject = gob;
		gob.name=setCompName();
		lunchuiGan = gameObject.transform.Find("wuQi_lunChui_1_part1").gameObject;
		lunchuiCui = gameObject.transform.Find("wuQi_lunChui_1_part2").gameObject;
		lunChuiShengzi = lunchuiCui.transform.Find("wuQi_lunChui_1_part2_a").gameObject;
		lunChuiQiu = lunchuiCui.transform.Find("wuQi_lunChui_1_part2_b").gameObject;
		// Starting local positions are saved so the 3-second stretch can interpolate from them to
		// fixed end values.
		qiuOriginPos = lunChuiQiu.transform.localPosition;
		shengziOriginPos = lunChuiShengzi.transform.localPosition;

		weaponControl myWeaponController=(weaponControl)(lunChuiQiu.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
		
	}
	private float time = 0;
	public override void control(){
		time += Time.fixedDeltaTime;
		// Spin speed ramps linearly at 800 * time / 3 per second, e.g. 400 per second at 1.5 s,
		// and holds the full 800 from 3 s on. The pivot is the shaft's world position and the axis
		// is the part's up.
		if (time < 3) {
				gameObject.transform.RotateAround(lunchuiGan.transform.position,gameObject.transform.up,Time.fixedDeltaTime*(800)*time/3);
		}
		else{
			gameObject.transform.RotateAround(lunchuiGan.transform.position,gameObject.transform.up,Time.fixedDeltaTime*(800));
		}
		// Euler x above 180 is read as its distance from 360, e.g. 300 becomes 60. While that
		// value is under 90, the chain part is turned by fixedDeltaTime each call about the part's
		// right axis.
		float euler= lunchuiCui.transform.localRotation.eulerAngles.x;
		if (euler > 180)
			euler = 360 -euler ;
		if(euler<90)		//朝天
		{
			lunchuiCui.transform.RotateAround(gameObject.transform.right,-Time.fixedDeltaTime*(1));
		}
		if(time<3){
			// The stretch is linear in time/3. At 1.5 s the ball is halfway from its start to y =
			// -7, the chain's y scale is 3 (1 + 4*0.5), and the chain is halfway to y = -16.33. At
			// 3 s these equal the values held in the else branch, so there is no jump.
			lunChuiQiu.transform.localPosition = new Vector3(qiuOriginPos.x,
			                                                 qiuOriginPos.y + (-7 - qiuOriginPos.y) * (time/3),
			                                                 qiuOriginPos.z);
			lunChuiShengzi.transform.localScale = new Vector3(1, 1+4*(time/3), 1);
			lunChuiShengzi.transform.localPosition = new Vector3(shengziOriginPos.x,
			                                                     shengziOriginPos.y + (-16.330f - shengziOriginPos.y) * (time/3),
			                                                     shengziOriginPos.z);
		}
		else{
			lunChuiQiu.transform.localPosition= new Vector3(qiuOriginPos.x, - 7 , qiuOriginPos.z);
			lunChuiShengzi.transform.localScale = new Vector3(1, 5, 1);
			lunChuiShengzi.transform.localPosition = new Vector3(shengziOriginPos.x, - 16.330f , shengziOriginPos.z);
		}
	}
	private GameObject lunchuiGan = null;
	private GameObject lunchuiCui = null;
	private GameObject lunChuiShengzi = null;
	private GameObject lunChuiQiu = null;
	
	private Vector3 qiuOriginPos;
	private Vector3 shengziOriginPos;
}

/// <summary>
/// Armored cannon: fires a shell every 10/7 s, about 1.43 s, with a muzzle flash on larger phones.
/// </summary>
public class Cannon : CarComponent
{
	int bulletFramNum;  
	bool isOnFire = false; //是否开火
	GameObject fireEffect = null;
	ParticleSystem particle = null;

	GameObject bullet_instance;
	
	public Cannon (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{	
		Debug.Log ("name ------------------"+gob.name);
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		// On small phones no flash is made and particle stays null, which fire() checks before
		// playing it.
		if (MyGameData.isSmallPhone == false) {
			fireEffect = (GameObject)(GameObject.Instantiate (Resources.Load ("effect/teXiao_jiaNongPao_kaiHuo")));
			fireEffect.transform.parent = this.gameObject.transform;
			fireEffect.transform.localPosition = new Vector3 (0, 0.6f, 2.5f);
			fireEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
			particle = fireEffect.GetComponent<ParticleSystem> ();
		}
		// This child is the template each shot clones. fire() expects the copy to carry a
		// MeshCollider, which the factory's addMeshCollider adds to leaf objects after this
		// constructor runs.
		bullet_instance = gob.transform.Find ("wuQi_jiaNongPao_1_paoDan").gameObject;
		fireCDTime = 10.0f / 7.0f;
	}

	public override void control(){
		// A destroyed Unity object compares equal to null, so control() stops working once the
		// part is gone.
		if (this.gameObject == null) {
			Debug.Log("gameObject == null");
			return;
		}
		fireTime += Time.fixedDeltaTime;
		// fireTime is reset to 0 rather than reduced by fireCDTime, so any overshoot past the
		// cooldown is dropped and the real interval rounds up to whole increments of
		// fixedDeltaTime.
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			fire ();
		}
	}

	public void fire()
	{
		// The shot sound plays on every cooldown, but a shell only leaves when the recoil
		// animation is not already playing; otherwise that cooldown fires nothing.
		carAudioController.play (AudioType.s_cannon);
		if (this.gameObject.transform.animation.isPlaying == false) {
			this.gameObject.transform.animation.Play ("Take 001");
			if (particle != null) {
				particle.Play ();
			}
			
			//生成一个新的炮弹实例
			GameObject new_bullet = (GameObject)GameObject.Instantiate (bullet_instance);
			//设置炮弹初始位置
			new_bullet.transform.parent = this.gameObject.transform;
			new_bullet.name = "cannon_bullet";
			// Random.Range with int arguments returns -100 to 99, so after scaling each spread
			// angle lies between -0.01 and 0.0099 degrees.
			float randomX = Random.Range (-100, 100);
			float randomY = Random.Range (-100, 100);
			randomX *= 0.0001f;
			randomY *= 0.0001f;
			// The shell is placed in the cannon's local frame, then unparented so it keeps that
			// world pose but no longer follows the car.
			new_bullet.transform.localPosition = new Vector3 (0f, 0.53f, 0f);
			new_bullet.transform.localEulerAngles = new Vector3 (randomX, randomY, 0);
			new_bullet.transform.parent = null;
			
			if (MyGameData.isSmallPhone == false) {
				//加载炮弹子效果
				GameObject bulletEffect = (GameObject)GameObject.Instantiate (Resources.Load ("effect/teXiao_jiaNongPao_paoDan_weiJi"));
				//粒子系统父对象
				bulletEffect.transform.parent = new_bullet.transform;
				//粒子系统位置
				bulletEffect.transform.localPosition = new Vector3 (0f, 0f, 0f);
				//粒子系统旋转
				bulletEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
				//粒子系统图层
				bulletEffect.layer = 0;
			} 
			bulletControl myWeaponController = (bulletControl)(new_bullet.AddComponent ("bulletControl"));
			myWeaponController.setDamage(attack);
			myWeaponController.setLayer(weaponlayer);

			new_bullet.AddComponent<Rigidbody>();
			// 3000 units of force along the shell's forward, applied once with gravity off, sends
			// it in a straight line.
			new_bullet.rigidbody.AddForce(new_bullet.transform.forward*3000);
			new_bullet.transform.rigidbody.useGravity=false;
			new_bullet.GetComponent<MeshCollider>().isTrigger=false;
		}
	}
}

/// <summary>
/// Mine layer: every 2 seconds it lobs a mine forward in an arc.
/// </summary>
public class BuLeiQi : CarComponent
{
	int bulletFramNum;  
	bool isOnFire = false; //是否开火
	GameObject fireEffect = null;
	ParticleSystem particle = null;
	GameObject bullet_instance;
	
	public BuLeiQi (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{	
		Debug.Log ("name ------------------"+gob.name);
		this.gameObject = gob;
		name=gob.name;

		bullet_instance = gob.transform.Find ("wuQi_buLeiQi_1_b").gameObject;
		fireCDTime=2f;
	}
	
	public override void control(){
		if (this.gameObject == null) {
			Debug.Log("gameObject == null");
			return;
		}
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			fire ();
		}
	}
	
	public void fire()
	{
			
			//生成一个新的炮弹实例
			GameObject new_bullet = (GameObject)GameObject.Instantiate (bullet_instance);
			//设置炮弹初始位置
			new_bullet.transform.parent = this.gameObject.transform;
			new_bullet.name = "buleiqi_bullet";
			float randomX = Random.Range (-100, 100);
			float randomY = Random.Range (-100, 100);
			// This spread is ten times smaller than the cannon's, -0.001 to 0.00099, before it is
			// used as the quaternion's x and y.
			randomX *= 0.00001f;
			randomY *= 0.00001f;
			new_bullet.transform.localPosition = new Vector3 (0f, 0.6f, 2.5f);
			// The position (0, 0.6, 2.5) is local to the launcher; the -30 degree x tilt is set
			// before the spread is multiplied in.
			new_bullet.transform.localEulerAngles = new Vector3 (-30f, 0, 0);
			// A quaternion with w = 1 and tiny x and y stays close to no rotation, so the spread
			// keeps the upward tilt.
			new_bullet.transform.localRotation *=new Quaternion(randomX,randomY,0,1f);
			new_bullet.transform.parent = null;

			bulletControl myWeaponController = (bulletControl)(new_bullet.AddComponent ("bulletControl"));
			myWeaponController.setDamage(attack);
			myWeaponController.setLayer(weaponlayer);
			new_bullet.AddComponent<Rigidbody>();

			// The int overload gives a force of 1000 to 2999, and with gravity on, the mine's
			// range varies from throw to throw.
			float mass = Random.Range(1000, 3000);
			new_bullet.rigidbody.AddForce(new_bullet.transform.forward * mass);
			new_bullet.transform.rigidbody.useGravity=true;
			new_bullet.GetComponent<MeshCollider>().isTrigger=false;
	}
}

/// <summary>
/// Builds parts by model name and prepares their colliders, tags and layers.
/// </summary>
public class WeaponFactory 
{
	private static Dictionary<string,int> produceWeaponKeyDictionary = null;
	private static Dictionary<string,int> produceWeaponIndexDictionary = null;

	public WeaponFactory()
	{

	}
	/// <summary>
	/// gob is the part's root object. The constructor runs first because it renames gob, finds
	/// children and may add its own colliders. addMeshCollider then skips leaves that already have
	/// one, and addTag retags and relayers the whole tree. An unknown name gives a plain
	/// CarComponent with no colliders. The shared setters at the end run in every case.
	/// </summary>
	public static CarComponent produceWeaponKind (GameObject car, int itemID,int TypeId, int type,string name,ref GameObject gob,float atk, int layer0 ) {
		CarComponent weapon=null;
		switch(name) {
		case "cheShen_tanKe_1":
			weapon=new CarComponent();
			break;
		case "lunTai_xiaoLunTai_1":
			weapon =	new XiaoLunTai(ref gob);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "lunTai_lvDai_1":
			weapon =	new LvDai(ref gob);
			// The two lines after this call depend on it: only once addMeshCollider has run do the
			// two track children have MeshColliders that can be made triggers.
			addMeshCollider(ref gob,false, layer0);
			(weapon.getGameObject().gameObject.transform.Find("1/lunTai_lvDai_1_b").gameObject.GetComponent<MeshCollider>()).isTrigger = true;
			(weapon.getGameObject().gameObject.transform.Find("2/lunTai_lvDai_1_b").gameObject.GetComponent<MeshCollider>()).isTrigger = true;
			break;
		case "lunTai_daLunTai_1":
			weapon =	new DaLunTai(ref gob);
			addMeshCollider(ref gob,true, layer0);
			break;
		case "peiJian_chanZi_1":
			weapon =new ChanZi(ref gob);
			addMeshCollider(ref gob,false, layer0);
			break;
		// The claw gets tags and layers only; the factory adds no colliders to it.
		case "peiJian_jiXieZhua_1":
			weapon=new JiXieZhua(ref gob);
			addTag (ref gob, name,  layer0);
			break;
		case "peiJian_qiZhongQi_1":
			weapon=new QiZhongQi(ref gob);
			break;
		case "peiJian_tanSheQi_1":
			weapon=new TanSheQi(ref gob);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "peiJian_tuiJinQi_1":
			weapon=new TuiJinQi(ref gob);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_changMao_1":
			weapon=new ChangMao(ref gob,atk);
			addTag (ref gob, name,  layer0);
			break;
		case "wuQi_daFeiBiao_1":
			weapon=new DaFeiBiao(ref gob,atk);
			addMeshCollider(ref gob,true, layer0);
			break;
		case "wuQi_dianCiPao_1":
			weapon=new DianciPao(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_dianZhuan_1":
			weapon=new DianZuan(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			addTag (ref gob, name,  layer0);
			break;
		case "wuQi_genZhongDaoDan_1":
			weapon=new DaoDan(ref gob,atk);
			addMeshCollider(ref gob,true, layer0);
			break;
		case "wuQi_huoYanQiang_1":
			Debug.Log ("火焰枪");
			weapon = new FireGun(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_jiaTeLin_1":
			weapon=new Gatling(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_jiXieQuan_1":
			weapon=new JiXieQuan(ref gob,atk);
			addTag (ref gob, name,  layer0);
			break;
		case "wuQi_xiaoFeiBiao_1":
			weapon=new XiaoFeiBiao(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_yuanJu_1":
			weapon=new YuanJu(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			addTag (ref gob, "wuQI_yuanJu_1",  layer0);
			break;
		case "wuQi_duanJu_1":
			weapon=new DuanJu(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			addTag (ref gob, name,  layer0);
			break;
		case "wuQi_changJu_1":
			weapon=new ChangJu(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			addTag (ref gob, name,  layer0);
			break;
		// Hammer and flail likewise get tags and layers but no factory colliders.
		case "wuQi_zaChui_1":
			weapon=new ZaChui(ref gob,atk);
			addTag(ref gob,name,  layer0);
			break;
		case "wuQi_lunChui_1":
			weapon=new Lunchui(ref gob,atk);
			addTag(ref gob,name,  layer0);
			break;
		case "wuQi_jiaNongPao_1":
			weapon=new Cannon(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		case "wuQi_buLeiQi_1":
			weapon=new BuLeiQi(ref gob,atk);
			addMeshCollider(ref gob,false, layer0);
			break;
		default:
			weapon=new CarComponent();
			break;
		}
		weapon.setCarGameObject (car);
		weapon.setTypeID (TypeId);
		weapon.setItemID (itemID);
		weapon.setType (type);
		weapon.setMotherCar (gob);
		return weapon;
	}
	/// <summary>
	/// Player parts use layer 10. Only type 3 reads an attack, taken from playerWeaponInfoList at
	/// itemID; every other type gets 0.
	/// </summary>
	public static CarComponent producePlayerWeapon (GameObject car,int itemID, int TypeId, int type, string name,ref GameObject gob) {
		float atk = 0;
		if (type == 3) {
			atk=MyGameData.playerItemManager.playerWeaponInfoList[itemID].attack;
		}
		CarComponent cc = produceWeaponKind (car, itemID, TypeId, type, name, ref gob, atk, 10);
		cc.setWeaponLayer (10);
		return cc;
	}
	public static CarComponent produceAIWeapon (GameObject car, int stage, int typeId, int type, string name, ref GameObject gob) {
		float atk = 0;
		if (type == 3) {
			// The index treats the table as blocks of 15 rows per type id, counted from 12, with
			// stage choosing the row inside the block: typeId 13 at stage 4 gives row 15 + 4 = 19.
			// Column 5 of that row is parsed as the attack, and a non-numeric cell throws
			// FormatException.
			int formerWeaponTotalNum=(typeId-12)*15;
			int k = formerWeaponTotalNum + stage;
			atk=float.Parse(MyGameData.totalWeaponItemData[k][5]);
		}
		// AI parts pass itemID -1 and use layer 9, against the player's 10.
		CarComponent cc = produceWeaponKind (car, -1, typeId, type, name, ref gob, atk, 9);
		cc.setWeaponLayer (9);
		return cc;
	}
	public static CarComponent produceAIWeaponFroChallenge(GameObject car, float atk,int typeId, int type, string name, ref GameObject gob) {
		// Each shooter's atk is divided by its factor before it becomes the per-hit damage:
		// dianCiPao at atk 20 gets 80 per shot, fired every 4 s, and jiaTeLin at atk 50 gets 5 per
		// bullet. Names not listed get 0.
		float attackXiShu = 0;
		switch(name) {
		case "wuQi_changMao_1":
			attackXiShu=atk;
			break;
		case "wuQi_dianZhuan_1":
			attackXiShu=atk;
			break;
		case "wuQi_yuanJu_1":
			attackXiShu=atk;
			break;
		case "wuQi_duanJu_1":
			attackXiShu=atk;
			break;
		case "wuQi_changJu_1":
			attackXiShu=atk;
			break;
		case "wuQi_huoYanQiang_1":
			attackXiShu=atk;
			break;
		case "wuQi_daFeiBiao_1":
			attackXiShu=atk/1.0f;
			break;
		case "wuQi_dianCiPao_1":
			attackXiShu=atk/0.25f;
			break;
		case "wuQi_genZhongDaoDan_1":
			attackXiShu=atk/0.8f;
			break;
		case "wuQi_jiaTeLin_1":
			attackXiShu=atk/10f;
			break;
		case "wuQi_jiXieQuan_1":
			attackXiShu=atk/1f;
			break;
		case "wuQi_xiaoFeiBiao_1":
			attackXiShu=atk/2f;
			break;
		case "wuQi_zaChui_1":
			attackXiShu=atk/1f;
			break;
		case "wuQi_lunChui_1":
			attackXiShu=atk/1.5f;
			break;
		case "wuQi_jiaNongPao_1":
			attackXiShu=atk/0.7f;
			break;
		case "wuQi_buLeiQi_1":
			attackXiShu=atk/0.5f;
			break;
		default:
			break;
		}
		CarComponent cc = produceWeaponKind (car, -1, typeId, type, name, ref gob, attackXiShu, 9);
		cc.setWeaponLayer (9);
		return cc;
	}
	/// <summary>
	/// Every Transform under gob, gob included, gets the tag and the layer. Unity throws if the tag
	/// is not defined in the project's tag list.
	/// </summary>
	public static  void addTag (ref GameObject gob, string name, int layer0) {
		Transform[] ts = gob.GetComponentsInChildren<Transform>();
		foreach (Transform t in ts) {
			t.tag = name;
			t.gameObject.layer=layer0;
		}
	}
	/// <summary>
	/// Recursive. Every object visited gets layer0, and only leaves get a collider, convex and
	/// using the shared material. A leaf that already has a MeshCollider is left as it is apart
	/// from its layer. Convex matters because Unity only lets convex mesh colliders be triggers or
	/// move under a non-kinematic Rigidbody, as the projectiles do.
	/// </summary>
	public static  void addMeshCollider (ref GameObject gob, bool isTrigger, int layer0) {
		gob.layer = layer0;
		if (gob.transform.childCount == 0) {
			if (gob.GetComponent<MeshCollider>() != null) {
				return;
			}
			gob.layer = layer0;
			MeshCollider MC = gob.AddComponent<MeshCollider>();
			gob.SetActive(true);
			MC.enabled = true;
			MC.convex=true;
			MC.material = MyPyhsicMaterial.getInstance().physicMaterial;
			MC.isTrigger=isTrigger;
			return ;
		} else {
			for (int i=0; i<gob.transform.childCount; i++) {
				GameObject temp=gob.transform.GetChild(i).gameObject;
				addMeshCollider(ref temp,  isTrigger,  layer0);
			}
		}
	}
}
/// <summary>
/// Lazily created single material shared by every collider that addMeshCollider adds.
/// </summary>
public class MyPyhsicMaterial{
	public PhysicMaterial physicMaterial;
	public static MyPyhsicMaterial instance;
	public MyPyhsicMaterial() 
	{
		physicMaterial = new PhysicMaterial();
		// No bounce and friction 1. With Maximum combine, the higher friction of two touching
		// colliders wins. Along the right axis, the second friction pair is 0.8.
		physicMaterial.bounciness = 0;
		physicMaterial.bounceCombine = PhysicMaterialCombine.Average;
		physicMaterial.staticFriction=1;
		physicMaterial.dynamicFriction=1;
		physicMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
		physicMaterial.frictionDirection2 = Vector3.right;
		physicMaterial.staticFriction2 = 0.8f;
		physicMaterial.dynamicFriction2 = 0.8f;
		physicMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
	}
	/// <summary>
	/// Created on the first call and reused after that.
	/// </summary>
	public static MyPyhsicMaterial getInstance(){
		if (instance == null) {
			instance = new MyPyhsicMaterial ();
		}
		return instance;
	}
}
public class CarComponentInfo{
	int holoNum;
	int[] id;
	
	public CarComponentInfo(int holoNum0, int[] id0){
		holoNum = holoNum0;
		id = new int[holoNum];
		for(int i = 0; i < holoNum; i++){
			id[i] = id0[0];
		}
	}
	
}
/// <summary>
/// A car body's layout: ids, name, hole counts by kind, and each hole's position, rotation and key,
/// kept alongside the same data as four strings.
/// </summary>
public class CarBodyInfo
{
	private int holoNum0;
	private int holoNum1;
	private int holoNum2;
	private int holoNum3;
	private string name;
	
	private int   bodyTypeID;
	private int   bodyItemID;
	private int[]        holoType;
	private Vector3[] localPos;
	private Vector3[] localRotation;
	
	
	private int[]       holoKey;
	
	private string[][] holesStringData;
	
	/// <summary>
	/// Index 0 holds the header, 1 the positions, 2 the rotations and 3 the keys, in the format
	/// createCarBodyInfo reads.
	/// </summary>
	public string[] dataInString= new string[4];
	public void makeStrings ()
	{
	}
	/// <summary>
	/// data[0] is "itemID,typeID,name,total,wheel,fitting,weapon". data[1] and data[2] hold three
	/// floats per hole and data[3] one int per hole. With 2 holes, data[1] = "0,1,2,3,4,5" puts
	/// hole 0 at (0,1,2) and hole 1 at (3,4,5). Short arrays throw IndexOutOfRangeException and bad
	/// numbers throw FormatException; a name containing a comma shifts every later field.
	/// </summary>
	public static CarBodyInfo createCarBodyInfo(string[] data)
	{
		string[] dataHoleNum0 = data [0].Split (new char[]{','});
		int _bodyItemID = int.Parse (dataHoleNum0 [0]);//车体物品id（表）
		int _bodyTypeID = int.Parse (dataHoleNum0 [1]);//车体类型（表）
		string _name0 = dataHoleNum0 [2];//车体名字
		int holoNum0_ = int.Parse (dataHoleNum0 [3]);//中间用于装配零件的孔数
		int holoNum1_ = int.Parse (dataHoleNum0 [4]);//中间用于装配车轮的孔数
		int holoNum2_ = int.Parse (dataHoleNum0 [5]);//中间用于装配配件的孔数
		int holoNum3_ = int.Parse (dataHoleNum0 [6]);//中间用于装配武器的孔数
		
		string[] holeLocalPos = data [1].Split (new char[]{','});//车体孔位置
		string[] holeLocalRotation= data [2].Split (new char[]{','});//车体孔旋转
		string[] id = data [3].Split (new char[]{','});//孔类型
		
		
		
		UnityEngine.Vector3[] posVector = new UnityEngine.Vector3[holoNum0_];
		UnityEngine.Vector3[] rotationVector = new UnityEngine.Vector3[holoNum0_];
		int[] tempHoloKey = new int[holoNum0_];
		
		for (int i=0; i<holoNum0_; i++) {
			posVector[i]=new UnityEngine.Vector3(float.Parse(holeLocalPos[3*i]),float.Parse(holeLocalPos[3*i+1]),float.Parse(holeLocalPos[3*i+2]));
			rotationVector[i]=new UnityEngine.Vector3(float.Parse(holeLocalRotation[3*i]),float.Parse(holeLocalRotation[3*i+1]),float.Parse(holeLocalRotation[3*i+2]));	
			tempHoloKey[i]=int.Parse(id[i]);		
		}
		return new CarBodyInfo (_bodyItemID, _bodyTypeID, _name0, holoNum0_, holoNum1_, holoNum2_, holoNum3_, 
		                       posVector, rotationVector, tempHoloKey);
		
	}
	/// <summary>
	/// These per-hole strings are taken from BluePrintControl for this body's type id when the
	/// constructor runs.
	/// </summary>
	public string[][] getHolesStringData ()
	{
		return holesStringData;
	}
	/// <summary>
	/// Writes the first length entries; q must hold at least that many.
	/// </summary>
	public void setAllHoloRotation (UnityEngine.Vector3[] q, int length)
	{
		for (int i = 0; i < length; i++) {
			setLocalRotation (i, q [i]);
		}
	}
	
	public void setAllHolePos (UnityEngine.Vector3[] v, int length)
	{
		for (int i = 0; i < length; i++) {
			setLocalPos (i, v [i]);
		}
	}

	/// <summary>
	/// Holes are typed by order: the first holoNum1 are wheels (1), the next holoNum2 are fittings
	/// (2), and all the rest are weapons (3). For example, 6 holes with 4 wheels and 1 fitting give
	/// 1,1,1,1,2,3. holoNum3 is not read here.
	/// </summary>
	public void setAllHoloType ( int holoNum, int holoNum1, int holoNum2, int holoNum3)
	{
		for (int i = 0; i < holoNum; i++) {
			if (i < holoNum1) {
				setHoloType (i, 1);//洞口类型1：轮胎
			} else if (i < holoNum1 + holoNum2) {
				setHoloType (i, 2);//洞口类型2：配件
			} else {
				setHoloType (i, 3);//洞口类型3：武器
			}
		}
	}

	/// <summary>
	/// Leaves every array null, so the array accessors throw NullReferenceException on a body built
	/// this way.
	/// </summary>
	public CarBodyInfo ()
	{
	}

	/// <summary>
	/// key0 is kept by reference, so later setHoloKey calls also change the caller's array. pos0
	/// and localRotation0 are copied element by element into new arrays.
	/// </summary>
	public CarBodyInfo (int body_item_id, int body_type_id, string name0, int holoNum,  int holoNum1, int holoNum2, int holoNum3,
	                    Vector3[] pos0, Vector3[] localRotation0, int[] key0)
	{
		this.bodyItemID = body_item_id;
		this.bodyTypeID = body_type_id;
		this.name = name0;
		this.holoNum0 = holoNum;
		this.holoNum1 = holoNum1;
		this.holoNum2 = holoNum2;
		this.holoNum3 = holoNum3;
		this.localPos = new Vector3[holoNum];
		this.localRotation = new Vector3[holoNum];
		
		this.holoType = new int[holoNum];
		this.holoKey = new int[holoNum];
		this.holoKey = key0;
		setAllHoloType (holoNum, holoNum1, holoNum2, holoNum3);
		
		setAllHolePos (pos0, holoNum);
		setAllHoloRotation (localRotation0, holoNum);
		
		// bodyTypeID indexes the shared table, so it must be a valid index there.
		this.holesStringData = BluePrintControl.totalHolesStringData [bodyTypeID];

		dataInString = new string[4];
		// Rebuilds the strings createCarBodyInfo parses, so a body can be written out and read
		// back: two holes at (0,1,2) and (3,4,5) give "0,1,2,3,4,5" in index 1. Entries 1 to 3
		// start as null, and += treats null as empty; with zero holes they stay null.
		dataInString [0]=string.Empty+body_item_id+","+body_type_id+","+name0+","+holoNum+","+holoNum1+","+holoNum2+","+holoNum3;
		for (int i = 0; i < holoNum; i++) {	
			dataInString [1] += pos0 [i].x + "," + pos0 [i].y + "," + pos0 [i].z;
			dataInString [2] += localRotation0 [i].x + "," + localRotation0 [i].y + "," + localRotation0 [i].z;
			
			dataInString [3] += key0 [i];
			
			// The comma goes between holes, never after the last one.
			if (i != holoNum - 1) {				
				dataInString [1] += ",";
				dataInString [2] += ",";
				dataInString [3] += ",";		
			}
		}
	}
	public string getName ()
	{
		return name;
	}
	public void setName (string str)
	{
		name = str;
	}
	/// <summary>
	/// Returns the total hole count, covering all kinds.
	/// </summary>
	public int getHoleNum ()
	{
		return holoNum0;
	}
	
	public int getHoleNumOfWheel ()
	{
		return holoNum1;
	}
	
	public int getHoleNumOfFitting ()
	{
		return holoNum2;
	}
	
	public int getHoleNumOfWeapon ()
	{
		return holoNum3;
	}
	
	public int getBodyTtypeID ()
	{
		return bodyTypeID;
	}
	
	public void setBodyItemID (int id)
	{
		this.bodyItemID = id;
	}
	
	public int getBodyItemID ()
	{
		return bodyItemID;
	}
	
	public void setBodyTypeID (int id)
	{
		this.bodyTypeID = id;
	}
	
	/// <summary>
	/// These arrays are returned by reference, so changes made through them change this body.
	/// </summary>
	public int[] getAllholoType ()
	{
		return this.holoType;
	}
	
	public Vector3[] getAllholoPos ()
	{
		return this.localPos;
	}
	
	public Vector3[] getAllholoRotation ()
	{
		return this.localRotation;
	}
	
	/// <summary>
	/// index must be below the hole count, or the array throws.
	/// </summary>
	public int getHoloType (int index)
	{
		return this.holoType [index];
	}
	
	public int getHoloKey (int index)
	{
		return this.holoKey [index];
	}
	
	public void setHoloType (int index, int id)
	{
		this.holoType [index] = id;
	}	
	
	public void setHoloKey (int index, int key)
	{
		this.holoKey [index] = key;
	}

	public Vector3 getLocalPos (int index)
	{
		return this.localPos [index];
	}
	
	public void setLocalPos (int index, Vector3 v)
	{
		this.localPos [index] = v;
	}
	
	public Vector3 getLocalRotation (int index)
	{
		return this.localRotation [index];
	}
	
	public void setLocalRotation (int index, Vector3 q)
	{
		this.localRotation [index] = q;
	}
}

/// <summary>
/// What the shooters below share: a copy of the bullet child, placed where that child is, named
/// as bulletControl expects, and sent forward on its own with gravity off.
/// </summary>
public class WeaponBullet
{
	/// <summary>
	/// Parenting to the template's parent, copying its local pose and then unparenting leaves the
	/// copy at the template's world pose, free of the car. The Rigidbody must exist before
	/// AddForce, and the force acts once along the copy's forward. The template must carry a
	/// MeshCollider, or the last step throws NullReferenceException.
	/// </summary>
	public static GameObject copyBullet (GameObject bullet_instance, string bulletName, float damage, int layer0, float force, bool isTrigger)
	{
		GameObject new_bullet = (GameObject)GameObject.Instantiate (bullet_instance);
		new_bullet.transform.parent = bullet_instance.transform.parent;
		new_bullet.transform.localPosition = bullet_instance.transform.localPosition;
		new_bullet.transform.localRotation = bullet_instance.transform.localRotation;
		new_bullet.transform.parent = null;
		new_bullet.name = bulletName;
		bulletControl myWeaponController = (bulletControl)(new_bullet.AddComponent ("bulletControl"));
		myWeaponController.setDamage(damage);
		myWeaponController.setLayer(layer0);
		// A trigger hit is counted once per battleID, so every copy needs its own.
		myWeaponController.setBattleID();
		new_bullet.AddComponent<Rigidbody>();
		new_bullet.rigidbody.useGravity=false;
		new_bullet.rigidbody.AddForce(new_bullet.transform.forward*force);
		new_bullet.GetComponent<MeshCollider>().isTrigger=isTrigger;
		return new_bullet;
	}
}

/// <summary>
/// Gatling gun: ten rounds a second while control() is called.
/// </summary>
public class Gatling : CarComponent
{
	GameObject bullet_instance;

	public Gatling (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		bullet_instance = gob.transform.Find ("wuQi_jiaTeLin_1_ziDan").gameObject;
		// Each shooter's rate is the factor produceAIWeaponFroChallenge divides the attack by.
		fireCDTime = 0.1f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			// The sound is started only when it is not already playing, so rapid shots do not keep
			// restarting it.
			if (carAudioController.IsAudioPlaying(AudioType.s_gatlin) == false) {
				carAudioController.play(AudioType.s_gatlin);
			}
			WeaponBullet.copyBullet (bullet_instance, "gatling_bullet", attack, weaponlayer, 3000, false);
		}
	}
}

/// <summary>
/// Missile: every 1.25 seconds a missile sets off slowly, and bulletControl speeds it up along its
/// nose.
/// </summary>
public class DaoDan : CarComponent
{
	GameObject bullet_instance;

	public DaoDan (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		bullet_instance = gob.transform.Find ("wuQi_genZhongDaoDan_1_daoDan").gameObject;
		fireCDTime = 1.25f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			carAudioController.play(AudioType.s_missile);
			// The factory made the missile a trigger; it must collide to explode as a shell does.
			WeaponBullet.copyBullet (bullet_instance, "missile", attack, weaponlayer, 500, false);
		}
	}
}

/// <summary>
/// Small darts: two a second while control() is called.
/// </summary>
public class XiaoFeiBiao : CarComponent
{
	GameObject bullet_instance;

	public XiaoFeiBiao (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		bullet_instance = gob.transform.Find ("wuQi_xiaoFeiBiao_1_feiBiao").gameObject;
		fireCDTime = 0.5f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			carAudioController.play(AudioType.s_darts);
			WeaponBullet.copyBullet (bullet_instance, "xiaoFeiBiao", attack, weaponlayer, 2000, false);
		}
	}
}

/// <summary>
/// Rail gun: every 4 seconds a fast trigger shot that passes through what it hits; its effect
/// follows it through DianCiPaoControl.
/// </summary>
public class DianciPao : CarComponent
{
	GameObject bullet_instance;

	public DianciPao (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		bullet_instance = gob.transform.Find ("wuQi_dianCiPao_1_paoDan").gameObject;
		fireCDTime = 4f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			carAudioController.play(AudioType.s_lasergun);
			// CarFightData takes a trigger shot's collider away on the hit, so the shot flies on.
			GameObject new_bullet = WeaponBullet.copyBullet (bullet_instance, "dianCiPaoDan", attack, weaponlayer, 6000, true);
			// The trail effect is made only on larger phones; DianCiPaoControl is handed the
			// shot's transform, and SelfDestory is attached to the effect.
			if (MyGameData.isSmallPhone == false) {
				GameObject bulletEffect = (GameObject)GameObject.Instantiate (Resources.Load ("effect/teXiao_dianCiPao_paoDan"));
				bulletEffect.AddComponent<DianCiPaoControl>().effe = new_bullet.transform;
				bulletEffect.AddComponent ("SelfDestory");
			}
		}
	}
}

/// <summary>
/// Big dart: every second it throws a fork whose halves "left" and "right" weave ahead, driven by
/// daFeiBiaoControl; their grandchildren carry the hit.
/// </summary>
public class DaFeiBiao : CarComponent
{
	GameObject bullet_instance;

	public DaFeiBiao (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		bullet_instance = gob.transform.Find ("wuQi_daFeiBiao_1_feiBiao").gameObject;
		fireCDTime = 1f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			carAudioController.play(AudioType.s_dartb);
			fire ("left");
			fire ("right");
		}
	}

	/// <summary>
	/// Each half is a fresh copy at the template's world position, named "left" or "right". The
	/// template needs a child that has a child of its own, or GetChild throws.
	/// </summary>
	void fire (string side)
	{
		GameObject feiBiao = (GameObject)GameObject.Instantiate (bullet_instance);
		feiBiao.transform.position = bullet_instance.transform.position;
		feiBiao.name = side;
		feiBiao.AddComponent<daFeiBiaoControl>().setFatherCar(car.transform);
		feiBiao.AddComponent ("SelfDestory");
		GameObject grandChild = feiBiao.transform.GetChild (0).GetChild (0).gameObject;
		grandChild.name = side + "_grandChild";
		// The half is moved, not pushed, so it has no Rigidbody: bulletControl then keeps this
		// damage and sets no tag.
		grandChild.tag = "ziDan_daFeiBiao_1";
		bulletControl myWeaponController = (bulletControl)(grandChild.AddComponent ("bulletControl"));
		myWeaponController.setDamage(attack);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
	}
}

/// <summary>
/// Flamethrower: its flame child is a trigger tagged "ziDan_huoYanQiang_1"; CarFightData burns
/// whatever it touches.
/// </summary>
public class FireGun : CarComponent
{
	private ParticleSystem particle = null;

	public FireGun (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		GameObject huoYan = gob.transform.Find ("wuQi_huoYanQiang_1_huoYan").gameObject;
		// The factory's colliders are solid and it passes over a leaf that has one, so the flame
		// gets its trigger here, stretched to its reach ahead of the nozzle.
		huoYan.transform.localPosition = new Vector3 (0, 0, 3);
		huoYan.transform.localScale = new Vector3 (2, 2, 5);
		MeshCollider collider = huoYan.AddComponent<MeshCollider>();
		collider.convex = true;
		collider.isTrigger = true;
		huoYan.tag = "ziDan_huoYanQiang_1";
		weaponControl myWeaponController=(weaponControl)(huoYan.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
		// control() assumes the flame child carries a ParticleSystem; if it does not, particle is
		// null there.
		particle = huoYan.particleSystem;
	}

	public override void control(){
		// loop is set before each restart, so once started the flame keeps playing on its own.
		if (particle.isPlaying == false) {
			particle.loop = true;
			particle.Play ();
		}
		if (carAudioController.IsAudioPlaying(AudioType.s_fire) == false) {
			carAudioController.play(AudioType.s_fire);
		}
	}
}

/// <summary>
/// Mechanical fist: once a second the fist shoots forward and draws back; damage and the push sit
/// on the fist.
/// </summary>
public class JiXieQuan : CarComponent
{
	private GameObject quanTou = null;
	private Vector3 quanTouOriginPos;

	public JiXieQuan (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		quanTou = gob.transform.Find ("wuQi_jiXieQuan_1_quanTou").gameObject;
		quanTouOriginPos = quanTou.transform.localPosition;
		// The factory only tags the fist, so its trigger is made here.
		MeshCollider collider = quanTou.AddComponent<MeshCollider>();
		collider.convex = true;
		collider.isTrigger = true;
		weaponControl myWeaponController=(weaponControl)(quanTou.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
		fireCDTime = 1f;
	}

	public override void control(){
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime) {
			fireTime = 0;
			carAudioController.play(AudioType.s_kada);
		}
		// Out 3 units over the first 0.2 s, back over the next 0.3 s, then at rest; leaving the
		// target between punches lets the next one enter its trigger again.
		float reach = fireTime < 0.2f ? fireTime / 0.2f : Mathf.Max (0, 1 - (fireTime - 0.2f) / 0.3f);
		quanTou.transform.localPosition = quanTouOriginPos + Vector3.forward * 3 * reach;
	}
}

/// <summary>
/// Circular saw: the blade spins while control() is called; damage sits on the blade.
/// </summary>
public class YuanJu : CarComponent
{
	private GameObject juPian = null;

	public YuanJu (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		juPian = gob.transform.Find ("wuQi_yuanJu_1_juPian").gameObject;
		weaponControl myWeaponController=(weaponControl)(juPian.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
	}

	public override void control(){
		if (carAudioController.IsAudioPlaying(AudioType.s_saw) == false) {
			carAudioController.play(AudioType.s_saw);
		}
		// Turns a fixed 0.5 per call, not scaled by time, so spin speed follows how often
		// control() is called.
		juPian.transform.RotateAroundLocal(Vector3.right, 0.5f);
	}
}

/// <summary>
/// Short saw, worked as ChangJu: damage on the child "wuQi_duanJu_2", the "Take 001" animation
/// and the air sound kept looping.
/// </summary>
public class DuanJu : CarComponent
{
	public DuanJu (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		GameObject juTiao = gob.transform.Find ("wuQi_duanJu_2").gameObject;
		weaponControl myWeaponController=(weaponControl)(juTiao.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
	}

	/// <summary>
	/// Unlike ChangJu there is no first-call flag; the sound is simply restarted whenever it has
	/// stopped.
	/// </summary>
	public override void control(){
		if (carAudioController.IsAudioPlaying(AudioType.s_air) == false) {
			carAudioController.play(AudioType.s_air);
		}
		if (gameObject.animation.isPlaying == false) {
			gameObject.animation.Play("Take 001");
		}
	}
}

/// <summary>
/// Drill: the bit turns while control() is called; damage sits on the bit.
/// </summary>
public class DianZuan : CarComponent
{
	private GameObject zuanTou = null;

	public DianZuan (ref GameObject gob, float atk0) : base(ref gob, atk0)   //父类构造函数
	{
		this.gameObject = gob;
		name=gob.name;
		gob.name = setCompName ();
		zuanTou = gob.transform.Find ("wuQi_dianZhuan_1_zuanTou").gameObject;
		weaponControl myWeaponController=(weaponControl)(zuanTou.AddComponent("weaponControl"));
		myWeaponController.setDamage(atk0);
		myWeaponController.setLayer(weaponlayer);
		myWeaponController.setBattleID();
	}

	public override void control(){
		if (carAudioController.IsAudioPlaying(AudioType.s_drill) == false) {
			carAudioController.play(AudioType.s_drill);
		}
		// Like the saw blade, a fixed 0.5 per call, here about the bit's forward axis.
		zuanTou.transform.RotateAroundLocal(Vector3.forward, 0.5f);
	}
}
