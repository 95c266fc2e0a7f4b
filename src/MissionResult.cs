/// <summary>
/// Serializable outcome of one mission, which Analytics writes to the log.
/// </summary>
[System.Serializable]
public class MissionResult {
	public bool success;
	public bool lostAirplane;
	public int enemiesDestroyed;
	public int killstreak;
	public int remainingArmour;
	public int missiles;
}
