using UnityEngine;

/// <summary>
/// No analytics service is named, so the events are written to the log.
/// </summary>
public class Analytics {
	private static Analytics instance;
	public static Analytics Instance { get { return instance ?? ( instance = new Analytics() ); } }

	public void SendMissionResult( MissionResult result ) {
		Debug.Log( string.Format( "Analytics: mission result success {0}, lost airplane {1}, enemies destroyed {2}%, killstreak {3}, armour {4}%, missiles left {5}",
			result.success, result.lostAirplane, result.enemiesDestroyed, result.killstreak, result.remainingArmour, result.missiles ) );
	}
}
