/*
 * Drives the end-of-mission flow through the test helpers. Each test starts a mission with Play,
 * sets the outcome on the player's current mission, calls MissionEnded, then advances scene time
 * with Scenes.Run and reads the visible texts. The tests cover a won mission with its results and
 * follow-up screens, a free-flight time result, a failed mission's retry prompt, and the ending
 * sequence on a first clear but not a later one. Saved progress is checked by reloading the player
 * status.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionEndTests
{
	/// <summary>
	/// Joins every visible screen text with " / ", so a whole results page can be compared as one
	/// string.
	/// </summary>
	static string Screen() { return string.Join(" / ", Scenes.ScreenTexts()); }

	static void End(bool success)
	{
		// The two flags are always set as opposites: a win never reports a lost airplane, and a
		// loss always does.
		Player.Instance.currentMission.success = success;
		Player.Instance.currentMission.lostAirplane = !success;
		EndMission.Instance.MissionEnded();
	}

	[Fact]
	public void AWonMissionShowsItsResultsAndGoesToTheMenu()
	{
		Play.Mission();
		Object.Instantiate(EndMission.Instance);
		// With the game already marked finished, the ending sequence stays out of this test, as
		// the last test shows for a saved finished game.
		Player.Instance.FinishedTheGame = true;
		// Full armour of 100 gives the 100% armour bonus of $1,000 in the expected text.
		AirplaneMotion.Instance.life = 100;
		End(true);
		Assert.False(Scenes.ship.gameObject.activeInHierarchy);
		Assert.False(MissilePool.Instance.gameObject.activeSelf);
		Assert.False(HUD.Instance.gameObject.activeSelf);
		// Six seconds of scene time lets the results screen finish filling in before its texts are
		// read.
		Scenes.Run(6);
		// The total is score $0 + killstreak $0 + armour $1,000 + reward $5,000 = $6,000, which
		// the next line checks as the player's score.
		Assert.Equal("Operation Last Light\n\nMission clear / Enemies destroyed  0/4 / $0.00 / Mission score / $0.00 / Killstreak bonus  0 / $0.00"
			+ " / Armour bonus  100% / $1,000.00 / Mission reward / $5,000.00 / Total / $6,000.00 / Rank: Pilot / Game complete! / Touch to continue", Screen());
		Assert.Equal(6000, Player.Instance.Score);
		Assert.Contains("Analytics: mission result success True, lost airplane False, enemies destroyed 0%, killstreak 0, armour 100%, missiles left 20", Play.Said());

		// The ad message and then the new-content screen each have to be dismissed before a tap
		// returns to the menu.
		Assert.True(AdMessage.Instance.canvas.activeSelf);
		AdMessage.Instance.Back();
		Assert.True(NewContentController.Instance.screen.activeSelf);
		NewContentController.Instance.Back();
		Scenes.Tap();
		Assert.Equal("Menu", Application.loadedLevelName);
		// Reloading the saved status shows the score and the one completed mission were written
		// out, not only held in memory.
		Player.Instance.LoadStatus();
		Assert.Equal(6000, Player.Instance.Score);
		Assert.Equal(1, Player.Instance.MissionsCompleted);
	}

	[Fact]
	public void FreeFlightScoresItsTimeAndKeepsTheBest()
	{
		Play.Mission(StateKeeper.gameMode.FREE_FLIGHT);
		Player.Instance.FinishedTheGame = true;
		Player.Instance.AddMissionResult(0, 2.5f);
		FreeFlightManager.Instance.targetTimes = new float[] { 1, 2, 4, 8 };
		Scenes.Run(2.9f);
		End(true);
		Scenes.Run(6);
		// The 0.1 s of startup in Play.Mission plus the 2.9 s run gives a flight time near 3 s,
		// hence the 2.95 to 3.05 range.
		Assert.InRange(FreeFlightManager.Instance.GetTime(), 2.95f, 3.05f);
		Assert.Equal("Operation Last Light\n\nMission clear / Mission score / 0.00 / Flight time / " + Timer.FormatFloatTime(FreeFlightManager.Instance.GetTime()) + " / Best time / 00:02.50 / Rank: Lieutenant / Game complete! / Touch to continue", Screen());
		// The 3 s flight is slower than the stored 2.5 s, so the best time stays unchanged.
		Assert.Equal(2.5f, Player.Instance.GetMissionTime(12));
	}

	[Fact]
	public void AFailedMissionAsksToRetry()
	{
		Play.Mission();
		End(false);
		Assert.True(EndMission.Instance.ejectedPilot.activeSelf);
		Assert.Contains("Animation.Play: cameraPilot", Play.Said());
		Assert.Equal("Mission failed", Screen());
		ConfirmDialog dialog = GameController.Instance.confirm;
		// The retry dialog is still hidden at 1.9 s and showing by 2.1 s, so it appears about two
		// seconds after the failure.
		Scenes.Run(1.9f);
		Assert.False(dialog.gameObject.activeSelf);
		Scenes.Run(0.2f);
		Assert.Equal("Retry the mission?", dialog.messageTxt.text);
		EndMission failed = EndMission.Instance;
		dialog.Yes();
		Scenes.Run(0.1f);
		Assert.Equal("Mission", Application.loadedLevelName);
		// The reloaded Mission scene has its own EndMission, so the second failure runs on new
		// objects.
		Assert.NotSame(failed, EndMission.Instance);

		End(false);
		Scenes.Run(2.1f);
		GameController.Instance.confirm.No();
		Scenes.Run(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Declining the retry goes to the menu without counting a completed mission.
		Assert.Equal(0, Player.Instance.MissionsCompleted);
	}

	[Fact]
	public void TheEndingPlaysOnTheFirstClearOnly()
	{
		Play.Mission();
		EndingSequence ending = EndingSequence.Instance;
		Object.Instantiate(ending);
		End(true);
		Assert.True(ending.cam.gameObject.activeSelf);
		Assert.Contains("AudioSource.Play: EndingMusic", Play.Said());
		Scenes.Run(5);
		Assert.Equal(new[] { "Touch to continue", "The enemy fleet is broken.", "The skies are free again. Thank you, pilot." },
			Scenes.ScreenTexts().Select(t => t.Trim()).Where(t => t != ""));
		Scenes.Tap();
		Assert.False(ending.panel.activeSelf);
		Scenes.Run(6);
		Assert.Contains("Game complete!", Screen());

		// Clearing the captured output lets the second run check that no ending music is logged.
		Play.Forget();
		// Restarting Mission without Play.Fresh keeps the saved progress, so FinishedTheGame now
		// loads as true from the first clear.
		Scenes.Start("Mission");
		Scenes.Run(0.1f);
		Player.Instance.LoadStatus();
		Assert.True(Player.Instance.FinishedTheGame);
		End(true);
		Assert.False(EndingSequence.Instance.cam.gameObject.activeSelf);
		Assert.DoesNotContain("EndingMusic", Play.Said());
		Scenes.Run(6);
		// A repeated clear leaves the completed count at 1.
		Assert.Equal(1, Player.Instance.MissionsCompleted);
	}
}
