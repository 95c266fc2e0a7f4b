/*
 * Drives the profile menu: each button is bound to a slot and shows either that slot's stats or a
 * create option. Choosing an existing slot makes it current and opens controller selection, whose
 * callback loads nextScene. Deleting asks for confirmation while Player.Id is pointed at the slot
 * being deleted; both answers restore the previous id. Because stats are read through
 * Player.Instance, Setup switches Id for each slot before reading it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileNewUI : MonoBehaviour {
	///	MenuProfileUI prefab buttons
	public ProfileButton[] buttons;

	public ConfirmDialog confirm;
	public ChooseControllerUI chooseCont;

	public string nextScene;
	public FadeInOut fade;

	private Player player;

	private System.Action callback;

	/// The profile in use while another is offered for deletion.
	private int chosenId;

	void Start() {
		Setup();
		Hide();
	}

	/// Setup the profile buttons
	private void Setup() {
		// The button index is the profile slot id; the profile in use is loaded again afterwards.
		int id = Player.Instance.Id;
		for( int i=0; i<buttons.Length; i++ ) {
			buttons[i].btnId = i;
			buttons[i].BtnPressed = BtnAct;
			buttons[i].DelBtnPressed = DelectAct;

			if( Player.Instance.ExistID(i) ) {
				// SetupStatBtn reads through Player.Instance, so Id must point at this slot first.
				Player.Instance.Id = i;
				SetupStatBtn( i, buttons[i] );
			}
			else {
				buttons[i].SetCreateBtn();
			}
		}
		Player.Instance.Id = id;
		Player.Instance.LoadStatus();
	}

	/// New profile or choose existing one.
	public void BtnAct( int indx ) {
		AudioHolder.Instance.Click();
		if( Player.Instance.ExistID( indx ) ) {
			ProfileChoosen( indx );
		}
		else {
			CreateProfile( indx );
		}
	}

	public void DelectAct( int indx ) {
		// The profile to delete is held in Player.Id until ConfirmDelete or DenieDelet runs.
		chosenId = Player.Instance.Id;
		Player.Instance.Id = indx;
		Hide();
		confirm.Confirm( Localization.GlobalStr("PROF_ERASE_CONF"), ConfirmDelete, DenieDelet );
	}

	private void Hide() {
		gameObject.SetActive( false );
	}

	private void Show() {
		gameObject.SetActive( true );
	}

	public void Show( System.Action call ) {
		callback = call;
		Setup ();
		Show();
	}

	public void BackAct() {
		Hide();
		AudioHolder.Instance.Cancel();
		if( callback != null ) callback();
	}

	private void ConfirmDelete() {
		AudioHolder.Instance.Click();
		Show();
		// Player.Id still holds the slot picked in DelectAct, so that button returns to create
		// mode and DeletePlayer runs before the previous id is restored.
		buttons[ Player.Instance.Id ].SetCreateBtn();
		Player.Instance.DeletePlayer();
		Player.Instance.Id = chosenId;
	}

	private void DenieDelet() {
		AudioHolder.Instance.Cancel();
		Player.Instance.Id = chosenId;
		Show();
	}

	private void ProfileChoosen( int indx ) {
		AudioHolder.Instance.Confirm();
		// The chosen slot becomes current before the controller screen, so Load reads that
		// profile.
		Player.Instance.Id = indx;
		Hide();
		FadeInOut.Instance.fadeIn();
		chooseCont.Show( Load );
	}
	 
	private void CreateProfile( int indx ) {
		Player.Instance.Id = indx;
		// The new profile becomes the current one, and its button switches to showing stats.
		Player.Instance.NewPlayer();
		Player.Instance.LoadStatus();
		SetupStatBtn( indx, buttons[indx] );
	}

	private void SetupStatBtn( int indx, ProfileButton btn ) {
		Player.Instance.LoadStatus();
		// Shown one-based: slot 2 appears as profile 3.
		int profile = Player.Instance.Id + 1;
		int missCom;
		float score;
		score = Player.Instance.Score;
		missCom = Player.Instance.MissionsCompleted;
		
		string msg = Localization.GlobalStr("PROF_PROFILE") + " " + profile + "\n"
			+ Localization.GlobalStr("PROF_MISS_COMP") + ": " + missCom
				+ "\n" + Localization.GlobalStr("PROF_MONEY") + ": $" + score.ToString("N2");

		btn.SetCenterMessage( msg );
	}

	private void Load() {
		Hide();
		// The chosen profile's status is loaded and saved before the next scene is loaded.
		Player.Instance.LoadStatus();
		Player.Instance.Save();
		Player.Instance.PrintStatus();
		Application.LoadLevel( nextScene );
	}

}
