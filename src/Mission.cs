/// <summary>
/// Serializable mission record; KillsProp divides kills by enemies as floats, so 2 of 4 gives 0.5
/// and KillsBalance shows 2/4.
/// </summary>
[System.Serializable]
public class Mission {
	public string missionName;
	public int missionID;
	public int reward;
	public int enemies;
	public int kills;

	public float KillsProp { get { return (float)kills / enemies; } }
	public string KillsBalance { get { return kills + "/" + enemies; } }

	public string GetLocalizedMsg( string tag ) {
		return Localization.GlobalStr( tag );
	}
}
