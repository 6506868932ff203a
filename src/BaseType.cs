/*
 * Unity base component that forwards Awake, Start, Update and FixedUpdate to overridable hooks and
 * supplies empty JSON hooks; by default readJson reports true and getJson returns null.
 */
using UnityEngine;

// UI基础类
public class BaseType:MonoBehaviour
{
	void Awake()
	{
		myawake();
	}
	
	void Start()
	{
		mystart();
	}
	
	void Update()
	{
		myupdate();
	}
	
	void FixedUpdate()
	{
		myfixedupdate();
	}

	protected virtual void myawake()
	{
		
	}
	
	protected virtual void mystart()
	{
		
	}
	
	protected virtual void myupdate()
	{
		
	}
	
	protected virtual void myfixedupdate()
	{
		
	}
	
	public virtual bool readJson()
	{
		return true;
	}
	
	protected virtual void readJsonData(string strData)
	{
		
	}
	
	protected virtual string getJson()
	{
		return null;
	}
	
	public virtual void WriteJson()
	{
		
	}
}
