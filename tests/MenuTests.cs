/*
 * Drives the main menu scene through the messages and button events its UI answers. It checks menu
 * fades and the Back chain, level selection with its typed mission text, the store's first-run
 * setup, purchases paid with local cash, and in-app purchases made through the native SDK calls.
 * Send reaches an object by SendMessage and Click runs a button's onClick listeners directly. Each
 * test starts from StartGame, so the main menu has loaded and the store's first run is done before
 * the first check.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static void Send(string target, string method, object value = null)
	{
		// The optional value is passed on as the message's argument.
		GameObject.Find(target).SendMessage(method, value);
	}

	static void Click(string button)
	{
		// Invoke runs the listeners with no interactable check, so a click works even on a panel
		// that is still fading in.
		Find<Button>(button).onClick.Invoke();
	}

	static string Text(string name)
	{
		return Find<Text>(name).text;
	}

	[Fact]
	public void OpenMenuFadesTheMenuInAndBackLeavesTheStoreSubmenuFirst()
	{
		StartGame();
		// The exit button is shown only after a menu is opened.
		Assert.False(GameObject.Find("ExitButton"));
		Send("UIManager", "OpenMenu", "Store");
		Host.Run(0.25f);
		CanvasGroup store = Find<CanvasGroup>("Store");
		// At 0.25s the store is partly visible and not yet interactable, while the main menu is
		// already hidden. By 0.75s the store is fully shown and takes input.
		Assert.InRange(store.alpha, 0.1f, 0.9f);
		Assert.False(store.interactable);
		Assert.Equal(0f, Find<CanvasGroup>("MainMenu").alpha);
		Assert.True(GameObject.Find("ExitButton"));
		Host.Run(0.5f);
		Assert.Equal(1f, store.alpha);
		Assert.True(store.interactable && store.blocksRaycasts);

		Send("Store", "OpenSubmenu", "Weapons");
		// Back first returns the store from a submenu to Categories, and only the next Back leaves
		// the store.
		Send("UIManager", "Back");
		Assert.Equal("Categories", Find<StoreUIManager>("Store").currentSubmenu);
		Assert.Equal("Store", Find<UIManager>("UIManager").currentMenu);
		Send("UIManager", "Back");
		Assert.Equal("MainMenu", Find<UIManager>("UIManager").currentMenu);
	}

	[Fact]
	public void BackReturnsEachMenuToTheMainMenuAndTheMainMenuToExit()
	{
		StartGame();
		UIManager ui = Find<UIManager>("UIManager");
		foreach (string menu in new[] { "AboutusPanel", "LevelSelection", "Settings", "ClockInDialog" })
		{
			ui.OpenMenu(menu);
			ui.Back();
			Assert.Equal("MainMenu", ui.currentMenu);
		}
		ui.Back();
		// From the main menu, Back opens ExitMenu instead of leaving.
		Assert.Equal("ExitMenu", ui.currentMenu);
	}

	[Fact]
	public void LevelSelectionAsksForTheTopBanner()
	{
		StartGame();
		Send("UIManager", "OpenMenu", "LevelSelection");
		// Opening level selection makes the banner request the most recent native call.
		Assert.Equal("ShowBanner(48, main)", NativeSdk.Calls[NativeSdk.Calls.Count - 1]);
	}

	[Fact]
	public void MenuButtonsOpenTheStorePanelUrlsAndQuit()
	{
		StartGame();
		Send("UIManager", "storesystem");
		Assert.True(GameObject.Find("StorePanel"));
		Send("UIManager", "storesystemback");
		Assert.False(GameObject.Find("StorePanel"));
		Send("UIManager", "OnButtonClick", "MoreGames");
		Send("UIManager", "OnButtonClick", "Rateus");
		Assert.Equal(2, Host.OpenedUrls.Count);
		// The second URL, opened by Rateus, is the store page for this app's identifier.
		Assert.EndsWith("details?id=" + Application.identifier, Host.OpenedUrls[1]);
		Send("UIManager", "quitApplication");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PauseStopsTimeUntilTheMenuStartsAgain()
	{
		StartGame();
		Send("UIManager", "playbutton");
		// Pausing sets timeScale to 0, and it stays there until the main menu scene loads again
		// and sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
		Host.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelSelectionColoursUnlockedLevelsAndTypesTheHighestObjective()
	{
		PlayerPrefs.SetInt("TotalLevels", 3);
		StartGame();
		// With TotalLevels 3, levels 2 and 3 are white and levels 4 and 5 grey, and selection
		// starts on index 2, the highest unlocked level.
		Assert.Equal(new[] { Color.white, Color.white, Color.grey, Color.grey },
			new[] { Find<Image>("Level2").color, Find<Image>("Level3").color, Find<Image>("Level4").color, Find<Image>("Level5").color });
		Assert.Equal("Operation Aztek", Text("MissionTitle"));
		Assert.Equal(GameData.Instance.getSelectedMission(0).getDescription(), Text("MissionDescription"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		// The objective is typed out over time, and ten seconds is enough to finish it and show
		// the start panel.
		Host.Run(10f);
		Assert.Equal("Free the hostages.", Text("Description"));
		Assert.Equal("Level: 3", Text("Level"));
		Assert.Equal("1000", Text("Reward"));
		Assert.True(GameObject.Find("GameStartPanel"));
	}

	[Fact]
	public void SelectLevelTypesOneCharacterPerTypingSpeed()
	{
		StartGame();
		Host.Run(10f);
		Send("UIManager", "SelectLevel", 0);
		// One character appears at once and three more within 0.35s. The level label and the start
		// panel wait until typing ends.
		Assert.Equal("C", Text("Description"));
		Assert.Equal("", Text("Level"));
		Assert.False(GameObject.Find("GameStartPanel"));
		Host.Run(0.35f);
		Assert.Equal("Clea", Text("Description"));
	}

	[Fact]
	public void ALockedLevelTypesThePreviousTextWithoutTheStartPanel()
	{
		StartGame();
		Send("UIManager", "SelectLevel", 3);
		Host.Run(10f);
		// Index 3 is locked here, so its text and number are typed but the start panel stays
		// hidden and SelectedLevel stays 0.
		Assert.Equal("Clear the market square.", Text("Description"));
		Assert.Equal("Level: 4", Text("Level"));
		Assert.False(GameObject.Find("GameStartPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
	}

	[Fact]
	public void TheLevelNumberIsInChineseWhenTheLanguageIs()
	{
		I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
		StartGame();
		Host.Run(10f);
		Assert.Equal("关卡: 1", Text("Level"));
	}

	[Fact]
	public void StoreFirstRunSetsCashAndFlagsAndFillsItsItems()
	{
		StartGame();
		Assert.Equal(15, PlayerPrefs.GetInt("TotalCash"));
		foreach (string flag in new[] { "MP5", "Shotgun", "M4Rifle", "AK47", "SniperRifle", "Grenades", "UnlockAllGuns" })
			Assert.Equal(0, PlayerPrefs.GetInt(flag, -1));
		Assert.Equal("15", Text("CashText"));
		Assert.Equal("HK MP5", Text("mp5/Name"));
		Assert.Equal("Deadly at close range", Text("shotgun/Details"));
		Assert.Equal("800", Text("sniperrifle/Price"));
		Assert.Equal("Premium Bundle", Text("cp_3/Name"));
		Assert.Equal("You will get 5000 Cash", Text("cp_2/Details"));

		Send("Store", "OpenSubmenu", "Cash");
		Host.Run(0.3f);
		// Within 0.3s the Cash submenu is shown and Categories and Weapons are hidden.
		Assert.Equal(new[] { 0f, 0f, 1f }, new[] { Find<CanvasGroup>("Categories").alpha, Find<CanvasGroup>("Weapons").alpha, Find<CanvasGroup>("Cash").alpha });

		I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
		// A language change is picked up within a 0.1s step, and the item names are rewritten.
		Host.Run(0.1f);
		Assert.Equal("HK MP5冲锋枪", Text("mp5/Name"));
	}

	[Fact]
	public void StoreKeepsSavedCashAndFlags()
	{
		PlayerPrefs.SetInt("TotalCash", 700);
		PlayerPrefs.SetInt("AK47", 1);
		StartGame();
		Assert.Equal("700", Text("CashText"));
		Assert.Equal(1, PlayerPrefs.GetInt("AK47"));
	}

	[Fact]
	public void BuyingWithEnoughCashUnlocksTheItemTakesThePriceAndCongratulates()
	{
		StartGame();
		Click("grenades/BuyLocal");
		Assert.Equal(1, PlayerPrefs.GetInt("Grenades"));
		// The grenades cost 10, taking the cash from 15 to 5. The cloned dialog is removed one
		// step after its OK is clicked.
		Assert.Equal(5, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("5", Text("CashText"));
		Assert.Equal("Congrats!", Text("DialogueBox(Clone)/Title"));
		Assert.Equal("Amazing! Congratulations on unlocking the grenade", Text("DialogueBox(Clone)/Description"));
		Click("DialogueBox(Clone)/OK");
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("DialogueBox(Clone)"));
	}

	[Fact]
	public void BuyingWithTooLittleCashTakesNothingAndSaysSorry()
	{
		I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
		StartGame();
		Click("mp5/BuyLocal");
		// The mp5 costs more than 15, so nothing is unlocked or taken.
		Assert.Equal(0, PlayerPrefs.GetInt("MP5"));
		Assert.Equal(15, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("抱歉!", Text("DialogueBox(Clone)/Title"));
	}

	[Fact]
	public void ChineseCongratulationsWhenTheLanguageIsChinese()
	{
		I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
		PlayerPrefs.SetInt("TotalCash", 2000);
		StartGame();
		Click("unlock_guns/BuyLocal");
		// unlock_guns costs all 2000 of the cash set here.
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllGuns"));
		Assert.Equal("恭喜你，成功解锁了所有枪械", Text("DialogueBox(Clone)/Description"));
	}

	[Fact]
	public void InappBuyIsPaidThroughTheSdkAndUnpaidUnlocksNothing()
	{
		StartGame();
		Click("ak47/BuyInapp");
		// When the SDK reports no payment, the Pay call is still sent, but the item stays locked
		// and the failure text is shown.
		Assert.Contains("Pay(ak47, ak47, , 0)", NativeSdk.Calls);
		Assert.Equal("Error! You have lost the item!", Text("DialogueBox(Clone)/Description"));
		Assert.Equal(0, PlayerPrefs.GetInt("AK47"));
	}

	[Fact]
	public void PaidInappPurchasesUnlockWeaponsAddCashAndRemoveAds()
	{
		StartGame();
		NativeSdk.Paid = true;
		foreach (string product in new[] { "sniperrifle/BuyInapp", "cp_2/BuyInapp" })
		{
			Click(product);
			// Each dialog is closed before the next purchase so that the later lookups find the
			// new one.
			Click("DialogueBox(Clone)/OK");
			Host.Run(0.1f);
		}
		Find<StoreUIManager>("Store").buyFromInapp("remove_ads");
		Assert.Equal(1, PlayerPrefs.GetInt("SniperRifle"));
		// 5015 is the starting 15 plus 5000 from the cash pack.
		Assert.Equal(5015, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("5015", Text("CashText"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));
		Assert.Equal("You have successfully removed all annoying ads", Text("DialogueBox(Clone)/Description"));
	}
}
