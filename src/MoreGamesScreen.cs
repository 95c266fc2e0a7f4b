/*
 * Hides itself at start; Show stores a callback and reveals the screen, and Back hides it and runs
 * that callback.
 */
using UnityEngine;

public class MoreGamesScreen : MonoBehaviour {
	private System.Action callback;

	void Start() {
		gameObject.SetActive( false );
	}

	public void Show( System.Action callback ) {
		this.callback = callback;
		gameObject.SetActive( true );
	}

	public void Back() {
		gameObject.SetActive( false );
		if( callback != null ) callback();
	}
}
