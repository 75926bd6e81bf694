/*
 * Plays the level from the main menu's Play and checks the HUD, the weapon unlocks read from saved
 * flags, the enemies' patrol, alerts, shooting and hit reactions, and how the level is won or
 * lost. Each test reaches the level through PlayLevel, which also stores the player's weapons in a
 * static field that Slot reads, so Slot only works after PlayLevel. Time moves only through
 * Host.Run, so the waits in a test choose which stage of a timed behaviour is checked. Saved flags
 * are written before PlayLevel so the level reads them when it starts.
 */
using lansaLor;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Each PlayLevel call sets this again, so it always holds the weapons of the level loaded
	/// last.
	/// </summary>
	static PlayerWeapons weapons;

	/// <summary>From the main menu's Play, as a player starts the level.</summary>
	static void PlayLevel()
	{
		StartGame();
		GameObject.Find("UIManager").SendMessage("PlayGame");
		// One short step lets the level scene start before its objects are looked up.
		Host.Run(0.05f);
		weapons = Object.FindObjectOfType<PlayerWeapons>();
	}

	/// <summary>
	/// Slots follow the weapon order. Slot 0 is owned from the start, the MP5 is slot 4 and the
	/// AK47 slot 5, as the tests below expect.
	/// </summary>
	static WeaponBehavior Slot(int index)
	{
		return weapons.weaponOrder[index].GetComponent<WeaponBehavior>();
	}

	static void Hit(string part, float damage)
	{
		Program.Hit(GameObject.Find(part), damage);
	}

	[Fact]
	public void HudShowsBannerAmmoIconAndAppliesSavedUnlocksAfterThreeSeconds()
	{
		// The flags are written before PlayLevel. The unlocks they give appear only after three
		// more seconds, and the MP5 slot is still empty right after loading.
		PlayerPrefs.SetInt("MP5", 1);
		PlayerPrefs.SetInt("Grenades", 1);
		PlayLevel();
		Assert.Contains("ShowBanner(48, main)", NativeSdk.Calls);
		Assert.Equal("icon_Pistol", Find<Image>("WeaponIcon").overrideSprite.name);
		// After the clip is changed, one step lets the HUD rewrite its ammo text, which starts
		// with the clip count.
		Slot(0).bulletsLeft = 11;
		Host.Run(0.05f);
		Assert.Equal("11/48", Find<Text>("Ammo").text);
		Assert.False(Slot(4).haveWeapon);

		Host.Run(3f);
		Assert.True(Slot(4).haveWeapon);
		// An unlocked MP5 comes with an empty clip and a full reserve, and the Grenades flag gives
		// five grenades and keeps the button shown.
		Assert.Equal(0, Slot(4).bulletsLeft);
		Assert.Equal(Slot(4).maxAmmo, Slot(4).ammo);
		Assert.Equal(5, weapons.GrenadeWeaponBehaviorComponent.ammo);
		Assert.Equal("5", Find<Text>("Grenades").text);
		Assert.True(GameObject.Find("GrenadeButton"));
	}

	[Fact]
	public void EachSavedFlagUnlocksItsOwnSlotAndNoGrenadeHidesTheButton()
	{
		foreach (string flag in new[] { "Shotgun", "AK47", "M4Rifle", "SniperRifle" })
			PlayerPrefs.SetInt(flag, 1);
		PlayLevel();
		Host.Run(3.1f);
		// The four flags together with slot 0 fill slots 0, 3, 5, 6 and 7. Slots 1, 2 and the
		// MP5's slot 4 stay empty.
		Assert.Equal(new[] { true, false, false, true, false, true, true, true }, System.Array.ConvertAll(weapons.weaponOrder, w => w.GetComponent<WeaponBehavior>().haveWeapon));
		Assert.False(GameObject.Find("GrenadeButton"));
	}

	[Fact]
	public void UnlockAllGunsOwnsSlotsOneToSevenButNotTheGrenade()
	{
		PlayerPrefs.SetInt("UnlockAllGuns", 1);
		PlayLevel();
		Host.Run(3.1f);
		// UnlockAllGuns fills slots 1 to 7 with full reserves. The grenade is a separate component
		// and stays locked.
		for (int i = 1; i < 8; i++)
			Assert.True(Slot(i).haveWeapon && Slot(i).ammo == Slot(i).maxAmmo);
		Assert.False(weapons.GrenadeWeaponBehaviorComponent.haveWeapon);
	}

	[Fact]
	public void SetWeaponSelectsTheWeaponOneSecondLaterWithAnEmptyClip()
	{
		PlayLevel();
		GunDataManager hud = Find<GunDataManager>("HUD");
		// setWeapon waits about a second. At 0.9s the slot 0 pistol is still current; by 1.1s slot
		// 5 is selected with an empty clip and 90 in reserve.
		hud.setWeapon(5, 90);
		Host.Run(0.9f);
		Assert.Equal(0, weapons.currentWeapon);
		Host.Run(0.2f);
		Assert.Equal(5, weapons.currentWeapon);
		Assert.Equal(0, Slot(5).bulletsLeft);
		Assert.Equal(90, Slot(5).ammo);
		Assert.Equal("icon_AK47", Find<Image>("WeaponIcon").overrideSprite.name);
		Assert.Equal("0/48", Find<Text>("Ammo").text);
	}

	[Fact]
	public void GuiShowsTheControlsAndTheEnemies()
	{
		PlayLevel();
		// Terrorist2 is switched off first, so the check proves that the gui message brings it
		// back. GameObject.Find returns only active objects.
		GameObject.Find("Terrorist2").SetActive(false);
		GameObject.Find("HUD").SendMessage("gui");
		Assert.True(GameObject.Find("Controls"));
		Assert.True(GameObject.Find("Terrorist2"));
	}

	[Fact]
	public void VideoTasksCreatesTheAdsCounterOnceAndReadsIt()
	{
		PlayLevel();
		// The -1 default tells an absent key from a stored zero, so this proves that the first run
		// writes the counter.
		Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter", -1));
		PlayerPrefs.SetInt("AdsCounter", 4);
		// A second PlayLevel in the same test keeps PlayerPrefs, so the value set here is the one
		// read back.
		PlayLevel();
		Assert.Equal(4, Find<VideoTasks>("HUD").counterValue);
	}

	[Fact]
	public void AFollowerSeesThePlayerRunsAtHimAndShoots()
	{
		PlayLevel();
		TerroristAI enemy = Find<TerroristAI>("Terrorist1");
		FPSPlayer player = Object.FindObjectOfType<FPSPlayer>();
		// Terrorist1 is alerted from the start. Within two seconds it is under 8 units from the
		// player, and within five it has hurt him.
		Assert.True(enemy.isAlerted);
		Assert.Contains(Host.Log, l => l.StartsWith("Terrorist1 plays alert_"));
		Host.Run(2f);
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 8f);
		Host.Run(3f);
		Assert.True(player.hitPoints < 100f);
		// The damage taken is a whole multiple of PlayerDamageApply, so every shot that lands
		// costs the same amount.
		Assert.Equal(0f, (100f - player.hitPoints) % enemy.PlayerDamageApply);
		Assert.Contains("Terrorist1 plays ak47_fire", Host.Log);
		Assert.NotNull(GameObject.Find("BulletEffect(Clone)"));
	}

	[Fact]
	public void AWalkerWaitsAtItsWaypointThenWalksToTheNext()
	{
		PlayLevel();
		TerroristAI walker = Find<TerroristAI>("Terrorist2");
		Host.Run(1.5f);
		// Terrorist2 holds its spawn point at x = 12 for 1.5s and then walks toward lower x
		// without being alerted. indexOfPosition 1 is the waypoint it is heading for.
		Assert.Equal(new Vector3(12f, 0f, 0f), walker.transform.position);
		Host.Run(1.5f);
		Assert.False(walker.isAlerted);
		Assert.InRange(walker.transform.position.x, 10.2f, 11f);
		Assert.Equal(1, walker.indexOfPosition);
	}

	[Fact]
	public void AWaypointShooterShootsAtEachWaypointThenRunsToTheNextWrapping()
	{
		PlayLevel();
		TerroristAI walker = Find<TerroristAI>("Terrorist2");
		// Terrorist1 is frozen so that its shots do not disturb the timing of Terrorist2's route.
		Find<TerroristAI>("Terrorist1").setFreez(true);
		walker.setAlert();
		Host.Run(3.05f);
		Assert.Equal(1, walker.indexOfPosition);
		Host.Run(0.5f);
		Assert.True(walker.transform.position.x < 12f);
		Host.Run(8f);
		// The index goes 1, then 2, then back to 0, so the route wraps after its third waypoint.
		Assert.Equal(2, walker.indexOfPosition);
		Host.Run(6f);
		Assert.Equal(0, walker.indexOfPosition);
	}

	[Fact]
	public void BulletEffectsGoAfterTheirTime()
	{
		PlayLevel();
		Host.Run(5f);
		int shots = Host.Log.FindAll(l => l.EndsWith("ak47_fire")).Count;
		// More than four shots are fired in five seconds, yet at most four effects are alive, so
		// the earlier ones have removed themselves.
		Assert.InRange(Object.FindObjectsOfType<destroyedTimer>().Length, 1, 4);
		Assert.True(shots > 4);
	}

	[Fact]
	public void ABodyHitHurtsAndPlaysAHitReactionAndAHeadHitKills()
	{
		PlayLevel();
		TerroristAI enemy = Find<TerroristAI>("Terrorist2");
		Hit("Terrorist2/Body", 30f);
		// A body hit takes its damage from 100 (100 - 30 = 70), alerts the enemy and starts one of
		// three hit states.
		Assert.Equal(70f, enemy.Health);
		Assert.True(enemy.isAlerted);
		Assert.Matches("Hitted_[123]", GetState(enemy.animator));

		// A head hit kills even with 1 damage. One short step later the enemy is destroyed, its
		// off-screen marker is removed and the kill is counted.
		Hit("Terrorist2/Head", 1f);
		Assert.True(enemy.isDead);
		Host.Run(0.02f);
		Assert.False(enemy);
		Assert.DoesNotContain(enemy.transform, Object.FindObjectOfType<Greyman.OffScreenIndicator>().targets);
		Assert.Equal(1, GameManager.instance.terroristKills);
		Rigidbody bone = GameObject.Find("DeadBody(Clone)/Hips").GetComponent<Rigidbody>();
		// The spawned body's hips are launched at a speed of 12.5, and the body is gone within
		// three seconds.
		Assert.Equal(12.5f, bone.velocity.magnitude, 3);
		Assert.Contains(Host.Log, l => l.StartsWith("DeadBody(Clone) plays death_"));
		Host.Run(3f);
		Assert.Null(GameObject.Find("DeadBody(Clone)"));
	}

	/// <summary>
	/// Returns the hit state that layer 0 is in, or an empty string when it is in none of the
	/// three.
	/// </summary>
	static string GetState(Animator animator)
	{
		foreach (string state in new[] { "Hitted_1", "Hitted_2", "Hitted_3" })
			if (animator.GetCurrentAnimatorStateInfo(0).IsName(state))
				return state;
		return "";
	}

	[Fact]
	public void AHitReactionHaltsTheEnemyNearItsEnd()
	{
		PlayLevel();
		TerroristAI enemy = Find<TerroristAI>("Terrorist1");
		Host.Run(0.5f);
		Hit("Terrorist1/Body", 10f);
		Host.Run(0.95f);
		// After a body hit at 0.5s, the enemy is stopped 0.95s later: its speed is zero and its
		// position holds over the next step.
		Assert.Equal(0f, enemy.agent.speed);
		Vector3 held = enemy.transform.position;
		Host.Run(0.03f);
		Assert.Equal(held, enemy.transform.position);
	}

	[Fact]
	public void FrozenEnemiesNeitherMoveNorShoot()
	{
		PlayLevel();
		foreach (TerroristAI enemy in Object.FindObjectsOfType<TerroristAI>())
			enemy.setFreez(true);
		Vector3 held = GameObject.Find("Terrorist1").transform.position;
		Host.Run(5f);
		Assert.Equal(held, GameObject.Find("Terrorist1").transform.position);
		Assert.Equal(100f, Object.FindObjectOfType<FPSPlayer>().hitPoints);
	}

	[Fact]
	public void AnEnemyThatCanAlertOthersStartsAlerted()
	{
		// The level is loaded directly, and canAlertOther is set before the first step so the flag
		// is in place when the scene first runs.
		Host.Load("AztekGame");
		Find<TerroristAI>("Terrorist2").canAlertOther = true;
		Host.Run(0.05f);
		Assert.True(Find<TerroristAI>("Terrorist2").isAlerted);
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelWithItsRewardAndUnlocksTheNext()
	{
		PlayLevel();
		Host.Run(5f);
		FPSPlayer player = Object.FindObjectOfType<FPSPlayer>();
		Assert.True(player.hitPoints < 100f);
		Hit("Terrorist1/Head", 30f);
		Host.Run(0.1f);
		// With one of the two enemies dead the level stays in Gameplay, and the second kill
		// completes it at once.
		Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
		Hit("Terrorist2/Head", 30f);
		Assert.Equal(GameState.Completed, GameManager.instance.gameState);
		// 515 is the first-run cash of 15 plus this level's reward of 500, and TotalLevels becomes
		// 2, so level 2 shows white on the menu.
		Assert.Equal(515, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));

		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
		Host.Run(0.1f);
		Assert.Equal(Color.white, Find<Image>("Level2").color);
		Assert.Equal(Color.grey, Find<Image>("Level3").color);
	}

	[Fact]
	public void TheLastLevelUnlocksNothingMore()
	{
		PlayerPrefs.SetInt("TotalLevels", 5);
		PlayLevel();
		// With five levels unlocked the selected index is 4, the last level. Completing it adds
		// the 1500 reward to the starting 15 but leaves TotalLevels at 5.
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
		Hit("Terrorist1/Head", 1f);
		Hit("Terrorist2/Head", 1f);
		Assert.Equal(5, PlayerPrefs.GetInt("TotalLevels"));
		Assert.Equal(15 + 1500, PlayerPrefs.GetInt("TotalCash"));
	}

	[Fact]
	public void ThePlayersDeathFailsTheLevelAndEveryEnemyStopsShooting()
	{
		PlayLevel();
		FPSPlayer player = Object.FindObjectOfType<FPSPlayer>();
		Host.Run(3f);
		// Damage beyond the remaining health leaves hitPoints at 0, not below it.
		player.ApplyDamage(500f, null, false);
		Assert.Equal(0f, player.hitPoints);
		Host.Run(0.05f);
		Assert.Equal(GameState.Failed, GameManager.instance.gameState);
		int shots = Host.Log.FindAll(l => l.EndsWith("ak47_fire")).Count;
		Vector3 held = GameObject.Find("Terrorist1").transform.position;
		Host.Run(3f);
		// After the level fails, the shot count and Terrorist1's position stay the same for three
		// seconds, and it is no longer alerted.
		Assert.Equal(shots, Host.Log.FindAll(l => l.EndsWith("ak47_fire")).Count);
		Assert.Equal(held, GameObject.Find("Terrorist1").transform.position);
		Assert.False(Find<TerroristAI>("Terrorist1").isAlerted);
	}
}
