/*
 * Plays levels through text commands and checks what a player would see: panels, timer text, saved
 * prefs, time scale and counted log lines. Each fact starts from the fresh install the Play
 * constructor builds, usually reaches a level through ToLevel, then sends trigger, collide, wait
 * and button commands. Logged counts everything since the test began, menu included, so its
 * numbers are running totals.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// Unity names an instantiated copy after its prefab plus "(Clone)", so this finds the spawned
	/// checkpoint particles.
	/// </summary>
	private const string Clone = "CheckpointParticles(Clone)";

	private static void PassAllCheckpoints()
	{
		Run("trigger Bike Checkpoint1", "trigger Bike Checkpoint2", "trigger Bike Checkpoint3");
	}

	[Fact]
	public void LevelStartSetsBikeLayoutTimeAndPanels()
	{
		PlayerPrefs.SetInt("Unlocklevels", 3);
		Program.Start();
		// Play, Next and usecar1 pick bike 1; 1.1 seconds passes the one-second load delay but not
		// the intro.
		Run("MainMenubtn Play", "MainMenubtn Next", "MainMenubtn usecar1", "Levelselection 3", "wait 1.1");
		Assert.Equal("bike1", GameManager._instance.bikeMaterial.mainTexture.name);
		Assert.Equal(new[] { "Level3" }, Enumerable.Range(1, 10).Select(i => "Level" + i).Where(Shown));
		Assert.Equal("2:19", Text("Timer"));
		Assert.True(Shown("IntroPanel"));
		Assert.False(Shown("Bike"));
		Run("wait 2");
		Assert.True(Shown("PlayPanel"));
		Assert.True(Shown("Bike"));
		Assert.False(Shown("IntroPanel"));
		Assert.Equal(1, Logged("analytics: LevelStart 3"));
		Assert.Equal(1, Logged("ads: banner 300x60 TopRight shown"));
	}

	[Fact]
	public void CountdownFailsOnceAtZero()
	{
		PlayerPrefs.SetInt("Unlocklevels", 3);
		ToLevel(3);
		// ToLevel already waited 3.5 seconds, so zero falls between 138.5 and 141.5 seconds after
		// selection; the last 20 seconds check it fails only once.
		Run("wait 135");
		Assert.False(Shown("FailPanel"));
		Run("wait 3");
		Assert.True(Shown("FailPanel"));
		Assert.False(Shown("Bike"));
		Run("wait 20");
		Assert.Equal(1, Logged("analytics: LevelFail 3"));
	}

	[Fact]
	public void CheckpointsAreTakenInNameOrderWithTheArrowOnTheNext()
	{
		ToLevel(1);
		Transform arrow = Obj("Arrow").transform;
		// Same compares by dot product, so a quaternion and its negation count as one rotation.
		Assert.True(Same(Quaternion.LookRotation(Obj("Checkpoint1").transform.position - arrow.position), arrow.rotation));
		// Out of order the trigger meets nothing, since only the next checkpoint's BoxCollider
		// stays enabled.
		Assert.StartsWith("no contact", Run("trigger Bike Checkpoint2"));
		Run("trigger Bike Checkpoint1");
		Assert.False(Shown("Checkpoint1"));
		Assert.Equal(10, PlayerPrefs.GetInt("WinScore"));
		Assert.Equal(Obj("Checkpoint1").transform.position, Obj(Clone).transform.position);
		Assert.True(Same(Quaternion.LookRotation(Obj("Checkpoint2").transform.position - arrow.position), arrow.rotation));
		Assert.True(Obj("Checkpoint2").GetComponent<BoxCollider>().enabled);
		Assert.False(Obj("Checkpoint3").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void WinPaysUnlocksTheNextLevelOnceAndShowsItInTheMenu()
	{
		ToLevel(1);
		// Off the bike, the arrow goes on flagging the win while the win panel shows.
		Obj("Arrow").transform.parent = null;
		PassAllCheckpoints();
		Assert.True(Shown("WinPanel"));
		Assert.False(Shown("Bike"));
		Assert.Equal(0.0001f, Time.timeScale);
		Run("wait 15");
		// Each pass pays 1030; the replay below reaches 2060 while Unlocklevels stays 2, so the
		// payout repeats but the unlock does not.
		Assert.Equal(1030, PlayerPrefs.GetInt("WinScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("Unlocklevels"));
		Assert.Equal(2, Logged("ads: interstitial shown"));
		// With two levels unlocked, the report puts Level3 in parentheses.
		Assert.Contains(" Level1 Level2 (Level3) ", Run("gameplaybtn Next"));
		Assert.True(Shown("LevelSelectionPanel"));
		Run("Levelselection 1", "wait 3.5");
		PassAllCheckpoints();
		Assert.Equal(2, PlayerPrefs.GetInt("Unlocklevels"));
		Assert.Equal(2060, PlayerPrefs.GetInt("WinScore"));
	}

	[Fact]
	public void SixthBarrierHitOrLevelFailTouchFailsTheLevel()
	{
		ToLevel(1);
		// Five hits are tolerated; the sixth fails the level, and a seventh meets nothing with the
		// bike hidden.
		Run(Enumerable.Repeat("collide Bike Barrier", 5).ToArray());
		Assert.False(Shown("FailPanel"));
		Run("collide Bike Barrier");
		Assert.True(Shown("FailPanel"));
		Assert.StartsWith("no contact", Run("collide Bike Barrier"));
		Assert.Equal(1, Logged("analytics: LevelFail 1"));
		Run("gameplaybtn Restart", "wait 3.5", "collide Bike LevelFail");
		Assert.True(Shown("FailPanel"));
	}

	[Fact]
	public void DoorlockOpensTheDoors()
	{
		ToLevel(1);
		Run("trigger Bike Doorlock");
		Assert.True(new[] { "Door1", "Door2", "Door3" }.All(Shown));
		Assert.False(Shown("Gear"));
		Assert.False(Shown("Doorlock"));
		Assert.False(Shown("AudienceOut"));
		Assert.True(Obj("Audience").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void PauseSlowsTimeAfterHalfASecondAndResumeRestoresIt()
	{
		ToLevel(1);
		// At 0.4 seconds the panel is up but time runs at full speed; after the half second the
		// timer text holds.
		Run("gameplaybtn pause", "wait 0.4");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Run("wait 0.2");
		string timer = Text("Timer");
		Run("wait 5");
		Assert.Equal(timer, Text("Timer"));
		Run("gameplaybtn Resume", "wait 2");
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(timer, Text("Timer"));
		int pauseBanners = Logged("ads: banner 300x250 TopRight shown");
		Run("gameplaybtn pause", "wait 0.2", "gameplaybtn Resume", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		// One small banner at level start and one per Resume; the second pause adds one large
		// banner.
		Assert.Equal(3, Logged("ads: banner 300x60 TopRight shown"));
		Assert.Equal(pauseBanners + 1, Logged("ads: banner 300x250 TopRight shown"));
	}

	[Fact]
	public void RestartReplaysTheLevelAndClosbtnGivesLevelOneNinetySeconds()
	{
		ToLevel(1);
		// Level 1 then shows 1:30, while Restart from the pause panel brings back 3:20 at normal
		// time.
		Run("gameplaybtn closbtn");
		Assert.Equal("1:30", Text("Timer"));
		Run("gameplaybtn pause", "gameplaybtn Restart");
		Assert.True(Shown("IntroPanel"));
		Assert.True(Shown("Level1"));
		Assert.Equal("3:20", Text("Timer"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HomeShowsTheMenuAfterItsLoadingPanel()
	{
		ToLevel(1);
		// The loading panel and quit log come at once; the menu and a third interstitial only
		// after the wait.
		Run("gameplaybtn pause", "gameplaybtn Home");
		Assert.True(Shown("LoadingPanel"));
		Assert.Equal(1, Logged("analytics: LevelQuit 1"));
		Assert.Equal(2, Logged("ads: interstitial shown"));
		Run("wait 5");
		Assert.Equal(3, Logged("ads: interstitial shown"));
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("LoadingPanel"));
	}

	[Fact]
	public void HelicopterStopsInItsZone()
	{
		ToLevel(1);
		Transform helicopter = Obj("Helicopter").transform;
		Vector3 before = helicopter.position;
		Run("wait 1");
		Assert.NotEqual(before, helicopter.position);
		// Before the zone the splineMove moves the helicopter; after it, the helicopter holds
		// still for 2 seconds.
		Run("trigger Helicopter HeliZone");
		before = helicopter.position;
		Run("wait 2");
		Assert.Equal(before, helicopter.position);
	}
}
