/*
 * Checks the bridge between the game and the native SDK: the about panel's switches and buttons,
 * the idle, back-key and focus interstitials, the native call names behind the facade methods,
 * query answers, and native replies sent back through the Global object. NativeSdk.Calls records
 * each native call as a string. NativeSdk.Answers, keyed by method and argument, supplies query
 * results, so answers the scene reads at startup are set before StartGame.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
	/// <summary>
	/// Only exact matches are counted, so the same method with other arguments is left out.
	/// </summary>
	static int Count(string call)
	{
		return NativeSdk.Calls.FindAll(c => c == call).Count;
	}

	[Fact]
	public void AboutPanelShowsVersionAndSwitchedButtonsAndReachesTheNativeSide()
	{
		NativeSdk.Answers["CanShowSwich kefu"] = true;
		StartGame();
		GameObject panel = GameObject.Find("AboutusPanel");
		Assert.Equal("1.0", Find<UnityEngine.UI.Text>("AboutusPanel/Version").text);
		Assert.True(GameObject.Find("AboutusPanel/AboutUs").activeSelf);
		Assert.Null(GameObject.Find("AboutusPanel/FiveStar"));

		panel.SendMessage("OnClick_qqButtonn");
		panel.SendMessage("OnClick_emailButton");
		panel.SendMessage("GoToMarket");
		NativeSdk.UnitySendMessage("Global", "GotoMarketCallback", "done");
		// The two switch queries come from startup, before the three button calls, and the market
		// reply is logged when it returns.
		Assert.Equal(new[] { "CanShowSwich(kefu)", "CanShowSwich(showMarket)", "SkipQQ(10000001)", "OpenEmail()", "GotoMarket()" }, NativeSdk.Calls);
		Assert.Contains("商店返回", Host.Log);
	}

	[Fact]
	public void FiveStarShowsWithTheMarketSwitchAndClosesOnItsButton()
	{
		NativeSdk.Answers["CanShowSwich showMarket"] = true;
		StartGame();
		Assert.False(GameObject.Find("AboutusPanel/AboutUs"));
		Assert.True(GameObject.Find("AboutusPanel/FiveStar"));
		GameObject.Find("AboutusPanel").SendMessage("CloseFiveStar");
		Assert.False(GameObject.Find("AboutusPanel/FiveStar"));
	}

	[Fact]
	public void IdleThirtySecondsShowsAnInterstitialAndAgainThirtySecondsLater()
	{
		StartGame();
		Host.Run(28f);
		// About thirty seconds without a touch brings an interstitial, and a further thirty brings
		// another.
		Assert.Equal(0, Count("ShowInterstitial(noaction, false)"));
		Host.Run(2f);
		Assert.Equal(1, Count("ShowInterstitial(noaction, false)"));
		Host.Run(30f);
		Assert.Equal(2, Count("ShowInterstitial(noaction, false)"));
	}

	[Fact]
	public void ATouchRestartsTheIdleCount()
	{
		StartGame();
		Host.Run(25f);
		Host.Touch();
		Host.Run(25f);
		// The touch at 25s restarts the count, so nothing is shown at 50s and one is shown by 56s.
		Assert.Equal(0, Count("ShowInterstitial(noaction, false)"));
		Host.Run(6f);
		Assert.Equal(1, Count("ShowInterstitial(noaction, false)"));
	}

	[Fact]
	public void BackKeyShowsTheToastThenTheExitDialogThenTheToastAgain()
	{
		StartGame();
		Host.Key(KeyCode.Escape);
		Assert.Equal("UnityShowToast(再按一次退出游戏)", NativeSdk.Calls[NativeSdk.Calls.Count - 1]);
		Host.Run(10f);
		Host.Key(KeyCode.Escape);
		// Presses alternate: the first shows the toast, the second shows the exit dialog even ten
		// seconds later, and the third shows the toast again.
		Assert.Equal("ShowExit()", NativeSdk.Calls[NativeSdk.Calls.Count - 1]);
		Host.Key(KeyCode.Escape);
		Assert.Equal(2, Count("UnityShowToast(再按一次退出游戏)"));
	}

	[Fact]
	public void ReturningToTheAppRequestsOneSwitchInInterstitial()
	{
		StartGame();
		Host.Focus(true);
		// Regaining focus counts only after focus was lost, so the first gain and the repeated
		// gain add nothing.
		Assert.Equal(0, Count("ShowInterstitial(switchin, false)"));
		Host.Focus(false);
		Host.Focus(true);
		Host.Focus(true);
		Assert.Equal(1, Count("ShowInterstitial(switchin, false)"));
	}

	[Fact]
	public void FacadeCallsReachTheNativeSideByTheirJavaNames()
	{
		StartGame();
		// Startup calls are cleared so that only the facade calls below are compared.
		NativeSdk.Calls.Clear();
		LorroFenAdManager ads = LorroFenAdManager.Instance;
		LorroFenSdk sdk = (LorroFenSdk)LorroFenSdkManager.Instance.CurLorroFenSdk;
		ads.HideBanner();
		ads.ShowToast("hi");
		sdk.IsTestEnv();
		ads.ShowNative(1.5f, 2f, 0f, 10f, "main");
		sdk.OnEvent("level", new Dictionary<string, string> { { "id", "3" }, { "mode", "hard" } });
		sdk.OnEventValue("kill", new Dictionary<string, string> { { "gun", "ak47" } }, 5);
		ads.Pay("cp_1", "Basic", "1000 cash", 99, null);
		// The Pay call is sent even with a null callback.
		Assert.Equal(new[] { "CloseAd(2)", "UnityShowToast(hi)", "IsTestEnv()", "ShowNative(1.5, 2, 0, 10, main)",
			"OnEvent(level, {id=3, mode=hard})", "OnEvent(kill, {gun=ak47}, 5)", "Pay(cp_1, Basic, 1000 cash, 99)" }, NativeSdk.Calls);

		ads.GotoOfficialAccount();
		Assert.Equal(LorroFenSdk.WE_CHAT_URL, Host.OpenedUrls[0]);
	}

	[Fact]
	public void QueriesAnswerFromTheNativeTable()
	{
		NativeSdk.Answers["HasVideo main"] = true;
		NativeSdk.Answers["GetPpi"] = 320;
		LorroFenAdManager ads = LorroFenAdManager.Instance;
		Assert.True(ads.HasVideo("main"));
		// A query with no entry in the table answers false.
		Assert.False(ads.HasVideo("pause"));
		Assert.False(ads.HasInterstitial("main"));
		Assert.Equal(320, ads.GetPpi());
	}

	[Fact]
	public void NativeRepliesThroughGlobalReachTheStoredCallbacks()
	{
		List<string> heard = new List<string>();
		LorroFenAdManager ads = LorroFenAdManager.Instance;
		ads.ShowVideo("main", false, r => heard.Add("video " + r));
		ads.Redeem("CODE", r => heard.Add("redeem " + r));
		ads.CheckPay(r => heard.Add("check " + r));
		ads.GoToMarket(r => heard.Add("market " + r));
		ads.Pay("mp5", "mp5", "", 0, r => heard.Add("pay " + r));
		foreach (string method in new[] { "VedioPlayedCallback", "UseRedeemCodeCallBack", "CheckPayCallBack" })
		{
			NativeSdk.UnitySendMessage("Global", method, "fail_x");
			NativeSdk.UnitySendMessage("Global", method, "succ_a_b");
			NativeSdk.UnitySendMessage("Global", method, "succ_x");
		}
		NativeSdk.UnitySendMessage("Global", "GotoMarketCallback", "back");
		// Three replies are sent to each stored callback, but each is heard only once. The unpaid
		// Pay reports its failure straight away, so it is heard first.
		Assert.Equal(new[] { "pay fail_mp5", "video 1", "redeem x", "check x", "market back" }, heard);
	}

	[Fact]
	public void DisabledBridgeReachesNothingAndAnswersFalse()
	{
		NativeSdk.Answers["HasBanner"] = true;
		LorroFenSdkManager.ENABLE = false;
		LorroFenAdManager.Instance.ShowBanner(48, "main");
		// With ENABLE false, nothing reaches the native side and queries return false even when an
		// answer is set. Turning it back on restores the answer.
		Assert.False(LorroFenSdkManager.Instance.CurLorroFenSdk.HasBanner("main"));
		Assert.Empty(NativeSdk.Calls);
		LorroFenSdkManager.ENABLE = true;
		Assert.True(LorroFenSdkManager.Instance.CurLorroFenSdk.HasBanner("main"));
	}
}
