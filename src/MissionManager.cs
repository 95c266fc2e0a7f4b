/*
 * Scene singleton holding the current Mission, read through CurrentMission.
 */
using UnityEngine;

public class MissionManager : MonoSingleton<MissionManager> {
	public Mission currentMission;
	public Mission CurrentMission { get { return currentMission; } }
}
