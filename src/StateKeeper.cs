using UnityEngine;

/// <summary>
/// Keeps the game mode across scenes; made on first use.
/// </summary>
public class StateKeeper {
	public enum gameMode { CAMPAIGN, FREE_FLIGHT, SURVIVAL }
	public enum Platform { ANDROID, IOS, AMAZON, WINDOWS_PHONE, UNKNOWN }

	private static StateKeeper instance;
	public static StateKeeper Instance { get { return instance ?? ( instance = new StateKeeper() ); } }

	public gameMode GameMode;
	/// An Amazon build runs on Android but buys from Amazon's store.
	public bool amazonBuild;

	public Platform CurrentPlatform() {
		switch( Application.platform ) {
		case RuntimePlatform.Android:
			return amazonBuild ? Platform.AMAZON : Platform.ANDROID;
		case RuntimePlatform.IPhonePlayer:
			return Platform.IOS;
		case RuntimePlatform.WP8Player:
			return Platform.WINDOWS_PHONE;
		default:
			return Platform.UNKNOWN;
		}
	}
}
