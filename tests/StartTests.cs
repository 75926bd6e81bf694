/*
 * Checks how the game starts. The splash hands over to the main menu near the two-second mark, and
 * its AdsManager carries over as Instance. A splash without an AdsManager still starts without
 * error, and Play shows the loading screen that loads the level.
 */
using lansaLor.Ads;
using StandIn;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSecondsAndKeepsAdsManager()
	{
		Host.Load("Splash");
		AdsManager ads = Object.FindObjectOfType<AdsManager>();
		Host.Run(1.9f);
		Assert.Equal("Splash", Host.Scene);
		// Before the scene changes, the manager holds the splash's own canvas.
		Assert.Equal(GameObject.Find("Canvas"), ads.CanvasObj);

		Host.Run(0.2f);
		Assert.Equal("MainMenu", Host.Scene);
		Assert.True(ads);
		Assert.Same(ads, AdsManager.Instance);
		Host.Run(0.25f);
		float alpha = Find<CanvasGroup>("MainMenu").alpha;
		Assert.InRange(alpha, 0.1f, 0.9f);
		Host.Run(0.5f);
		Assert.Equal(1f, Find<CanvasGroup>("MainMenu").alpha);
		Assert.Equal(0f, Find<CanvasGroup>("Store").alpha);
	}

	[Fact]
	public void SplashWithoutAdsManagerStartsWithoutError()
	{
		Host.Register("NoAds", () => new GameObject("InitializingAds").AddComponent<InitializingAds>());
		Host.Load("NoAds");
		Host.Run(2.1f);
		// With no AdsManager the start logs no error and stays on this scene.
		Assert.Empty(Host.Errors);
		Assert.Equal("NoAds", Host.Scene);
	}

	[Fact]
	public void PlayGameShowsTheLoadingScreenWhichLoadsTheLevel()
	{
		StartGame();
		GameObject.Find("UIManager").SendMessage("PlayGame");
		Assert.NotNull(GameObject.Find("Canvas/Loading(Clone)"));
		Host.Run(0.1f);
		Assert.Equal("AztekGame", Host.Scene);
		Assert.NotNull(GameObject.Find("Terrorist1"));
	}
}
