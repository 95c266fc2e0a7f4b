/*
 * Wraps the Google Mobile Ads banner and interstitial objects behind AdInterface, keyed by each
 * AdInfo's adName. Instance lazily builds a persistent GameObject holding this component and
 * creates its dictionaries, so Setup or Instance must run before Cache, Show or Hide. Cache
 * creates and loads an ad once per name, and load, failure and close events set a per-ad ready
 * flag. Show acts only on ads that are both cached and ready, and it can be delayed by a coroutine
 * that re-enters the same showing path.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace AD{
	public class AdmobManager : MonoBehaviour, AdInterface
	{
		private static AdmobManager instance;
		public static AdmobManager Instance{
			get{
				// First access creates the object, runs Prepare and keeps it across scene loads;
				// later accesses return the same component.
				if(instance == null){
					GameObject go = new GameObject("AdmobManager");
					instance = go.AddComponent<AdmobManager>();
					instance.Prepare();
					GameObject.DontDestroyOnLoad(go);
				}
				
				return instance;
			}
		}

		private InterstitialAd interstitial;
		private BannerView banner;
		private bool bannerReady = false;
		private Dictionary<string, BannerView> banners;
		private Dictionary<string, InterstitialAd> interstitials;

		/// <summary>
		/// Ready flags keyed by the ad objects themselves: false from creation until OnAdLoaded,
		/// and set back to false on load failure or close.
		/// </summary>
		private Dictionary<BannerView, bool> bannersStatus;
		private Dictionary<InterstitialAd, bool> intersStatus;

		public static void Setup()
		{
			Singleton.instance = Instance;
		}

		private void Prepare()
		{
			banners = new Dictionary<string, BannerView>();
			interstitials = new Dictionary<string, InterstitialAd>();
			bannersStatus = new Dictionary<BannerView, bool>();
			intersStatus = new Dictionary<InterstitialAd, bool>();
		}

		public void Cache(AdInfo adinfo)
		{
			switch (adinfo.adType) {
			case AdInfo.AdType.BANNER:
				CacheBanner(adinfo);
				break;
			case AdInfo.AdType.INTERSTITIAL:
				CacheInterstitial(adinfo);
				break;
			}
		}

		private void CacheInterstitial(AdInfo adinfo)
		{
			// A name already cached is ignored even if this AdInfo carries other settings, so the
			// first Cache for a name wins.
			if(interstitials.ContainsKey(adinfo.adName))
				return;

			InterstitialAd inters = new InterstitialAd(adinfo.GetAdUnit());
			interstitials.Add(adinfo.adName, inters);
			intersStatus.Add(inters, false);

			inters.OnAdLoaded += interstitial_AdLoaded;
			inters.OnAdFailedToLoad += inters_AdFailedToLoad;
			inters.OnAdClosed += inters_AdClosed;

			inters.LoadAd(createAdRequest());
		}

		private void inters_AdClosed(object sender, System.EventArgs e)
		{
			InterstitialAd inters = (InterstitialAd) sender;
			if(intersStatus.ContainsKey(inters))
				intersStatus[inters] = false;

			// Reloads straight away so the same name can be shown again once the new load
			// succeeds.
			inters.LoadAd(createAdRequest());
		}

		private void inters_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			InterstitialAd inters = (InterstitialAd) sender;
			if(intersStatus.ContainsKey(inters))
				intersStatus[inters] = false;

			// No new load is requested here; the entry stays cached but not ready, and Cache will
			// not reload it because its name is already present.
			print("inters_AdFailedToLoad event received with message: "+ e.Message);
		}

		private void interstitial_AdLoaded(object sender, System.EventArgs e)
		{
			InterstitialAd inters = (InterstitialAd) sender;
			if(intersStatus.ContainsKey(inters))
				intersStatus[inters] = true;
		}

		private void CacheBanner(AdInfo adinfo)
		{
			if(banners.ContainsKey(adinfo.adName))
				return;

			BannerView banner = new BannerView(adinfo.GetAdUnit(), AdSize.Banner, GetPositionFromInfo(adinfo));
			banners.Add(adinfo.adName, banner);
			bannersStatus.Add(banner, false);

			banner.OnAdLoaded += ban_AdLoaded;
			banner.OnAdFailedToLoad += ban_AdFailedToLoad;

			banner.LoadAd(createAdRequest());
		}

		private void ban_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			BannerView banner = (BannerView) sender;
			if(bannersStatus.ContainsKey(banner))
				bannersStatus[banner] = false;

			print("ban_AdFailedToLoad event received with message: "+ e.Message);
		}

		private void ban_AdLoaded(object sender, System.EventArgs e)
		{
			BannerView banner = (BannerView) sender;
			if(bannersStatus.ContainsKey(banner))
			{
				// Hidden at once so a freshly loaded banner stays off screen until ShowBanner is
				// called.
				banner.Hide();
				bannersStatus[banner] = true;
			}
		}

		private AdPosition GetPositionFromInfo(AdInfo adinfo)
		{
			switch (adinfo.position) {
			case AdInfo.AdPosition.Bottom:
				return AdPosition.Bottom;
			case AdInfo.AdPosition.BottomLeft:
				return AdPosition.BottomLeft;
			case AdInfo.AdPosition.BottomRight:
				return AdPosition.BottomRight;
			case AdInfo.AdPosition.Top:
				return AdPosition.Top;
			case AdInfo.AdPosition.TopLeft:
				return AdPosition.TopLeft;
			case AdInfo.AdPosition.TopRight:
				return AdPosition.TopRight;
			// Not reached by the six named values; only a value outside the enum lands here and
			// falls back to Bottom.
			default:
				return AdPosition.Bottom;
			}
		}

		// Returns a plain ad request.
		private static AdRequest createAdRequest()
		{
			return new AdRequest.Builder()
				.Build();
		}

		public void Show(AdInfo adinfo)
		{
			if(adinfo.waitToShow)
				WaitAndShow(adinfo);
			else
				Showing(adinfo);
		}

		private void Showing(AdInfo adinfo)
		{
			switch (adinfo.adType) {
			case AdInfo.AdType.BANNER:
				ShowBanner(adinfo.adName);
				break;
			case AdInfo.AdType.INTERSTITIAL:
				ShowInterstitial(adinfo.adName);
				break;
			}
		}

		public void WaitAndShow(AdInfo adInfo)
		{
			// Started by name with one argument, so each call begins its own independent wait.
			StartCoroutine("WaitingToShow", adInfo);
		}

		private IEnumerator WaitingToShow(AdInfo adinfo)
		{
			Debug.Log("Waiting " + adinfo.waitingTime);
			// With waitingTime 2, the ad goes through Showing 2 seconds later, and its readiness
			// is judged at that moment, not when Show was called.
			yield return new WaitForSeconds(adinfo.waitingTime);
			Debug.Log("Waited " + adinfo.waitingTime);
			Showing(adinfo);
		}
		
		private void ShowBanner(string adName)
		{
			if(banners.ContainsKey(adName))
			{
				BannerView banner = banners[adName];
				// The key is present because CacheBanner adds each banner to both dictionaries
				// together.
				if(bannersStatus[banner])
					banner.Show();
				else
					Debug.Log(string.Format("Banner with adName {0} is not ready.", adName));
			}
			else
			{
				Debug.Log(string.Format("Banner with adName {0} do not exist.", adName));
			}
		}
		
		private void ShowInterstitial(string adName)
		{
			if(interstitials.ContainsKey(adName))
			{
				InterstitialAd interstitial = interstitials[adName];
				if(intersStatus[interstitial])
					interstitial.Show();
				else
					Debug.Log(string.Format("Interstitial with adName {0} is not ready.", adName));
			}
			else
			{
				Debug.Log(string.Format("Banner with adName {0} do not exist.", adName));
			}
		}

		public void Hide(AdInfo adinfo)
		{
			switch (adinfo.adType) {
			case AdInfo.AdType.BANNER:
				HideBanner(adinfo.adName);
				break;
			case AdInfo.AdType.INTERSTITIAL:
				HideInterstitial(adinfo.adName);
				break;
			}
		}

		private void HideBanner(string adName)
		{
			if(banners.ContainsKey(adName))
			{
				BannerView banner = banners[adName];
				// Hide only acts on a loaded banner; one still loading is left alone and is hidden
				// anyway when its load completes.
				if(bannersStatus[banner])
					banner.Hide();
			}
			else
			{
				Debug.Log(string.Format("Banner with adName {0} do not exist.", adName));
			}
		}

		private void HideInterstitial(string adName)
		{
		}

		public void CacheBanner(){}
		public void ShowBanner(){}
		public void HideBanner(){}

		public void CacheInterstitial(){}
		public void ShowInterstitial(){}
		public void HideInterstitial(){}
	}
}
