/*
 * Runs the in-game store: it shows one submenu at a time, fills item and cash-pack entries, and
 * records purchases as PlayerPrefs flags plus a TotalCash balance. Start seeds missing keys, opens
 * the Categories submenu and wires each buy button to buyFromLocal or buyFromInapp. Local
 * purchases are paid from TotalCash, while in-app purchases go through AdsManager, whose
 * itemPurchasedCallBack delivers the result to OnPurchasedInapp. The flags written here, such as
 * MP5 or UnlockAllGuns, are the keys GunDataManager reads to grant weapons.
 */
using UnityEngine;
using lansaLor.Ads;
using UnityEngine.UI;
public class StoreUIManager : MonoBehaviour {
	/// <summary>
	/// Matched against OpenSubmenu's argument by GameObject name.
	/// </summary>
	public CanvasGroup[] Submenues;
	private CanvasGroup CurrentMenuCG;
	/// <summary>
	/// True while the chosen submenu is still fading in; Update clears it once alpha reaches 1.
	/// </summary>
	private bool canShowMenu;
	public string currentSubmenu="Categories";
	public Text TotalPlayerCashTxt;
	public Purchaseables[] totalPurchaseables;
	public CashPack[] totalCashPacks;

	/// <summary>
	/// Hides every non-matching submenu at once but only marks the match for a fade-in, so it stays
	/// non-interactive until Update finishes. If no name matches, all are hidden and currentSubmenu
	/// keeps its old value; with duplicate names the last match fades in.
	/// </summary>
	public void OpenSubmenu(string Name){
		for (int i=0; i<Submenues.Length; i++) {
			if(Submenues[i].gameObject.name == Name)
			{
				currentSubmenu=Name;
				CurrentMenuCG = Submenues [i];
				canShowMenu = true;
			}
			else
			{
				Submenues [i].alpha = 0;
				Submenues [i].interactable = false;
				Submenues [i].blocksRaycasts = false;
				
			}
		}
	}
	void Update () {
		// Names are re-applied every frame so a language change shows without reopening the store.
		for (int i = 0; i < totalPurchaseables.Length;i++ )
		{
			if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
			{
				totalPurchaseables[i].nameTxt.text = totalPurchaseables[i].name;
			}
			else {
				totalPurchaseables[i].nameTxt.text = totalPurchaseables[i].CNName;
			}
		}
		if (canShowMenu) {
			if(CurrentMenuCG.alpha != 1)
			{
				// At 5 alpha per second a fade from 0 takes 0.2 seconds; MoveTowards lands exactly
				// on 1, so the else branch is reached.
				CurrentMenuCG.alpha = Mathf.MoveTowards (CurrentMenuCG.alpha, 1, Time.deltaTime*5);
			}
			else
			{
				CurrentMenuCG.interactable = true;
				CurrentMenuCG.blocksRaycasts = true;
				canShowMenu = false;
			}
		}
	}
	void Start () {
		// A new player starts with 15 cash; an existing balance is kept.
		if (!PlayerPrefs.HasKey ("TotalCash"))
			PlayerPrefs.SetInt ("TotalCash", 15);
		Debug.Log ("用户金币" + PlayerPrefs.GetInt ("TotalCash"));
		TotalPlayerCashTxt.text = PlayerPrefs.GetInt ("TotalCash").ToString ();
		// Missing unlock flags are written as 0, meaning locked; values already stored are left
		// alone.
		if(!PlayerPrefs.HasKey("MP5"))
			PlayerPrefs.SetInt("MP5",0);
		
		if(!PlayerPrefs.HasKey("Shotgun"))
			PlayerPrefs.SetInt("Shotgun",0);
		
		if(!PlayerPrefs.HasKey("M4Rifle"))
			PlayerPrefs.SetInt("M4Rifle",0);
		
		if(!PlayerPrefs.HasKey("AK47"))
			PlayerPrefs.SetInt("AK47",0);
		
		if(!PlayerPrefs.HasKey("SniperRifle"))
			PlayerPrefs.SetInt("SniperRifle",0);
		
		if(!PlayerPrefs.HasKey("Grenades"))
			PlayerPrefs.SetInt("Grenades",0);
		
		if(!PlayerPrefs.HasKey("UnlockAllGuns"))
			PlayerPrefs.SetInt("UnlockAllGuns",0);
		OpenSubmenu ("Categories");
		UpdateUISettings ();
	}


