using UnityEngine;

public class FreeFlightManager : MonoSingleton<FreeFlightManager> {
	/// Target times in seconds, best first.
	public float[] targetTimes;

	private float time;

	/// Counts the seconds flown, while the airplane moves.
	void Update() {
		if( AirplaneMotion.Instance.enabled )
			time += Time.deltaTime;
	}

	public float GetTime() {
		return time;
	}

	/// Counting from 1: the top rank at or under the first target time, one less for each further one.
	public int CalcRank( int ranks ) {
		int rank = ranks;
		for( int i=0; i<targetTimes.Length && time > targetTimes[i]; i++ )
			rank--;
		return rank;
	}
}
