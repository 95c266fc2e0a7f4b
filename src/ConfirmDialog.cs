/*
 * Shows a message with yes and no actions; Yes or No hides the dialog before running the action
 * stored by Confirm, so Confirm must come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour {
	public Text messageTxt;

	private System.Action yes, no;

	public void Confirm( string message, System.Action yes, System.Action no ) {
		messageTxt.text = message;
		this.yes = yes;
		this.no = no;
		gameObject.SetActive( true );
	}

	public void Yes() {
		gameObject.SetActive( false );
		yes();
	}

	public void No() {
		gameObject.SetActive( false );
		no();
	}
}
