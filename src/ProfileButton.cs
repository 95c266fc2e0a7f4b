using UnityEngine;
using UnityEngine.UI;

/// Prefab used for the profile buttons.
/// Relate two buttons. One for select this profile one for erase his data.
public class ProfileButton : MonoBehaviour {

	public Text statTxt, centerTxt;
	public Image icon;
	public Button eraseBtn, centerBtn;
	[HideInInspector]
	public int btnId;

	public System.Action<int> BtnPressed;
	public System.Action<int> DelBtnPressed;

	void Start() {

	}

	/// <summary>
	/// Reports this button's slot index, which ProfileNewUI assigns in Setup.
	/// </summary>
	public void BtnAction() {
		if( BtnPressed != null )
			BtnPressed( btnId );
	}

	public void DelAction() {
		if( DelBtnPressed != null )
			DelBtnPressed( btnId );
	}

	/// <summary>
	/// Turns the button into an existing-profile view: shows the stats text and icon, and enables
	/// erase.
	/// </summary>
	public void SetCenterMessage( string msg ) {
		statTxt.text = msg;
		statTxt.enabled = true;
		centerTxt.enabled = false;
		icon.enabled = true;
		eraseBtn.gameObject.SetActive( true );
	}
	/// Align text, icon and hide delete button
	public void SetCreateBtn() {
		statTxt.enabled = false;
		centerTxt.enabled = true;
		icon.enabled = false;
		eraseBtn.gameObject.SetActive( false );
	}

}
