/*
 * Drives the main menu scene. MainMenubtn switches between six panels, keeps the score display and
 * sound toggles in step with PlayerPrefs, and manages one interstitial and several banners, each
 * destroyed and rebuilt as its panel closes. The bike browser steps camlerpcount1 through 0 to 2,
 * and checkBikeCondition shows the matching texture and buy or use buttons. Buying spends WinScore
 * and records ownership, while using stores carbuy for GameManager. Picking a level stores
 * levelSelbtnnumber, shows the loading panel and loads scene 1 a second later, where GameManager
 * reads that number through the static _instance.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainMenuScripts : MonoBehaviour
{
	/// <summary>
	/// Panels by index, as used here: 0 main, 1 bike selection, 2 level selection, 3 quit prompt, 4
	/// loading, 5 settings.
	/// </summary>
	public GameObject[] Menupanel;

	/// <summary>
	/// Index of the bike being previewed, kept within 0 to 2 by the Prev and Next buttons and reset
	/// to 0 on MenuBack.
	/// </summary>
	public int camlerpcount1;

	public GameObject Soundon;

	public GameObject Soundoff;

	[HideInInspector]
	public int levelSelbtnnumber;

	public GameObject levelselectionactive;

	public static MainMenuScripts _instance;

	
	public AudioSource music;

	public GameObject[] carslectbtn;

	public GameObject lockimg1;

	public GameObject lockimg2;

	public GameObject priceimg1;

	public GameObject priceimg2;

	public GameObject enoughcoinimg;

	public Text winscore;

	/// <summary>
	/// Lets the interstitial at level selection show at most once per load of this scene.
	/// </summary>
	private bool canShowLevelAd;

	public Material bikeMaterial;

	public Texture[] bikeTexture;

	InterstitialAd intVideo;
	BannerView bannerMain;
	BannerView bannerQuit;
	BannerView bannerCarSelection;
	BannerView bannerSettings;
	BannerView bannerLevelSelection;
	BannerView bannerLevelLoading;

	string bannerId;
	string videoId;

	private void Awake()
	{
		MainMenuScripts._instance = this;
	}

	private void Start()
	{

        this.canShowLevelAd = true;

        initializeAds();

        // assignMusicSource runs at 0.01 seconds and checkSoundCondition at 0.2, so the music
        // source is set before it is muted or unmuted.
        Invoke("assignMusicSource", 0.01f);
		// Unlocklevels counts unlocked levels, so 3 makes the first three level buttons
		// interactable; the child count caps the loop.
		for (int i = 0; i < PlayerPrefs.GetInt("Unlocklevels"); i++)
		{
			if (i < this.levelselectionactive.transform.childCount)
			{
				this.levelselectionactive.gameObject.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
			}
		}
		// ishome is set by GameManager's Home button, so returning from a level shows the loading
		// panel, then after 5 seconds the menu and an interstitial, which has had those seconds to
		// load.
		if (PlayerPrefs.GetInt("ishome") == 1)
		{
			PlayerPrefs.SetInt("ishome", 0);
			this.Menupanel[4].SetActive(true);
			this.Menupanel[0].SetActive(false);


			this.canShowLevelAd = false;
			base.Invoke("MenuLoading", 5f);
		}
		this.canShowLevelAd = true;
		// isnext, set by GameManager's Next button, opens level selection directly with its
		// banner; otherwise the main panel opens.
		if (PlayerPrefs.GetInt("isnext") == 1)
		{
			PlayerPrefs.SetInt("isnext", 0);
			this.Menupanel[2].SetActive(true);
			this.Menupanel[0].SetActive(false);

			bannerLevelSelection.LoadAd(getAdRequest());
			bannerLevelSelection.Show();
		}
		else
		{
			this.Menupanel[0].SetActive(true);

			bannerMain.LoadAd(getAdRequest());
			bannerMain.Show();
		}
		base.Invoke("checkSoundCondition", 0.2f);
	}

	AdRequest getAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	void initializeAds()
	{
		// The ads SDK is initialized here; every banner is built now but loads only when its panel
		// shows.
		MobileAds.Initialize("YOUR_ADMOB_APP_ID");
		bannerId = "YOUR_ADMOB_BANNER_ID";
		videoId = "YOUR_ADMOB_INTERSTITIAL_ID";

		intVideo = new InterstitialAd(videoId);
		intVideo.LoadAd(getAdRequest());

		bannerMain = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
		bannerQuit = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
		bannerCarSelection = new BannerView(bannerId, AdSize.Banner, AdPosition.BottomLeft);
		bannerSettings = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
		bannerLevelSelection = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
		bannerLevelLoading = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
	}

	private void assignMusicSource()
	{
		this.winscore.text = PlayerPrefs.GetInt("WinScore").ToString();
		this.music = SoundManager.instance.gameObject.GetComponent<AudioSource>();
	}

	private void checkBikeCondition()
	{
		this.winscore.text = PlayerPrefs.GetInt("WinScore").ToString();
		// Each case sets every bike button and every lock and price image it uses, so the view
		// does not depend on the previous index.
		switch (this.camlerpcount1)
		{
		case 0:
			this.bikeMaterial.mainTexture = this.bikeTexture[0];
			this.carslectbtn[0].SetActive(true);
			this.carslectbtn[1].SetActive(false);
			this.carslectbtn[2].SetActive(false);
			this.carslectbtn[3].SetActive(false);
			this.carslectbtn[4].SetActive(false);
			this.lockimg1.SetActive(false);
			this.lockimg2.SetActive(false);
			this.priceimg1.SetActive(false);
			this.priceimg2.SetActive(false);
			break;
		case 1:
			this.bikeMaterial.mainTexture = this.bikeTexture[1];
			this.carslectbtn[0].SetActive(false);
			this.carslectbtn[1].SetActive(true);
			this.lockimg1.SetActive(true);
			this.lockimg2.SetActive(false);
			this.priceimg1.SetActive(true);
			this.priceimg2.SetActive(false);
			// carbuy1 holds 1 once bike 1 is bought, which hides its lock, its price and
			// carslectbtn[2].
			if (PlayerPrefs.GetInt("carbuy1") == 1)
			{
				this.lockimg1.SetActive(false);
				this.priceimg1.SetActive(false);
				this.carslectbtn[2].SetActive(false);
			}
			else
			{
				this.carslectbtn[2].SetActive(true);
				this.lockimg1.SetActive(true);
			}
			this.carslectbtn[3].SetActive(false);
			this.carslectbtn[4].SetActive(false);
			break;
		case 2:
			this.bikeMaterial.mainTexture = this.bikeTexture[2];
			this.carslectbtn[0].SetActive(false);
			this.carslectbtn[1].SetActive(false);
			this.carslectbtn[2].SetActive(false);
			this.carslectbtn[3].SetActive(true);
			this.lockimg1.SetActive(false);
			this.lockimg2.SetActive(true);
			this.priceimg1.SetActive(false);
			this.priceimg2.SetActive(true);
			// Bike 2's flag is stored as 2, not 1, matching what buycar2 writes.
			if (PlayerPrefs.GetInt("carbuy2") == 2)
			{
				this.carslectbtn[4].SetActive(false);
				this.lockimg2.SetActive(false);
				this.priceimg2.SetActive(false);
			}
			else
			{
				this.carslectbtn[4].SetActive(true);
				this.lockimg2.SetActive(true);
			}
			break;
		}
	}

	private void checkSoundCondition()
	{
		// Sound 0 means unmuted and 1 muted; any other value changes nothing.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			this.music.mute = false;
			this.Soundon.SetActive(false);
			this.Soundoff.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			this.music.mute = true;
			this.Soundon.SetActive(true);
			this.Soundoff.SetActive(false);
		}
	}

	private void Update()
	{
		// GetKey is true on every frame the key is held, so these steps repeat for each of those
		// frames.
		if (Input.GetKey(KeyCode.Escape))
		{
			this.Menupanel[0].SetActive(false);
			this.Menupanel[3].SetActive(true);
			bannerQuit.LoadAd(getAdRequest());
			bannerQuit.Show();
			bannerMain.Hide();
            bannerMain.Destroy();
			// A destroyed banner cannot show again, so each is made anew for its next show.
			bannerMain = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
		}
	}

	public void MenuLoading()
	{
		// The interstitial shows only if it has already loaded, and is then reloaded for its next
		// use.
		if (intVideo.IsLoaded())
		{
			intVideo.Show();
			intVideo.LoadAd(getAdRequest());
		}
		this.Menupanel[0].SetActive(true);
		this.Menupanel[4].SetActive(false);
	}

	public void MainMenubtn(string menubtn)
	{
		switch (menubtn)
		{
		case "Play":
			this.Menupanel[0].SetActive(false);
			this.Menupanel[1].SetActive(true);

			checkBikeCondition();
			bannerCarSelection.LoadAd(getAdRequest());
			bannerCarSelection.Show();
			// The main banner is destroyed on leaving the main panel and rebuilt unloaded, so
			// returning loads it fresh.
			bannerMain.Hide();
            bannerMain.Destroy(); 
			bannerMain = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
			break;
		case "Setting":
			this.Menupanel[0].SetActive(false);
			this.Menupanel[5].SetActive(true);
			bannerMain.Hide();
            bannerMain.Destroy();
			bannerMain = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);
			bannerSettings.LoadAd(getAdRequest());
			bannerSettings.Show();
			break;
		case "RateUs":
			Application.OpenURL("");
			break;
		case "MoreGames":
			Application.OpenURL("");
			break;
		case "PrivacyPolicy":
			Application.OpenURL("");
			break;
		case "CarselectionBack":
			this.Menupanel[2].SetActive(false);
			this.Menupanel[1].SetActive(true);

			bannerLevelSelection.Hide();
			bannerLevelSelection.Destroy();
			bannerLevelSelection = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);

			bannerCarSelection.LoadAd(getAdRequest());
			bannerCarSelection.Show();
			break;
		case "MenuBack":
			this.Menupanel[0].SetActive(true);
			this.Menupanel[1].SetActive(false);
			this.camlerpcount1 = 0;

			bannerMain.LoadAd(getAdRequest());
			bannerMain.Show();
			bannerCarSelection.Hide();
            bannerCarSelection.Destroy();
			bannerCarSelection = new BannerView(bannerId, AdSize.Banner, AdPosition.BottomLeft);
			break;
		case "Prev":
			// Prev and Next stop at 0 and 2 and refresh the preview only when the index actually
			// changes.
			if (this.camlerpcount1 > 0)
			{
				this.camlerpcount1--;
				checkBikeCondition();
			}
			break;
		case "Next":
			if (this.camlerpcount1 < 2)
			{
				this.camlerpcount1++;
				checkBikeCondition();
			}
			break;
		case "SoundOn":
			// The icon states are set here and again by checkSoundCondition, which also applies
			// the mute.
			PlayerPrefs.SetInt("Sound", 0);
			this.Soundon.SetActive(false);
			this.Soundoff.SetActive(true);
			checkSoundCondition();
				break;
		case "SoundOff":
			PlayerPrefs.SetInt("Sound", 1);
			this.Soundon.SetActive(true);
			this.Soundoff.SetActive(false);
			checkSoundCondition();
				break;
		case "Cross":
			this.Menupanel[3].SetActive(false);
			this.Menupanel[0].SetActive(true);

			bannerQuit.Hide();
			bannerQuit.Destroy();
			bannerQuit = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);

			bannerMain.LoadAd(getAdRequest());
			bannerMain.Show();
			break;
		case "Tick":
			Application.Quit();
			MonoBehaviour.print("Application band hoigai");
			break;
		case "Crossstting":
			this.Menupanel[0].SetActive(true);
			this.Menupanel[5].SetActive(false);

			bannerSettings.Hide();
            bannerSettings.Destroy();
			bannerSettings = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.TopRight);

			bannerMain.LoadAd(getAdRequest());
			bannerMain.Show();
			break;
		case "use":
			// carbuy is read by GameManager.Start to pick the bike texture: 0 the default, 1 and 2
			// the bought bikes.
			PlayerPrefs.SetInt("carbuy", 0);
			usecar();
			break;
		case "buycar1":
			// Bike 1 costs 1000 points, e.g. WinScore 1500 leaves 500; short of that, a notice
			// shows for about a second.
			if (PlayerPrefs.GetInt("WinScore") >= 1000)
			{
				PlayerPrefs.SetInt("WinScore", PlayerPrefs.GetInt("WinScore") - 1000);
				PlayerPrefs.SetInt("carbuy1", 1);
				checkBikeCondition();
			}
			else
			{
				this.enoughcoinimg.SetActive(true);
				base.Invoke("hidecoinimg", 1.01f);
			}
			break;
		case "usecar1":
			PlayerPrefs.SetInt("carbuy", 1);
			usecar();
			break;
		case "buycar2":
			// Bike 2 costs 2000 points and records ownership as carbuy2 = 2.
			if (PlayerPrefs.GetInt("WinScore") >= 2000)
			{
				PlayerPrefs.SetInt("WinScore", PlayerPrefs.GetInt("WinScore") - 2000);
				PlayerPrefs.SetInt("carbuy2", 2);
				checkBikeCondition();
			}
			else
			{
				this.enoughcoinimg.SetActive(true);
				base.Invoke("hidecoinimg", 1.01f);
			}
			break;
		case "usecar2":
			PlayerPrefs.SetInt("carbuy", 2);
			usecar();
			break;
		}
	}

	/// <summary>
	/// Moves from bike selection to level selection, swapping the bike banner for the level banner.
	/// </summary>
	public void usecar()
	{
		this.Menupanel[1].SetActive(false);
		this.Menupanel[2].SetActive(true);

		bannerCarSelection.Hide();
		bannerCarSelection.Destroy();
		bannerCarSelection = new BannerView(bannerId, AdSize.Banner, AdPosition.BottomLeft);
		bannerLevelSelection.LoadAd(getAdRequest());
		bannerLevelSelection.Show();
	}

	public void Levelselection(int levelnumber)
	{
		this.levelSelbtnnumber = levelnumber;
		this.Menupanel[2].SetActive(false);
		this.Menupanel[4].SetActive(true);
		if (bannerLevelSelection != null)
		{
			bannerLevelSelection.Hide();
			bannerLevelSelection.Destroy();
		}

		bannerLevelLoading.LoadAd(getAdRequest());
		bannerLevelLoading.Show();

		// After the first level pick in this scene the flag stays false, so later picks skip the
		// interstitial.
		if (this.canShowLevelAd)
		{
			if (intVideo.IsLoaded())
			{
				intVideo.Show();
				intVideo.LoadAd(getAdRequest());
			}
			this.canShowLevelAd = false;
		}
		// Scene 1 loads one second later, after the loading banner and any interstitial have been
		// started.
		base.Invoke("loading", 1f);
	}

	public void hidecoinimg()
	{
		this.enoughcoinimg.SetActive(false);
	}

	public void loading()
	{
		bannerLevelLoading.Hide();
		bannerLevelLoading.Destroy();
		Application.LoadLevel(1);
	}
}
