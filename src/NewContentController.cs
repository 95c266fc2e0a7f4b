/*
 * Offers new content when the missions completed equal an entry of unlockAt; Back hides the screen
 * and runs the callback ShowNewContent stored, so ShowNewContent comes first.
 */
using UnityEngine;

public class NewContentController : MonoSingleton<NewContentController> {
	/// The numbers of missions completed that unlock new content.
	public int[] unlockAt;
	public GameObject screen;

	private System.Action callback;

	public bool ContentUnlocked() {
		return System.Array.IndexOf( unlockAt, Player.Instance.MissionsCompleted ) >= 0;
	}

	public void ShowNewContent( System.Action callback ) {
		this.callback = callback;
		screen.SetActive( true );
	}

	public void Back() {
		screen.SetActive( false );
		callback();
	}
}
