using System;
using System.Reflection;
using lansaLor.Ads;
using StandIn;
using UnityEngine;
using Xunit;

// The stand-in world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh world with the example's scenes, as a new run of the game would, and
/// fails it if the game logged an error or an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		typeof(LorroFenSdkManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(LorroFenAdManager).GetField("wentToBackground", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(AdsManager).GetField("itemPurchasedCallBack", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		LorroFenSdkManager.ENABLE = true;
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
		Scenes.Register();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	/// <summary>Splash, then the main menu once the loading screen has run.</summary>
	protected static void StartGame()
	{
		Host.Load("Splash");
		Host.Run(3f);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
