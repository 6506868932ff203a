/*
 * Base class for parts mounted on a car, holding the part's GameObject, its ids, attack and the
 * owning car. Subclasses set gameObject themselves and override control for per-call behaviour.
 * car must be set through setCarGameObject or setMotherCar before control runs.
 */
using UnityEngine;




public  class CarComponent {
	public GameObject car;
	public CarAudioController carAudioController;
	protected string name;
	protected Vector3 posVector3;
	protected GameObject gameObject;
	protected int typeID;
	protected int itemID;
	protected int itemType;
	protected float attack;
	protected float fireTime;
	/// <summary>
	/// -1 marks a part not yet assigned to a hole.
	/// </summary>
	protected int holoID=-1;
	protected float fireCDTime=1.0f;
	public int weaponlayer;
	
	public Vector3 PosVector3{
		get{return posVector3;}
		set{posVector3=value;}
	}
	
	public CarComponent(){
		
	}
	
	
	/// <summary>
	/// Does not store gob, so each subclass assigns gameObject itself.
	/// </summary>
	public CarComponent(ref GameObject gob){
		
	}
	
	public CarComponent(ref GameObject gob,float attack0){
		attack=attack0;
	}
	
	
	public GameObject getGameObject(){
		return gameObject;
	}
	
	public void setCarGameObject(GameObject car0){
		car=car0;
	}
	
	public virtual void control(){
		
	}
	
	public virtual void control(int myButtonNum){
		
	}

	
	/// <summary>
	/// Increments the shared AssembleCenter.nameCount counter, so successive calls yield "1", "2"
	/// and so on.
	/// </summary>
	public static string setCompName()
	{
		AssembleCenter.nameCount++;
		return AssembleCenter.nameCount.ToString();
	}
	
	public void setItemID(int ID)
	{
		itemID = ID;
	}
	public void setTypeID(int ID)
	{
		typeID = ID;
	}
	public void setType(int type)
	{
		itemType = type;
	}
	public int getTypeID()
	{
		return typeID;
	}
	public int getItemID()
	{
		return itemID;
	}
	public int getType()
	{
		return itemType;
	}	
	
	public void setHoloID(int ID){
		holoID=ID;
	}
	public int getHoloID(){
		return holoID;
	}
	public void setWeaponLayer(int layer0){
		weaponlayer=layer0;
	}

	/// <summary>
	/// Uses the root of the given object as the car and expects a child named "carAudioController"
	/// on it.
	/// </summary>
	public void setMotherCar(GameObject go){
		car=go.transform.root.gameObject;
		carAudioController=(car.transform.FindChild("carAudioController")).GetComponent<CarAudioController>();
	}
}
