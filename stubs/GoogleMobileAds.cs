// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service not rebuilt here.
// There is no ad network: LoadAd raises OnAdLoaded, or OnAdFailedToLoad when the ad unit id is
// empty; Show and Hide print what would show where; a shown interstitial is closed at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

	public class AdSize { public static readonly AdSize Banner = new AdSize(); }

	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

	public class AdView
	{
		protected string adUnitId;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request)
		{
			if(string.IsNullOrEmpty(adUnitId))
			{
				if(OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
			}
			else if(OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView
	{
		AdPosition position;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
		public void Show() { Debug.Log("Banner " + adUnitId + " shown at " + position); }
		public void Hide() { Debug.Log("Banner " + adUnitId + " hidden"); }
	}

	public class InterstitialAd : AdView
	{
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void Show()
		{
			Debug.Log("Interstitial " + adUnitId + " shown full screen");
			if(OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