	void UpdateUISettings(){
		for (int i = 0; i < totalPurchaseables.Length; i++) {
			if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
			{
				totalPurchaseables[i].nameTxt.text = totalPurchaseables[i].name;
			}
			else {
				totalPurchaseables[i].nameTxt.text = totalPurchaseables[i].CNName;
			}
			totalPurchaseables [i].detaiksTxt.text = totalPurchaseables [i].details;
			totalPurchaseables [i].localPriceTxt.text = totalPurchaseables[i].LocalValue.ToString();
			// Copied into locals so each lambda captures this item's price and ID rather than the
			// shared loop variable i.
			int localPrice = totalPurchaseables[i].LocalValue;
			string nameOfItem = totalPurchaseables[i].ProductID;
			// Clearing listeners first keeps repeated calls from stacking extra purchase handlers
			// on one button.
			totalPurchaseables [i].buyLocalBtn.onClick.RemoveAllListeners ();
			totalPurchaseables [i].buyLocalBtn.onClick.AddListener (() => {
				buyFromLocal(localPrice,nameOfItem);
			});
			
			// Both buy paths use ProductID, so buyFromLocal matches the same lowercase IDs that
			// OnPurchasedInapp does.
			string sku = totalPurchaseables[i].ProductID;
			totalPurchaseables [i].buyInappBtn.onClick.RemoveAllListeners ();
			totalPurchaseables [i].buyInappBtn.onClick.AddListener (() => {
				buyFromInapp(sku);
			});
			
		}
		for (int i = 0; i < totalCashPacks.Length; i++) {
			
			
			// Cash packs have only an in-app button; they cannot be bought with cash.
			totalCashPacks [i].nameTxt.text = totalCashPacks[i].name;
			totalCashPacks [i].detaiksTxt.text = totalCashPacks[i].details;
			string sku = totalCashPacks[i].ProductID;
			totalCashPacks [i].buyInappBtn.onClick.RemoveAllListeners ();
			totalCashPacks [i].buyInappBtn.onClick.AddListener (() => {
				buyFromInapp(sku);
			});
		}
	}
	void UpdateCash(){
		TotalPlayerCashTxt.text =PlayerPrefs.GetInt("TotalCash").ToString();
	}
	/// <summary>
	/// value is added, so a negative value charges: 15 cash with value -10 leaves 5.
	/// </summary>
	public void UpdateCash(int value){
		PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+(value));
		TotalPlayerCashTxt.text =PlayerPrefs.GetInt("TotalCash").ToString();
	}
	public void buyFromLocal(int value,string nameOfItem)
	{
		Debug.Log ("点击购买");
		Debug.Log("Purchasing by "+value);
		string desc = string.Empty;
		// The check uses >=, so a price equal to the balance is allowed: 15 cash buys a 15 item
		// and leaves 0.
		if (PlayerPrefs.GetInt ("TotalCash") >= value) {
			for(int i=0; i< totalPurchaseables.Length;i++)
			{
				// Comparisons are case-sensitive; each match sets its PlayerPrefs flag to 1 and
				// picks an English or Chinese message.
				if(nameOfItem.Equals("mp5"))
				{

					PlayerPrefs.SetInt("MP5",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on successfully unlocking HK MP5";
						}else{
							desc = "恭喜你，成功解锁了HK MP5";
						}
	                    
				}
				else if(nameOfItem.Equals("ak47")){
						PlayerPrefs.SetInt("AK47",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on successfully unlocking AK 47";
						}else{
							desc = "恭喜你，成功解锁了AK 47";
						}
					}
				else if(nameOfItem.Equals("shotgun")){
						PlayerPrefs.SetInt("Shotgun",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on unlocking your shotgun";
						}else{
							desc = "恭喜你，成功解锁了猎枪";
						}
					}
				else if(nameOfItem.Equals("m4rifle")){
						PlayerPrefs.SetInt("M4Rifle",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on unlocking the M4 rifle";
						}else{
							desc = "恭喜你，成功解锁了M4 步枪";
						}
					}
				else if(nameOfItem.Equals("sniperrifle")){
						PlayerPrefs.SetInt("SniperRifle",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on unlocking your sniper rifle";
						}else{
							desc = "恭喜你，成功解锁了狙击步枪";
						}
					}
				else if(nameOfItem.Equals("grenades")){
						PlayerPrefs.SetInt("Grenades",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on unlocking the grenade";
						}else{
							desc = "恭喜你，成功解锁了手榴弹";
						}
					}
				else if(nameOfItem.Equals("unlock_guns")){
						PlayerPrefs.SetInt("UnlockAllGuns",1);
						if(IsEnglish()){
							desc = "Amazing! Congratulations on unlocking all your guns";
						}else{
							desc = "恭喜你，成功解锁了所有枪械";
						}
					}
			}
			// Cash is deducted after the flag is set, by passing the negated price.
			UpdateCash (value * (-1));
			if (IsEnglish ()) {
				AdsManager.Instance.ShowDialogueBox ("Congrats!", desc, "OK", "Accept");
			} else {
				AdsManager.Instance.ShowDialogueBox ("恭喜你!", desc, "OK", "Accept");
			}
		} else {
			// With too little cash nothing is written; only a message is shown.
			if (IsEnglish ()) {
				desc = "You don't have enough money. Play games to make more money.";
				AdsManager.Instance.ShowDialogueBox ("Sorry!", desc, "OK", "Accept");
			} else {
				desc = "你没有足够的钱。玩游戏来赚更多的钱.";
				AdsManager.Instance.ShowDialogueBox ("抱歉!", desc, "OK", "Accept");
			}
	}
	}
	/// <summary>
	/// Any language other than exactly English counts as not English.
	/// </summary>
	public bool IsEnglish()
	{
		if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Logs the product ID and asks AdsManager to buy it; OnPurchasedInapp receives the result.
	/// </summary>
	public void buyFromInapp(string id)
	{
		Debug.Log("Inapp by "+id);
		// Subscribes before buying so the result reaches OnPurchasedInapp, which removes one
		// subscription each time it runs.
		AdsManager.itemPurchasedCallBack += OnPurchasedInapp;
		AdsManager.Instance.BuyProduct(id);
	}
	public void OnPurchasedInapp(bool _result,string pId)
	{
		// Unsubscribing first keeps this handler from also receiving the results of later
		// purchases.
		AdsManager.itemPurchasedCallBack -= OnPurchasedInapp;
	string desc = string.Empty;
		if (_result) {
			if (pId.Equals ("mp5")) {
				PlayerPrefs.SetInt ("MP5", 1);
				desc = "Amazing! You got HK MP5 unlocked with unlimmited bullets";
			} else if (pId.Equals ("ak47")) {
				PlayerPrefs.SetInt ("AK47", 1);
				desc = "Amazing! You got AK 47 unlocked with unlimmited bullets";
			} else if (pId.Equals ("shotgun")) {
				PlayerPrefs.SetInt ("Shotgun", 1);
				desc = "Amazing! You got Shotgun unlocked with unlimmited bullets";
			} else if (pId.Equals ("m4rifle")) {
				PlayerPrefs.SetInt ("M4Rifle", 1);
				desc = "Amazing! You got M4 Rifle unlocked with unlimmited bullets";
			} else if (pId.Equals ("sniperrifle")) {
				PlayerPrefs.SetInt ("SniperRifle", 1);
				desc = "Amazing! You got Sniper Rifle unlocked with unlimmited bullets";
			} else if (pId.Equals ("grenades")) {
				PlayerPrefs.SetInt ("Grenades", 1);
				desc = "Amazing! You have unlocked unlimited Grenades";
			} else if (pId.Equals ("unlock_guns")) {
				PlayerPrefs.SetInt ("UnlockAllGuns", 1);
				desc = "Amazing! You have unlocked all guns and grenades with unlimmited ammoes";
			} else if (pId.Equals ("cp_1")) {
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 1000);
				desc = "You have basic bundle of 1000 Cash";
				UpdateCash ();
			} else if (pId.Equals ("cp_2")) {
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 5000);
				desc = "You have exclusive bundle of 5000 Cash";
				UpdateCash ();
			} else if (pId.Equals ("cp_3")) {
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 10000);
				desc = "You have Premium bundle of 10000 Cash";
				UpdateCash ();
			} else if (pId.Equals ("remove_ads")) {
				desc = "You have successfully removed all annoying ads";
				// remove_ads only stores ShowAds as 0; no unlock flag changes.
				PlayerPrefs.SetInt ("ShowAds", 0);
			}
			
		} else {
			// A failed purchase changes no stored values.
			desc = "Error! You have lost the item!";
		}
		AdsManager.Instance.ShowDialogueBox ("Purchase Status", desc, "OK", "Accept");
	}
}
/// <summary>
/// One store entry filled in the Inspector: display names, local price, product ID and UI
/// references.
/// </summary>
[System.Serializable]
public class Purchaseables{
	/// <summary>
	/// Shown instead of name when the current language is not English.
	/// </summary>
	public string CNName;
	public string name="HK MP5";
	public string details="Powerfull gun with high accuracy & damage";
	public Text nameTxt,detaiksTxt,localPriceTxt,inappPriceTxt;
	public int LocalValue;
	/// <summary>
	/// Used by both buy buttons; must equal one of the IDs checked in buyFromLocal and
	/// OnPurchasedInapp to unlock anything.
	/// </summary>
	public string ProductID="mp5";
	public Button buyLocalBtn,buyInappBtn;
}
/// <summary>
/// In-app-only store entry; its ProductID must match a cp_ case in OnPurchasedInapp to grant cash.
/// </summary>
[System.Serializable]
public class CashPack{
	public string name="Basic Bundle";
	public string details="You will get 1000 Cash";
	public Text nameTxt,detaiksTxt,inappPriceTxt;
	public string ProductID="cp_1";
	public Button buyInappBtn;
}
