// Replacement of the third-party first-person weapon asset's PlayerWeapons, written from its caller
// (GunDataManager): the weapon slots, the current weapon, the grenade and weapon selection.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public int currentWeapon;
	public GameObject[] weaponOrder;
	public WeaponBehavior GrenadeWeaponBehaviorComponent;

	public WeaponBehavior CurrentWeaponBehaviorComponent
	{
		get { return weaponOrder[currentWeapon].GetComponent<WeaponBehavior>(); }
	}

	/// <summary>
	/// Makes the weapon in slot index current if the player owns it.
	/// </summary>
	public IEnumerator SelectWeapon(int index, bool fromStart, bool silent)
	{
		if (weaponOrder[index].GetComponent<WeaponBehavior>().haveWeapon)
		{
			currentWeapon = index;
		}
		yield break;
	}
}
