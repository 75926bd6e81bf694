/*
 * Builds each scene by hand, as a scene file would: Register maps the three names to builder
 * methods. The builders make objects with Make and the Label, Press and Group helpers, then wire
 * them into the scripts' public fields. Host runs a builder with Awake held back until the whole
 * scene exists, so scripts see their wired references when they wake. Host.Prefab objects stay
 * outside the scene and are handed to AdsManager and TerroristAI as templates.
 */
using System.Collections.Generic;
using lansaLor;
using lansaLor.Ads;
using lansaLor.Dialogues;
using lansaLor.Loading;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scenes the game loads by name, with the objects, components and
/// field values that a scene file would hold (art as blank placeholders).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registration order is also the index that Host passes to OnLevelWasLoaded: Splash 0,
	/// MainMenu 1, AztekGame 2.
	/// </summary>
	public static void Register()
	{
		Host.Register("Splash", Splash);
		Host.Register("MainMenu", MainMenu);
		Host.Register("AztekGame", AztekGame);
	}

	/// <summary>
	/// Coordinates are local to the parent. With a null parent the object is a root, and x, y, z
	/// are its world position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The Image is added beside the Button, so the click command can find the Button and the show
	/// command prints the Image colour.
	/// </summary>
	static Button Press(string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	/// <summary>
	/// Every group starts invisible: alpha 0, not interactable and not blocking raycasts. It stays
	/// so until a script changes these values.
	/// </summary>
	static CanvasGroup Group(string name, Transform parent)
	{
		CanvasGroup group = Make(name, parent).AddComponent<CanvasGroup>();
		group.alpha = 0f;
		group.interactable = false;
		group.blocksRaycasts = false;
		return group;
	}

	static void Splash()
	{
		GameObject canvas = Make("Canvas");

		// The dialog and loading objects are prefabs, so their scripts get no Awake here;
		// AdsManager receives them as templates, with their labels and button as children.
		GameObject dialog = Host.Prefab("DialogueBox");
		DialogueBox box = dialog.AddComponent<DialogueBox>();
		box.titleTxt = Label("Title", dialog.transform);
		box.descTxt = Label("Description", dialog.transform);
		box.acceptBtn = Press("OK", dialog.transform);

		GameObject loading = Host.Prefab("Loading");
		loading.AddComponent<LoadingScreen>();
		Label("Text", loading.transform, "Loading...");

		AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
		ads.dialogueBoxPrefab = dialog;
		ads.loadingPrefab = loading;
		Make("InitializingAds").AddComponent<InitializingAds>().CanvasObjRef = canvas;
	}

	static void MainMenu()
	{
		Transform canvas = Make("Canvas").transform;
		CanvasGroup mainMenu = Group("MainMenu", canvas);
		CanvasGroup levels = Group("LevelSelection", canvas);
		CanvasGroup settings = Group("Settings", canvas);
		CanvasGroup store = Group("Store", canvas);
		CanvasGroup about = Group("AboutusPanel", canvas);
		CanvasGroup exitMenu = Group("ExitMenu", canvas);
		CanvasGroup clockIn = Group("ClockInDialog", canvas);
		GameObject storePanel = Make("StorePanel", canvas);
		// An inactive object is skipped by Host's Awaken and Live, so its scripts get no callbacks
		// until it is activated.
		storePanel.SetActive(false);

		UIManager ui = Make("UIManager").AddComponent<UIManager>();
		ui.storepanel = storePanel;
		ui.canvasObjRef = canvas.gameObject;
		// UIManager gets the groups in this order, so Menues[0] is the main menu, 1 level
		// selection, 2 settings, 3 store, 4 about, 5 exit menu and 6 the clock-in dialog.
		ui.Menues = new CanvasGroup[] { mainMenu, levels, settings, store, about, exitMenu, clockIn };
		ui.MainMenuPanel = mainMenu.gameObject;
		ui.btnExit = Press("ExitButton", canvas);
		ui.typingSpeed = 0.1f;
		ui.Locked = new Sprite("level_locked");
		ui.Unlocked = new Sprite("level_unlocked");
		ui.MissionTitleTxt = Label("MissionTitle", levels.transform);
		ui.MissionDescriptionTxt = Label("MissionDescription", levels.transform);
		ui.LevelParent = Make("LevelParent", levels.transform);
		// Five level buttons, Level1 to Level5, plus Back, all under LevelParent. The five matches
		// the five levels in GameData's single mission.
		for (int i = 1; i <= 5; i++)
			Press("Level" + i, ui.LevelParent.transform);
		Press("Back", ui.LevelParent.transform);
		ui.DescriptionTxt = Label("Description", levels.transform);
		ui.LevelTxt = Label("Level", levels.transform);
		ui.ObjectiveTxt = Label("Objective", levels.transform, "Objective");
		ui.RewardTxt = Label("Reward", levels.transform);
		ui.GameStartPanel = Make("GameStartPanel", levels.transform);
		Press("Play", ui.GameStartPanel.transform);
		// The start panel is built with its Play button and then hidden.
		ui.GameStartPanel.SetActive(false);

		StoreUIManager shop = store.gameObject.AddComponent<StoreUIManager>();
		Transform weapons = Group("Weapons", store.transform).transform;
		Transform cash = Group("Cash", store.transform).transform;
		// Weapons and Cash are made first so that items and packs can be parented to them.
		// Submenues ends up in the order Categories, Weapons, Cash.
		shop.Submenues = new CanvasGroup[] { Group("Categories", store.transform), weapons.GetComponent<CanvasGroup>(), cash.GetComponent<CanvasGroup>() };
		shop.TotalPlayerCashTxt = Label("CashText", store.transform);
		// Each row gives the product id, an English and a second-language name, a description and
		// a local price in game cash; the grenades row, for example, costs 10.
		shop.totalPurchaseables = new Purchaseables[]
		{
			Item(weapons, "mp5", "HK MP5", "HK MP5冲锋枪", "Powerfull gun with high accuracy & damage", 200),
			Item(weapons, "ak47", "AK 47", "AK 47步枪", "Classic assault rifle with heavy damage", 400),
			Item(weapons, "shotgun", "Shotgun", "猎枪", "Deadly at close range", 300),
			Item(weapons, "m4rifle", "M4 Rifle", "M4 步枪", "Accurate rifle with a fast fire rate", 600),
			Item(weapons, "sniperrifle", "Sniper Rifle", "狙击步枪", "One shot from far away", 800),
			Item(weapons, "grenades", "Grenades", "手榴弹", "Clears a room of terrorists", 10),
			Item(weapons, "unlock_guns", "Unlock All Guns", "解锁所有枪械", "Every gun and the grenades", 2000),
		};
		// Cash packs have no local price; each one only gets an in-app price label and an in-app
		// buy button.
		shop.totalCashPacks = new CashPack[]
		{
			Pack(cash, "cp_1", "Basic Bundle", "You will get 1000 Cash"),
			Pack(cash, "cp_2", "Exclusive Bundle", "You will get 5000 Cash"),
			Pack(cash, "cp_3", "Premium Bundle", "You will get 10000 Cash"),
		};

		AbousAsPanel panel = about.gameObject.AddComponent<AbousAsPanel>();
		panel.aboutAsPanel = about.gameObject;
		panel.textVersion = Label("Version", about.transform);
		panel._lorroFenButton = Press("LorroFen", about.transform);
		panel._qqButton = Press("QQ", about.transform);
		panel._emailButton = Press("Email", about.transform);
		panel._phoneButton = Press("Phone", about.transform);
		panel._btnAboutUs = Press("AboutUs", about.transform);
		panel._btnFiveStar = Press("FiveStar", about.transform);

		Make("TouchInput").AddComponent<CheckTouchinputShowAd>();
	}

	/// <summary>
	/// Makes a child named by the product id under the given parent, holding four labels and two
	/// buttons. The Purchaseables object itself is built with new, so it is not a component on any
	/// object.
	/// </summary>
	static Purchaseables Item(Transform parent, string id, string name, string cnName, string details, int price)
	{
		Transform item = Make(id, parent).transform;
		return new Purchaseables
		{
			ProductID = id, name = name, CNName = cnName, details = details, LocalValue = price,
			nameTxt = Label("Name", item), detaiksTxt = Label("Details", item),
			localPriceTxt = Label("Price", item), inappPriceTxt = Label("InappPrice", item),
			buyLocalBtn = Press("BuyLocal", item), buyInappBtn = Press("BuyInapp", item),
		};
	}

	/// <summary>
	/// Like Item, but it makes no local price label and no local buy button.
	/// </summary>
	static CashPack Pack(Transform parent, string id, string name, string details)
	{
		Transform pack = Make(id, parent).transform;
		return new CashPack
		{
			ProductID = id, name = name, details = details,
			nameTxt = Label("Name", pack), detaiksTxt = Label("Details", pack), inappPriceTxt = Label("InappPrice", pack),
			buyInappBtn = Press("BuyInapp", pack),
		};
	}

	static void AztekGame()
	{
		// GameManager counts the TerroristAI objects in its Start. That count is complete because
		// Start runs only in the first frame, after the whole scene has been built and awakened.
		Make("GameManager").AddComponent<GameManager>();

		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Collider>().radius = 1f;
		player.AddComponent<FPSPlayer>();
		PlayerWeapons weapons = player.AddComponent<PlayerWeapons>();
		// The slot index i is shared by weaponOrder and GunIcons, so an icon index matches a
		// weapon slot.
		string[] guns = { "Pistol", "Magnum", "Rifle", "Shotgun", "MP5", "AK47", "M4Rifle", "SniperRifle" };
		weapons.weaponOrder = new GameObject[guns.Length];
		for (int i = 0; i < guns.Length; i++)
		{
			weapons.weaponOrder[i] = Make(guns[i], player.transform);
			WeaponBehavior gun = weapons.weaponOrder[i].AddComponent<WeaponBehavior>();
			// maxAmmo grows by 30 a slot: Pistol (i=0) 60, Magnum 90, up to SniperRifle (i=7) 270.
			// Only slot 0 is owned, with 12 rounds in the clip and 48 in reserve.
			gun.maxAmmo = 30 * (i + 2);
			gun.haveWeapon = i == 0;
			gun.bulletsLeft = i == 0 ? 12 : 0;
			gun.ammo = i == 0 ? 48 : 0;
		}
		// The grenade sits outside weaponOrder, so weapon slot indices never reach it. It holds at
		// most 5.
		weapons.GrenadeWeaponBehaviorComponent = Make("Grenade", player.transform).AddComponent<WeaponBehavior>();
		weapons.GrenadeWeaponBehaviorComponent.maxAmmo = 5;

		GameObject hud = Make("HUD");
		GunDataManager gunData = hud.AddComponent<GunDataManager>();
		gunData.GunImage = Make("WeaponIcon", hud.transform).AddComponent<Image>();
		gunData.GunBullets = Label("Ammo", hud.transform);
		gunData.grenadesTxt = Label("Grenades", hud.transform);
		gunData.GrenadeBtnObj = Press("GrenadeButton", hud.transform).gameObject;
		// The start value of -1 lies outside the 0..7 index range of GunIcons.
		gunData.CurrentGunIndex = -1;
		gunData.GunIcons = new Sprite[guns.Length];
		for (int i = 0; i < guns.Length; i++)
			gunData.GunIcons[i] = new Sprite("icon_" + guns[i]);
		gunData.VideoBtn = Press("VideoButton", hud.transform).gameObject;
		gunData.uicanvas = Make("Controls", hud.transform);
		gunData.uicanvas.SetActive(false);
		VideoTasks video = hud.AddComponent<VideoTasks>();
		video.watchVideoObj = Make("WatchVideo", hud.transform);
		video.watchBtn = Press("WatchButton", video.watchVideoObj.transform);

		Make("OffScreenIndicator").AddComponent<Greyman.OffScreenIndicator>();

		// The bullet effect and the dead body are prefabs passed to each terrorist. The body's
		// Hips, Spine and Head children each get a Rigidbody.
		GameObject bullet = Host.Prefab("BulletEffect");
		bullet.AddComponent<destroyedTimer>()._timeToDestroy = 0.5f;
		GameObject dead = Host.Prefab("DeadBody");
		dead.AddComponent<AudioSource>();
		TerroristDead body = dead.AddComponent<TerroristDead>();
		body.DeadSounds = new AudioClip[] { new AudioClip("death_1"), new AudioClip("death_2") };
		foreach (string bone in new[] { "Hips", "Spine", "Head" })
			Make(bone, dead.transform).AddComponent<Rigidbody>();

		// Terrorist1 stands idle at its first waypoint and switches to follower when alerted, with
		// a sight radius of 10. Terrorist2 starts as a walker on a three-point route and uses
		// waypoints when alerted, with a sight radius of 8.
		gunData.enemies1 = new GameObject[]
		{
			Terrorist("Terrorist1", new Vector3(0f, 0f, 10f), TerroristAI.StartBehave.IDLE, TerroristAI.AlertBehave.FOLLOWER, 10f, bullet, dead,
				new Vector3(0f, 0f, 10f), new Vector3(3f, 0f, 10f)),
			Terrorist("Terrorist2", new Vector3(12f, 0f, 0f), TerroristAI.StartBehave.WALKER, TerroristAI.AlertBehave.WAYPOINTS, 8f, bullet, dead,
				new Vector3(12f, 0f, 0f), new Vector3(6f, 0f, 0f), new Vector3(6f, 0f, 5f)),
		};
	}

	static GameObject Terrorist(string name, Vector3 position, TerroristAI.StartBehave start, TerroristAI.AlertBehave alert, float sight,
		GameObject bullet, GameObject dead, params Vector3[] route)
	{
		GameObject enemy = Make(name, null, position.x, position.y, position.z);
		TerroristAI ai = enemy.AddComponent<TerroristAI>();
		ai.agent = enemy.AddComponent<NavMeshAgent>();
		ai.animator = enemy.AddComponent<Animator>();
		enemy.AddComponent<AudioSource>();
		ai.model = Make("Model", enemy.transform);
		// The gun sits at (0.1, 1.2, 0.1) inside the model, and the muzzle 0.2 further along z
		// from the gun.
		ai.gunModel = Make("Gun", ai.model.transform, 0.1f, 1.2f, 0.1f);
		ai.muzzle = Make("Muzzle", ai.gunModel.transform, 0f, 0f, 0.2f);
		// The route is a separate root, not a child of the enemy, so moving the enemy leaves its
		// waypoints in place. The children are named Waypoint1, Waypoint2 and so on, in route
		// order.
		ai.wayPoints = Make(name + "Waypoints").transform;
		for (int i = 0; i < route.Length; i++)
			Make("Waypoint" + (i + 1), ai.wayPoints, route[i].x, route[i].y, route[i].z);
		ai.BulletEffect = bullet;
		ai.DeadBody = dead;
		ai._StartBehave = start;
		ai._AlertBehave = alert;
		ai.StayTime = 2f;
		ai.FireSound = new AudioClip("ak47_fire");
		ai.AlertDialogues = new AudioClip[] { new AudioClip("alert_1"), new AudioClip("alert_2") };
		// Head and Body hitboxes are tagged with their own names and sized 0.25 and 0.5. Each
		// carries a Damage component, which the example's hit command calls.
		foreach (KeyValuePair<string, Vector3> part in new Dictionary<string, Vector3> { { "Head", new Vector3(0f, 1.7f, 0f) }, { "Body", new Vector3(0f, 1f, 0f) } })
		{
			GameObject hitBox = Make(part.Key, enemy.transform, part.Value.x, part.Value.y, part.Value.z);
			hitBox.tag = part.Key;
			hitBox.AddComponent<Collider>().radius = part.Key == "Head" ? 0.25f : 0.5f;
			hitBox.AddComponent<Damage>();
		}
		// A trigger collider whose radius is the sight distance carries the PlayerDetector.
		Collider detector = Make("Detector", enemy.transform).AddComponent<Collider>();
		detector.isTrigger = true;
		detector.radius = sight;
		detector.gameObject.AddComponent<PlayerDetector>();
		return enemy;
	}
}
