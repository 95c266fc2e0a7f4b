/*
 * Resets the shared game state before a test. It clears host objects and saved preferences,
 * reloads profile 0 with an empty mission result, and sets the game mode. It also fixes the
 * culture so formatted money and times match the expected strings, and captures console output for
 * Said and Forget.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start for each test: no objects, no saved profiles, the output captured.</summary>
public static class Play
{
	/// <summary>
	/// Replaced on each Fresh call, so Said returns only what was written since the last reset.
	/// </summary>
	public static StringWriter Output;

	public static void Fresh(StateKeeper.gameMode mode = StateKeeper.gameMode.CAMPAIGN)
	{
		Host.Clear(true);
		PlayerPrefs.DeleteAll();
		Player.Instance.Id = 0;
		Player.Instance.LoadStatus();
		Player.Instance.currentMission = new MissionResult();
		StateKeeper.Instance.GameMode = mode;
		Scenes.storeWindow = false;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(Output = new StringWriter());
	}

	public static void Mission(StateKeeper.gameMode mode = StateKeeper.gameMode.CAMPAIGN)
	{
		Fresh(mode);
		Scenes.Start("Mission");
		Scenes.Run(0.1f);
	}

	public static string Said() { return Output.ToString(); }
	public static void Forget() { Output.GetStringBuilder().Clear(); }
	/// <summary>
	/// Counts host objects with this name that are active themselves, whatever the state of their
	/// parents.
	/// </summary>
	public static int Active(string name) { return Host.objects.Count(g => g.name == name && g.activeSelf); }
}
