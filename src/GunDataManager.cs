using UnityEngine;
using lansaLor.Ads;
using UnityEngine.UI;
/// <summary>
/// Mirrors the player's current weapon, clip, reserve ammo and grenades onto the HUD, and applies
/// saved weapon unlocks.
/// </summary>
public class GunDataManager : MonoBehaviour {
	private bool bulletfailed;
	public GameObject[] enemies1;
	public GameObject uicanvas;
	/// <summary>
	/// Shows the HUD canvas and turns on every object in enemies1.
	/// </summary>
	public void gui()
	{
		this.uicanvas.SetActive (true);
		for (int i=0; i<enemies1.Length; i++) {
			enemies1 [i].SetActive (true);
		}
		
	}
	public Image GunImage;
	public Text GunBullets,grenadesTxt;
	public GameObject GrenadeBtnObj;
	public int CurrentGunIndex;
	public Sprite[] GunIcons;
	private PlayerWeapons Weapons;
	private int totalBullets,clipBullet,totalGrenades;
	public bool hasEnabled;
	public GameObject VideoBtn;
	void Start () {

     
		LorroFenAdManager.Instance.ShowBanner (LorroFenSdk.TOP, LorroFenSdk.PAGE_MAIN);
	
		Weapons = FindObjectOfType<PlayerWeapons> ();
		if(AdsManager.Instance)
			AdsManager.Instance.setCanvasParent (gameObject);
		
		CounterBullet = 1;
		// Saved unlocks are applied 3 seconds after Start. updateWeaponPurchases looks up
		// PlayerWeapons again if it is still null by then.
		this.Invoke ("updateWeaponPurchases", 3);
	}
	public void getBullets()
	{

	}
	private int CounterBullet=3;
	private int weaponID,bullets;
	void Update () {
		if (Weapons == null)
			return;

			// The label is rebuilt only when the clip count changes, so a change in reserve ammo
			// alone appears on the next clip change.
			if (Weapons.CurrentWeaponBehaviorComponent.bulletsLeft != clipBullet) {
				clipBullet = Weapons.CurrentWeaponBehaviorComponent.bulletsLeft;
				GunBullets.text = clipBullet.ToString () + "/" + totalBullets.ToString ();
			// hasEnabled becomes true on the first clip change that finds the clip empty, and
			// false on any other clip change.
			if(clipBullet <= 0 && !hasEnabled)
			{
				bulletfailed = true;
				hasEnabled = true;
			}
			else
			{
				hasEnabled = false;			
			}
			}
			if (Weapons.CurrentWeaponBehaviorComponent.ammo != totalBullets) {
				totalBullets = Weapons.CurrentWeaponBehaviorComponent.ammo;
			}
			if (CurrentGunIndex != Weapons.currentWeapon) {
				CurrentGunIndex = Weapons.currentWeapon;
				// GunIcons is indexed by PlayerWeapons.currentWeapon, so it needs an entry for
				// every weapon index.
				GunImage.overrideSprite = GunIcons [CurrentGunIndex];
			}
			// The grenade count is refreshed only while the grenade is owned.
			if (Weapons.GrenadeWeaponBehaviorComponent.haveWeapon)
				grenadesTxt.text = Weapons.GrenadeWeaponBehaviorComponent.ammo.ToString ();
	}

	/// <summary>
	/// Stores the weapon index and reserve ammo. They are applied 1 second later in setWeaponObj.
	/// </summary>
	public void setWeapon(int wID, int b)
	{
		weaponID = wID;
		bullets = b;
		print (weaponID + "   " + b);
		if (Weapons == null)
			Weapons = FindObjectOfType<PlayerWeapons>();
		this.Invoke ("setWeaponObj", 1.0f);
	}
	private void setWeaponObj()
	{
		
		Weapons.weaponOrder [weaponID].GetComponent<WeaponBehavior> ().haveWeapon = true;
		// Stops any coroutine this component started before starting the new selection.
		StopAllCoroutines ();
		StartCoroutine(Weapons.SelectWeapon (weaponID, false, false));
		// The weapon starts with an empty clip and b rounds in reserve.
		Weapons.weaponOrder [weaponID].GetComponent<WeaponBehavior> ().bulletsLeft = 0; 
		Weapons.weaponOrder [weaponID].GetComponent<WeaponBehavior> ().ammo = bullets; 
		this.CancelInvoke ("setWeaponObj");
	}
	/// <summary>
	/// Applies each PlayerPrefs unlock flag (1 = owned) to fixed weaponOrder slots: 3 Shotgun, 4
	/// MP5, 5 AK47, 6 M4Rifle, 7 SniperRifle. Each unlocked gun gets its maxAmmo.
	/// </summary>
	private void updateWeaponPurchases(){
		if (Weapons == null)
			Weapons = FindObjectOfType<PlayerWeapons> ();
		if(PlayerPrefs.GetInt("MP5") == 1){
			Weapons.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.weaponOrder[4].GetComponent<WeaponBehavior>().bulletsLeft = 0;
			Weapons.weaponOrder[4].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[4].GetComponent<WeaponBehavior>().maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("Shotgun") == 1){
			Weapons.weaponOrder[3].GetComponent<WeaponBehavior>().haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.weaponOrder[3].GetComponent<WeaponBehavior>().bulletsLeft = 0;
			Weapons.weaponOrder[3].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[3].GetComponent<WeaponBehavior>().maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("M4Rifle") == 1){
			Weapons.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.weaponOrder[6].GetComponent<WeaponBehavior>().bulletsLeft = 0;
			Weapons.weaponOrder[6].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[6].GetComponent<WeaponBehavior>().maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("AK47") == 1){
			Weapons.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.weaponOrder[5].GetComponent<WeaponBehavior>().bulletsLeft = 0;
			Weapons.weaponOrder[5].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[5].GetComponent<WeaponBehavior>().maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("SniperRifle") == 1){
			Weapons.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.weaponOrder[7].GetComponent<WeaponBehavior>().bulletsLeft = 0;
			Weapons.weaponOrder[7].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[7].GetComponent<WeaponBehavior>().maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("Grenades") == 1){
			Weapons.GrenadeWeaponBehaviorComponent.haveWeapon = true;
			//no need to drop bullets as at this point player doesn't have bullets statred from beginning
			Weapons.GrenadeWeaponBehaviorComponent.ammo = Weapons.GrenadeWeaponBehaviorComponent.maxAmmo;
		}
		
		if(PlayerPrefs.GetInt("UnlockAllGuns") == 1){
			// UnlockAllGuns covers slots 1 to 7 and leaves slot 0 unchanged. Grenades are not
			// touched here.
			for(int i=1;i<8;i++){
				Weapons.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon = true;
				//no need to drop bullets as at this point player doesn't have bullets statred from beginning
				Weapons.weaponOrder[i].GetComponent<WeaponBehavior>().bulletsLeft = 0;
				Weapons.weaponOrder[i].GetComponent<WeaponBehavior>().ammo = Weapons.weaponOrder[i].GetComponent<WeaponBehavior>().maxAmmo;
			}
		}
		// The grenade button is shown only if the grenade is owned after all flags are applied.
		GrenadeBtnObj.SetActive (Weapons.GrenadeWeaponBehaviorComponent.haveWeapon);
		this.CancelInvoke ("updateWeaponPurchases");
	}
}
