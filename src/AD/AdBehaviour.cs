/*
 * Runs a scene's list of ad actions through the shared ad interface. Start registers the AdMob
 * manager in Singleton.instance, spawns a message prefab, then runs every entry whose executeAtEnd
 * is false. OnDestroy runs the entries whose executeAtEnd is true. For each entry, adAction picks
 * Cache, Hide or Show on that interface, and adName is the key the manager uses to find a cached
 * ad.
 */
using UnityEngine;

namespace AD{
	[System.Serializable]
	public struct AdInfo
	{
		public enum AdType
		{
			INTERSTITIAL,BANNER
		}

		public enum AdAction
		{
			SHOW,HIDE,CACHE
		}

		public enum AdPosition
		{
			Top,Bottom,TopLeft,TopRight,BottomLeft,BottomRight
		}

		public AdType adType;
		public AdAction adAction;
		public AdPosition position;
		public bool executeAtEnd;
		public bool waitToShow;
		public float waitingTime;
		public string adName;
		public string adUnitFreeAnd;
		public string adUnitStdFreeAnd;
		public string adUnitSpcmAnd;
		public string adUnitFreeIOS;
		public string adUnitStdFreeIOS;
		public string adUnitSpcmIOS;

		public string testAdUnit;

		/// <summary>
		/// Returns adUnitStdFreeAnd on every call; the other ad unit fields are not read here.
		/// </summary>
		public string GetAdUnit(){return adUnitStdFreeAnd;}
        
	}

	public class Singleton{
		/// <summary>
		/// Set by AdmobManager.Setup; both lifecycle methods below skip their work while it is
		/// null.
		/// </summary>
		public static AdInterface instance;
	}

	public class AdBehaviour : MonoBehaviour
	{
		private static AdBehaviour instance;
		public static AdBehaviour Instance{
			get{
				return instance;
			}
		}

		public AdInfo[] ads;

		public GameObject adMessagePref;
		public GameObject androidMessagePref;
		public bool usePlatformSpecific;

		private bool admob;

		/// <summary>
		/// A second copy destroys its own object and leaves instance to the first.
		/// </summary>
		private void Awake()
		{
			if(instance != null)
			{
				Destroy(this.gameObject);
				return;
			}

			instance = this;
		}

		// Use this for initialization
		void Start () {
			// Must come before the null check below, since Setup is what fills Singleton.instance.
			AdmobManager.Setup();
			admob = true;
			CreateAdMessage();

			if(ads == null || ads.Length == 0 || Singleton.instance == null)
				return;

			AdInterface ad = Singleton.instance;

			for(int i = 0; i < ads.Length; i++)
			{
				if(!ads[i].executeAtEnd)
				{
					switch (ads[i].adAction) {
					case AdInfo.AdAction.CACHE:
						ad.Cache(ads[i]);
						break;
					case AdInfo.AdAction.HIDE:
						ad.Hide(ads[i]);
						break;
					case AdInfo.AdAction.SHOW:
						ad.Show(ads[i]);
						break;
					}
				}
			}
		}

		private void CreateAdMessage()
		{
			// Only one of the two prefabs is considered; if the chosen one is unassigned, nothing
			// is spawned and the other is not tried.
			if(usePlatformSpecific)
			{
				if(androidMessagePref)
					Instantiate(androidMessagePref);
			}
			else if(adMessagePref)
				Instantiate(adMessagePref);
		}

		private void OnDestroy()
		{
			if(ads == null || ads.Length == 0 || Singleton.instance == null)
				return;

			AdInterface ad = Singleton.instance;
			
			for(int i = 0; i < ads.Length; i++)
			{
				if(ads[i].executeAtEnd)
				{
					switch (ads[i].adAction) {
					case AdInfo.AdAction.CACHE:
						ad.Cache(ads[i]);
						break;
					case AdInfo.AdAction.HIDE:
						ad.Hide(ads[i]);
						break;
					case AdInfo.AdAction.SHOW:
						ad.Show(ads[i]);
						break;
					}
				}
			}
		}
	}
}
