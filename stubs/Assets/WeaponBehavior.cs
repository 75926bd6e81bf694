// Replacement of the third-party first-person weapon asset's WeaponBehavior, written from its caller
// (GunDataManager): ownership, the rounds in the clip and in reserve.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
	public int bulletsLeft;
	public int ammo;
	public int maxAmmo;
}
