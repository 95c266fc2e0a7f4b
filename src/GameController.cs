using UnityEngine;

public class GameController : MonoSingleton<GameController> {
	public string menuScene;
	public ConfirmDialog confirm;

	/// Opens the ad message window; its Back runs the callback.
	public void ShowAd( System.Action callback, string title ) {
		AdMessage.Instance.Show( callback, title );
	}

	public void CheckRetry( System.Action yes, System.Action no ) {
		confirm.Confirm( Localization.GlobalStr( "ING_RETRY" ), yes, no );
	}

	public void Load( bool menu ) {
		Application.LoadLevel( menuScene );
	}
}
