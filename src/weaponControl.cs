using UnityEngine;

/// <summary>
/// Damage holder on the part of a melee weapon that hits; CarFightData reads it on contact.
/// </summary>
public class weaponControl : MonoBehaviour
{
	public int battleID;

	public float damage;

	public void setBattleID ()
	{
		// The same shared counter as bulletControl, so weapons and bullets never share an id.
		battleID = BattleControlCenter.nameCount++;
	}

	public void setDamage (float damage0)
	{
		damage = damage0;
	}

	public void setLayer (int layer0)
	{
		gameObject.layer = layer0;
	}
}
