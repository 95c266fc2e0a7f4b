using UnityEngine;

public class ScoreManager : MonoSingleton<ScoreManager> {
	/// Seconds after a kill within which the next one raises the multiplier.
	public float streakTime;

	private int score;
	private int multiplier;
	private int maxMultiplier;
	private float lastKill = float.MinValue;

	public int TotalMissionScore { get { return score; } }
	public int MaxMultiplier { get { return maxMultiplier; } }

	/// <summary>
	/// Reported by DamageReceiver: the points count times the multiplier, which a kill within
	/// streakTime of the one before raises and any other starts again at 1.
	/// </summary>
	public void EnemyKilled( int points ) {
		if( !enabled )
			return;
		multiplier = Time.time - lastKill <= streakTime ? multiplier + 1 : 1;
		lastKill = Time.time;
		maxMultiplier = System.Math.Max( maxMultiplier, multiplier );
		score += points * multiplier;
		MissionManager.Instance.CurrentMission.kills++;
	}

	public void Disable() {
		enabled = false;
	}
}
