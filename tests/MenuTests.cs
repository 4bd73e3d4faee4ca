/*
 * Drives the main menu from a fresh install: saved prefs shown at start, bike browsing and buying,
 * level selection, sound, quit dialog, links and the menu camera. Reports from Run list active
 * panel items after "shown:" and clickable buttons after "buttons:", so exact substrings pin down
 * a panel's whole state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartShowsSavedScoreUnlockedLevelsSoundAndBanner()
	{
		// Written before Program.Start, since the menu reads them when it starts.
		PlayerPrefs.SetInt("WinScore", 1500);
		PlayerPrefs.SetInt("Unlocklevels", 3);
		PlayerPrefs.SetInt("Sound", 1);
		Program.Start();
		Run("wait 0.5");
		Assert.True(Shown("MainPanel"));
		Assert.Equal("1500", Text("Score"));
		// Unlocklevels 3 leaves exactly the first three level buttons interactable.
		Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Obj("Level" + i).GetComponent<Button>().interactable));
		Assert.True(Muted());
		Assert.True(Obj("Soundon").activeSelf);
		Assert.Equal(1, Logged("ads: banner 300x250 TopRight shown"));
	}

	[Fact]
	public void BikeBrowsingStaysWithinTheThreeBikes()
	{
		Program.Start();
		// Bike 0 needs no purchase, so only a plain use button appears.
		Assert.Contains("buttons: Prev Next MenuBack use\n", Run("MainMenubtn Play"));
		// A locked bike shows its lock and price and offers use and buy, numbered by bike.
		Assert.Contains("shown: BikeSelectionPanel lock1 price1\nbuttons: Prev Next MenuBack use 1 buy 1", Run("MainMenubtn Next"));
		Assert.Contains("shown: BikeSelectionPanel lock2 price2\nbuttons: Prev Next MenuBack use 2 buy 2", Run("MainMenubtn Next", "MainMenubtn Next"));
		// Browsing clamps at both ends: Next stays on bike 2 and Prev on bike 0, so Prev Prev Next
		// ends on bike 1.
		Assert.Contains("bike: bike2", Run("MainMenubtn Next"));
		Assert.Contains("bike: bike1", Run("MainMenubtn Prev"));
		Assert.Contains("bike: bike1", Run("MainMenubtn Prev", "MainMenubtn Prev", "MainMenubtn Next"));
		Run("MainMenubtn MenuBack");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("BikeSelectionPanel"));
		Assert.Equal(2, Logged("ads: banner 300x250 TopRight shown"));
		// Reopening browsing starts again at bike 0; each opening logs the bottom banner.
		Assert.Contains("bike: bike0", Run("MainMenubtn Play"));
		Assert.Equal(2, Logged("ads: banner 320x50 BottomLeft shown"));
	}

	[Fact]
	public void BuyingTakesCoinsOrShowsNotEnoughForASecond()
	{
		PlayerPrefs.SetInt("WinScore", 1500);
		Program.Start();
		// Bike 2 costs more than 1500, so the buy fails, the score stays and the warning shows for
		// under 1.1 seconds.
		Run("MainMenubtn Play", "MainMenubtn Next", "MainMenubtn Next", "MainMenubtn buycar2");
		Assert.True(Shown("NotEnoughCoins"));
		Assert.Equal(1500, PlayerPrefs.GetInt("WinScore"));
		Run("wait 1.1");
		Assert.False(Shown("NotEnoughCoins"));
		// Bike 1 costs 1000 (1500 to 500); once bought, its lock, price and buy button go.
		Assert.Contains("shown: BikeSelectionPanel\nbuttons: Prev Next MenuBack use 1\n", Run("MainMenubtn Prev", "MainMenubtn buycar1"));
		Assert.Equal(500, PlayerPrefs.GetInt("WinScore"));
		PlayerPrefs.SetInt("WinScore", 2000);
		Assert.Contains("shown: BikeSelectionPanel\nbuttons: Prev Next MenuBack use 2\n", Run("MainMenubtn Next", "MainMenubtn buycar2"));
		// Bike 2 costs all 2000, and carbuy2 is set to 2.
		Assert.Equal(0, PlayerPrefs.GetInt("WinScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("carbuy2"));
	}

	[Fact]
	public void UsingABikeStoresItAndOpensLevelSelection()
	{
		Program.Start();
		Run("MainMenubtn Play", "MainMenubtn Next", "MainMenubtn usecar1");
		Assert.Equal(1, PlayerPrefs.GetInt("carbuy"));
		Assert.True(Shown("LevelSelectionPanel"));
		Run("MainMenubtn CarselectionBack");
		Assert.True(Shown("BikeSelectionPanel"));
		Assert.False(Shown("LevelSelectionPanel"));
		Run("MainMenubtn Next", "MainMenubtn usecar2");
		Assert.Equal(2, PlayerPrefs.GetInt("carbuy"));
	}

	[Fact]
	public void LevelSelectionShowsLoadingThenLoadsTheLevelAfterOneSecond()
	{
		Program.Start();
		// Loading at 0.9 seconds, level at 1.1 with the menu gone: the load comes one second after
		// selection.
		Run("MainMenubtn Play", "MainMenubtn use", "Levelselection 1", "wait 0.9");
		Assert.True(Shown("LoadingPanel"));
		Run("wait 0.2");
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("Level1"));
		Assert.Equal(1, Logged("analytics: LevelStart 1"));
	}

	[Fact]
	public void SoundSettingMutesTheMusicAcrossScenes()
	{
		Program.Start();
		Run("wait 0.5", "MainMenubtn Setting", "MainMenubtn SoundOff");
		Assert.True(Muted());
		Assert.True(Obj("ClickSound").GetComponent<AudioSource>().mute);
		Run("MainMenubtn SoundOn");
		Assert.False(Muted());
		Run("MainMenubtn SoundOff", "MainMenubtn Crossstting");
		Assert.True(Shown("MainPanel"));
		SoundManager music = SoundManager.instance;
		ToLevel(1);
		// The same SoundManager survives the scene change, so the mute carries into the level.
		Assert.Same(music, SoundManager.instance);
		Assert.True(Muted());
	}

	[Fact]
	public void QuitDialogOpensOnEscapeClosesOnCrossAndQuitsOnTick()
	{
		Program.Start();
		Run("key Escape");
		Assert.True(Shown("QuitPanel"));
		Assert.False(Shown("MainPanel"));
		Run("MainMenubtn Cross");
		Assert.True(Shown("MainPanel"));
		Run("key Escape", "MainMenubtn Tick");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Program.Start();
		Run("MainMenubtn RateUs", "MainMenubtn MoreGames", "MainMenubtn PrivacyPolicy");
		Assert.Equal(3, Logged("OpenURL \"\""));
	}

	[Fact]
	public void MenuCameraSpinsThenEasesToItsTargetAndShowsTheDriver()
	{
		Program.Start();
		Transform camera = Obj("MenuCamera").transform;
		Vector3 start = camera.position;
		Quaternion cylinder = Obj("Cylinder").transform.rotation;
		Quaternion tyre = Obj("Tyre").transform.rotation;
		// At 0.25 seconds the tyre has turned 180 degrees about x; at 1 second the cylinder has
		// turned 36 degrees about y while the camera has not moved.
		Run("wait 0.25");
		Assert.True(Same(tyre * Quaternion.Euler(180f, 0f, 0f), Obj("Tyre").transform.rotation));
		Run("wait 0.75");
		Assert.True(Same(cylinder * Quaternion.Euler(0f, 36f, 0f), Obj("Cylinder").transform.rotation));
		Assert.Equal(start, camera.position);
		Run("wait 5");
		// After 6 seconds the camera sits behind its target on z, eased close but not arrived.
		float gap = (camera.position - Obj("CameraTarget").transform.position).z;
		Assert.InRange(gap, -3.9f, -0.1f);
		Assert.False(Shown("Driver2"));
		Run("wait 7");
		Assert.True(Shown("Driver2"));
	}
}
