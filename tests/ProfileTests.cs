/*
 * Tests the profile slots on the menu. The Menu helper resets the game, opens the profile list and
 * taps the second slot, which creates profile 1. The tests then check the slot's stats, choose it
 * and a control scheme to start a mission, and erase it through a confirmation dialog that can be
 * declined.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	static ProfileButton Menu()
	{
		Play.Fresh();
		Scenes.Start("Menu");
		Scenes.Run(0.1f);
		Scenes.profiles.Show(null);
		// Index 1 is the second slot, shown as Profile 2 and stored as id 1.
		ProfileButton slot = Scenes.profiles.buttons[1];
		slot.BtnAction();
		return slot;
	}

	[Fact]
	public void AProfileIsCreatedChosenAndLoaded()
	{
		ProfileButton slot = Menu();
		Assert.Equal("Profile 2\nMissions completed: 0\nMoney: $0.00", slot.statTxt.text);
		Assert.True(slot.eraseBtn.gameObject.activeSelf);
		Assert.True(Player.Instance.ExistID(1));
		ProfileInfo info = new ProfileInfo();
		info.LoadInfo(null);
		Assert.Equal(slot.statTxt.text, info.text);

		// A second tap on an existing slot chooses it and moves on to control selection.
		slot.BtnAction();
		Assert.False(Scenes.profiles.gameObject.activeSelf);
		Assert.True(Scenes.controls.gameObject.activeSelf);
		Scenes.controls.Choose(2);
		Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
		Assert.Equal("Mission", Application.loadedLevelName);
		Assert.Contains("Profile 2: score 0, missions completed 0", Play.Said());
	}

	[Fact]
	public void ErasingAsksFirst()
	{
		ProfileButton slot = Menu();
		// Choosing the first slot makes profile 0 current, so the erase below removes a profile
		// that is not the current one.
		Scenes.profiles.buttons[0].BtnAction();
		Scenes.profiles.Show(null);
		Assert.Equal(0, Player.Instance.Id);
		ConfirmDialog dialog = Scenes.profiles.confirm;
		slot.DelAction();
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal("Erase this profile?", dialog.messageTxt.text);
		dialog.No();
		Assert.Equal(0, Player.Instance.Id);
		Assert.True(Scenes.profiles.gameObject.activeSelf);
		Assert.True(Player.Instance.ExistID(1));
		Assert.True(slot.statTxt.enabled);

		slot.DelAction();
		// Confirming deletes the saved profile and hides the slot's erase button.
		dialog.Yes();
		Assert.False(Player.Instance.ExistID(1));
		Assert.False(slot.eraseBtn.gameObject.activeSelf);
		Scenes.profiles.Show(null);
		Assert.True(slot.centerTxt.enabled);
		Assert.Contains("Play: Cancel", Play.Said());
	}
}
