using UnityEngine;

public class ChooseControllerUI : MonoBehaviour {
	private ChooseController.Callback callback;

	public void Show( ChooseController.Callback callback ) {
		this.callback = callback;
		gameObject.SetActive( true );
	}

	/// Keeps the chosen control scheme, hides the screen and runs the callback.
	public void Choose( int scheme ) {
		PlayerPrefs.SetInt( "Controls", scheme );
		gameObject.SetActive( false );
		callback();
	}
}
