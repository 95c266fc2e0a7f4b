using UnityEngine;

public class FollowAirplane : MonoSingleton<FollowAirplane> {
	public Camera cam1;

	/// Stops following the airplane.
	public void EndMission() { enabled = false; }
}
