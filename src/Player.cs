using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The profile in use, kept across scenes; each profile slot's status is saved under its own id.
/// </summary>
public class Player {
	private static Player instance;
	public static Player Instance { get { return instance ?? ( instance = new Player() ); } }

	public int Id;
	public int Score;
	public bool FinishedTheGame;
	public MissionResult currentMission = new MissionResult();
	public MissionResult CurrentMission { get { return currentMission; } }

	/// Best badge and best time of each completed mission, by mission id.
	private Dictionary<int, float[]> results = new Dictionary<int, float[]>();

	public int MissionsCompleted { get { return results.Count; } }

	private string Key( int id, string field ) {
		return "Player" + id + field;
	}

	public bool ExistID( int id ) {
		return PlayerPrefs.HasKey( Key( id, "Score" ) );
	}

	public void NewPlayer() {
		Score = 0;
		FinishedTheGame = false;
		results.Clear();
		SaveStatus();
	}

	public void LoadStatus() {
		Score = PlayerPrefs.GetInt( Key( Id, "Score" ) );
		FinishedTheGame = PlayerPrefs.GetInt( Key( Id, "Finished" ) ) == 1;
		results.Clear();
		foreach( string entry in PlayerPrefs.GetString( Key( Id, "Results" ) ).Split( new[]{ ';' }, System.StringSplitOptions.RemoveEmptyEntries ) ) {
			float[] v = entry.Split( ':' ).Select( s => float.Parse( s, CultureInfo.InvariantCulture ) ).ToArray();
			results[(int)v[0]] = new[]{ v[1], v[2] };
		}
	}

	public void SaveStatus() {
		PlayerPrefs.SetInt( Key( Id, "Score" ), Score );
		PlayerPrefs.SetInt( Key( Id, "Finished" ), FinishedTheGame ? 1 : 0 );
		PlayerPrefs.SetString( Key( Id, "Results" ), string.Join( ";", results.Select( r => string.Format( CultureInfo.InvariantCulture, "{0}:{1}:{2:R}", r.Key, r.Value[0], r.Value[1] ) ) ) );
	}

	public void Save() {
		PlayerPrefs.Save();
	}

	public void PrintStatus() {
		Debug.Log( "Profile " + ( Id + 1 ) + ": score " + Score + ", missions completed " + MissionsCompleted + ", finished the game " + FinishedTheGame );
	}

	public void DeletePlayer() {
		foreach( string field in new[]{ "Score", "Finished", "Results" } )
			PlayerPrefs.DeleteKey( Key( Id, field ) );
	}

	public void AddMissionResult( int badge ) {
		AddMissionResult( badge, float.MaxValue );
	}

	/// Keeps the best badge and the best time of the current mission.
	public void AddMissionResult( int badge, float time ) {
		int id = MissionManager.Instance.CurrentMission.missionID;
		results[id] = new[]{ System.Math.Max( badge, GetBadge( id ) ), System.Math.Min( time, GetMissionTime( id ) ) };
	}

	private float GetBadge( int missionID ) {
		return results.ContainsKey( missionID ) ? results[missionID][0] : 0;
	}

	/// The best time kept; with none yet, slower than any.
	public float GetMissionTime( int missionID ) {
		return results.ContainsKey( missionID ) ? results[missionID][1] : float.MaxValue;
	}

	/// Puts the missiles left into the current mission's result for the analytics.
	public void RemainingMissiles() {
		currentMission.missiles = WeaponManager.Instance.missiles;
	}
}
