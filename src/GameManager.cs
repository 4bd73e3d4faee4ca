/*
 * Runs one level: on start it applies the chosen bike texture, turns on the level picked in the
 * main menu, sets its time limit and starts a coroutine that restarts itself. That coroutine
 * counts the timer down and reacts to the iswin and isfailed flags. arrowrotate and
 * triggercheckpoint set those flags from outside. On a win or fail it shows the matching panel,
 * saves progress and score in PlayerPrefs and shows ads. UI buttons call gameplaybtn to pause,
 * resume, restart or return to the menu, and banners are destroyed and rebuilt around each panel
 * change.
 */
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Panels by index, as used here: 0 on win, 1 on fail, 2 on pause, 3 hidden and 4 shown when
	/// the intro ends.
	/// </summary>
	public GameObject[] gmpanels;

	public GameObject LevelsDesign;

	public GameObject playercar;

	public bool iswin;

	public bool isfailed;

	private float timeperlevels;

	public Text timerText;

	public static GameManager _instance;

	private GameObject ctrlHub;

	private controlHub outsideControls;

	public Text winscore;

	private bool canShowEndAd;

	private bool canShowPauseAd;

	public MeshRenderer[] meh;

	private AudioSource music;

	public Material bikeMaterial;

	public Texture[] bikeTexture;

	BannerView bannerGamePlay;

	BannerView bannerPause;

	InterstitialAd intVideo;

	string bannerId;

	string videoId;

	/// <summary>
	/// These latches keep the timeout fail and the win block to a single run each, since the
	/// coroutine repeats continuously.
	/// </summary>
	bool callFailOnce;

	bool callWinOnce;

	bool isPause;

	private void Awake()
	{
		GameManager._instance = this;
	}

	private void Start()
	{
		this.ctrlHub = GameObject.Find("gameScenario");
		this.outsideControls = this.ctrlHub.GetComponent<controlHub>();
		base.Invoke("hideIntroPanel", 2f);
		this.canShowEndAd = true;
		this.canShowPauseAd = true;
		// carbuy 0, 1 or 2 picks the matching texture for the shared bike material; any other
		// value leaves the material as it was.
		if (PlayerPrefs.GetInt("carbuy") == 0)
		{
			this.bikeMaterial.mainTexture = this.bikeTexture[0];
		}
		if (PlayerPrefs.GetInt("carbuy") == 1)
		{
			this.bikeMaterial.mainTexture = this.bikeTexture[1];
		}
		if (PlayerPrefs.GetInt("carbuy") == 2)
		{
			this.bikeMaterial.mainTexture = this.bikeTexture[2];
		}
		if (!PlayerPrefs.HasKey("Unlocklevels"))
		{
			PlayerPrefs.SetInt("Unlocklevels", 1);
		}
		// Level n turns on child n-1 of LevelsDesign, e.g. level 3 enables child 2.
		this.LevelsDesign.gameObject.transform.GetChild(MainMenuScripts._instance.levelSelbtnnumber - 1).gameObject.SetActive(true);
		// A level outside 1 to 10 leaves the limit at 0, so the first update marks the level
		// failed.
		switch (MainMenuScripts._instance.levelSelbtnnumber)
		{
		case 1:
			this.timeperlevels = 200f;
			break;
		case 2:
			this.timeperlevels = 160f;
			break;
		case 3:
			this.timeperlevels = 140f;
			break;
		case 4:
			this.timeperlevels = 160f;
			break;
		case 5:
			this.timeperlevels = 160f;
			break;
		case 6:
			this.timeperlevels = 160f;
			break;
		case 7:
			this.timeperlevels = 140f;
			break;
		case 8:
			this.timeperlevels = 160f;
			break;
		case 9:
			this.timeperlevels = 160f;
			break;
		case 10:
			this.timeperlevels = 180f;
			break;
		}
		Invoke("checkMusicCondition", 0.1f);
		StartCoroutine(this.updateRoutine());

		initializeAds();

		AnalyticsEvent.LevelStart(MainMenuScripts._instance.levelSelbtnnumber);
	}

	void initializeAds()
	{
		bannerId = "YOUR_ADMOB_BANNER_ID";
		videoId = "YOUR_ADMOB_INTERSTITIAL_ID";
		bannerGamePlay = new BannerView(bannerId, new AdSize(300, 60), AdPosition.TopRight);
		bannerGamePlay.LoadAd(getAdRequest());
		bannerGamePlay.Show();

		intVideo = new InterstitialAd(videoId);
		intVideo.LoadAd(getAdRequest());

		// The pause banner is only built here; it is loaded and shown when the pause, win or fail
		// panel appears.
		bannerPause = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
	}

	AdRequest getAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	/// <summary>
	/// Sound 0 unmutes and enables the shared music source; any other value mutes it.
	/// </summary>
	private void checkMusicCondition()
	{
		this.music = SoundManager.instance.gameObject.GetComponent<AudioSource>();
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			this.music.enabled = true;
			this.music.mute = false;
		}
		else
		{
			this.music.mute = true;
		}
	}

	public void hideIntroPanel()
	{
		this.gmpanels[3].SetActive(false);
		this.gmpanels[4].SetActive(true);
		this.playercar.SetActive(true);
	}

	private IEnumerator updateRoutine()
	{
		this.winscore.text = PlayerPrefs.GetInt("WinScore").ToString();
		// Shown as m:ss, e.g. 160 seconds gives 2 minutes and 40 seconds, printed 2:40.
		int minutes = Mathf.FloorToInt(this.timeperlevels / 60f);
		int seconds = Mathf.FloorToInt(this.timeperlevels - minutes * 60);
		this.timerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);
		// While timestop is 1 the timer is frozen; the win block sets it back to 0.
		if (PlayerPrefs.GetInt("timestop") == 1)
		{
			MonoBehaviour.print("timestop");
		}
		else if (this.timeperlevels > 0f && !callFailOnce)
		{
			// Clamped so a later run sees exactly 0 and takes the fail branch.
			this.timeperlevels = Mathf.Max(this.timeperlevels - Time.deltaTime, 0f);
		}
		else if (this.timeperlevels <= 0f && !callFailOnce)
		{
			this.iswin = false;
			this.isfailed = true;

			callFailOnce = true;
		}	


		if (this.iswin && !this.isfailed && !callWinOnce)
		{
			callWinOnce = true;
			this.gmpanels[0].SetActive(true);
			this.playercar.gameObject.GetComponent<AudioSource>().enabled = false;
			// Unlocks the next level only when the player beats the highest unlocked one, e.g.
			// Unlocklevels 3 and level 3 gives 4, while replaying level 2 leaves 3.
			if (MainMenuScripts._instance.levelSelbtnnumber == PlayerPrefs.GetInt("Unlocklevels"))
			{
				PlayerPrefs.SetInt("Unlocklevels", PlayerPrefs.GetInt("Unlocklevels") + 1);
			}
			PlayerPrefs.SetInt("WinScore", PlayerPrefs.GetInt("WinScore") + 1000);
			this.playercar.SetActive(false);
			Time.timeScale = 0.0001f;
			PlayerPrefs.SetInt("timestop", 0);

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();

			// canShowEndAd is cleared once a full-screen ad shows, so later wins in this scene get
			// only the banner.
			if (canShowEndAd)
			{
                bannerPause.LoadAd(getAdRequest());
                bannerPause.Show();

                if (Advertisement.IsReady())
				{
					Advertisement.Show();
					canShowEndAd = false;
                }
				else if (intVideo.IsLoaded())
				{
					intVideo.Show();
					intVideo.LoadAd(getAdRequest());
					canShowEndAd = false;
				}
			}
			// Cleared as well, but arrowrotate sets it again each frame while all checkpoints are
			// passed, so callWinOnce keeps the win block to one run.
			this.iswin = false;
			AnalyticsEvent.LevelComplete(MainMenuScripts._instance.levelSelbtnnumber);
		}
		// isfailed is cleared here, so this block runs once for each time another script sets the
		// flag.
		if (this.isfailed && !this.iswin)
		{
			this.isfailed = false;
			this.gmpanels[1].SetActive(true);
			this.playercar.gameObject.GetComponent<AudioSource>().enabled = false;
			base.Invoke("slowTime", 0.5f);
			this.playercar.SetActive(false);

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();

			bannerPause.LoadAd(getAdRequest());
			bannerPause.Show();
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
				canShowEndAd = false;
			}
			else if (intVideo.IsLoaded())
			{
				intVideo.Show();
				intVideo.LoadAd(getAdRequest());
					canShowEndAd = false;
			}
			AnalyticsEvent.LevelFail(MainMenuScripts._instance.levelSelbtnnumber);
		}
		// Each run waits briefly, starts a fresh copy of this coroutine and ends, which makes it
		// loop for the life of the object.
		yield return new WaitForSeconds(0.001f);
		base.StartCoroutine(this.updateRoutine());
		yield break;
	}

	public void slowTime()
	{
		Time.timeScale = 0.0001f;
	}

	public void gameplaybtn(string gmbtn)
	{
		switch (gmbtn)
		{
		case "Home":
			this.outsideControls.reverse = false;
			Time.timeScale = 1f;
			// ishome and isnext are read and cleared by MainMenuScripts.Start in scene 0 to pick
			// which menu panel opens.
			PlayerPrefs.SetInt("ishome", 1);
			SoundManager.instance.gameObject.GetComponent<AudioSource>().enabled = true;

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();
			bannerPause.Hide();
			bannerPause.Destroy();
			// A quit is logged only when leaving from the pause state.
			if (isPause)
                AnalyticsEvent.LevelQuit(MainMenuScripts._instance.levelSelbtnnumber);
			Application.LoadLevel(0);
			break;
		case "Next":
			this.outsideControls.reverse = false;
			Time.timeScale = 1f;
			PlayerPrefs.SetInt("isnext", 1);
			Application.LoadLevel(0);

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();
			bannerPause.Hide();
			bannerPause.Destroy();
			break;
		case "Resume":
			isPause = false;
			this.gmpanels[2].SetActive(false);
			this.playercar.gameObject.GetComponent<AudioSource>().enabled = true;
			// Cancels a slowdown still pending from a pause less than 0.5 seconds ago, so it
			// cannot freeze the resumed game.
			CancelInvoke("slowTime");
			Time.timeScale = 1f;
			bannerPause.Hide();
			bannerPause.Destroy();
			// A destroyed banner cannot show again, so each is made anew for its next show.
			bannerPause = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);

			bannerGamePlay.LoadAd(getAdRequest());
			bannerGamePlay.Show();
			break;
		case "closbtn":
			if (MainMenuScripts._instance.levelSelbtnnumber == 1)
			{
				// Only level 1 has its remaining time reset, to 90 seconds.
				this.timeperlevels = 90f;
			}
			Time.timeScale = 1f;
			break;
		case "Restart":
			Time.timeScale = 1f;
			this.outsideControls.reverse = false;

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();
			bannerPause.Hide();
			bannerPause.Destroy();
			// Scene 1 is the gameplay scene, reloaded from scratch; the menu's loading step opens
			// it the same way.
			Application.LoadLevel(1);
			break;
		case "pause":
			isPause = true;
			this.gmpanels[2].SetActive(true);
			this.playercar.gameObject.GetComponent<AudioSource>().enabled = false;
			base.Invoke("slowTime", 0.5f);

			bannerGamePlay.Hide();
			bannerGamePlay.Destroy();
			// Rebuilt now because Resume loads and shows this banner again.
			bannerGamePlay = new BannerView(bannerId, new AdSize(300, 60), AdPosition.TopRight);

			bannerPause.LoadAd(getAdRequest());
			bannerPause.Show();

			if (Advertisement.IsReady())
			{
				Advertisement.Show();
				canShowPauseAd = false;
			}
			else if (intVideo.IsLoaded())
			{
				intVideo.Show();
				intVideo.LoadAd(getAdRequest());
				canShowPauseAd = false;
			}					
			break;
		}
	}
}
