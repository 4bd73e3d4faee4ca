// Stand-in for the Google Mobile Ads SDK and Unity Ads: there is no ad network here. Each ad keeps
// its state and writes what it shows to the player log; Unity Ads is never ready.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Host.Log("ads: initialized " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		private readonly int width;

		private readonly int height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return width + "x" + height;
		}
	}

	public enum AdPosition
	{
		TopRight,
		BottomLeft
	}

	/// <summary>Shows only when loaded and not destroyed; a destroyed banner stays destroyed.</summary>
	public class BannerView
	{
		private readonly string place;

		private bool loaded;

		private bool shown;

		private bool destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			place = adSize + " " + position;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !destroyed;
		}

		public void Show()
		{
			if (loaded && !shown)
			{
				shown = true;
				Host.Log("ads: banner " + place + " shown");
			}
		}

		public void Hide()
		{
			if (shown)
			{
				shown = false;
				Host.Log("ads: banner " + place + " hidden");
			}
		}

		public void Destroy()
		{
			Hide();
			destroyed = true;
			loaded = false;
		}
	}

	/// <summary>Loaded from the frame after LoadAd, as an ad network answers later, until Show.</summary>
	public class InterstitialAd
	{
		private bool requested;

		private int requestFrame;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			requested = true;
			requestFrame = Host.frame;
		}

		public bool IsLoaded()
		{
			return requested && Host.frame > requestFrame;
		}

		public void Show()
		{
			if (IsLoaded())
			{
				requested = false;
				Host.Log("ads: interstitial shown");
			}
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady()
		{
			return false;
		}

		public static void Show()
		{
			Host.Log("ads: video shown");
		}
	}
}
