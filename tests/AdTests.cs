using AD;
using UnityEngine;
using Xunit;

public class AdTests
{
	[Fact]
	public void TheMissionSceneRunsItsAdsAtStartAndEnd()
	{
		Play.Mission();
		Assert.Same(AdmobManager.Instance, Singleton.instance);
		Assert.Contains("Banner banner-unit hidden\nBanner banner-unit shown at Bottom", Play.Said());
		Assert.DoesNotContain("Interstitial", Play.Said());
		Assert.True(AdMessage.Instance);
		// Leaving the scene is what starts the end-of-scene ads, so the interstitial must be
		// missing before this line and present after it.
		Application.LoadLevel("Menu");
		Scenes.Run(0.1f);
		Assert.Contains("Interstitial inters-unit shown full screen", Play.Said());
	}

	[Fact]
	public void FailedLoadsAreNotShownAndEndEntriesWaitForDestroy()
	{
		Play.Fresh();
		AdBehaviour ads = Scenes.Add<AdBehaviour>("Ads");
		// "empty" has no unit id, so its cache fails and its show is refused. "unknown" was never
		// cached at all. The "late" pair is marked executeAtEnd.
		ads.ads = new[]
		{
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.CACHE, adName = "empty" },
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.SHOW, adName = "empty" },
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.SHOW, adName = "unknown" },
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.CACHE, adName = "late", adUnitStdFreeAnd = "late-unit", executeAtEnd = true },
			new AdInfo { adType = AdInfo.AdType.BANNER, adAction = AdInfo.AdAction.SHOW, adName = "late", executeAtEnd = true, waitToShow = true, waitingTime = 1 },
		};
		Scenes.Run(0.1f);
		Assert.Contains("ban_AdFailedToLoad event received with message: no ad unit id", Play.Said());
		Assert.Contains("Banner with adName empty is not ready.", Play.Said());
		Assert.Contains("Banner with adName unknown do not exist.", Play.Said());
		Assert.DoesNotContain("late-unit", Play.Said());

		// End-of-scene entries must not run before their behaviour is destroyed, so destroying it
		// here starts them.
		Object.Destroy(ads.gameObject);
		// With waitingTime 1, the banner must still be hidden at 0.9 s and must be shown by 1.1 s.
		Scenes.Run(0.9f);
		Assert.Contains("Banner late-unit hidden", Play.Said());
		Assert.DoesNotContain("late-unit shown", Play.Said());
		Scenes.Run(0.2f);
		Assert.Contains("Banner late-unit shown at Top", Play.Said());
	}
}
