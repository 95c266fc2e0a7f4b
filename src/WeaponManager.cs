using UnityEngine;

/// <summary>
/// The player's missiles; a retry gives back those spent in the attempt.
/// </summary>
public class WeaponManager : MonoSingleton<WeaponManager> {
	public int missiles;

	private int missilesAtStart;

	void Start() {
		missilesAtStart = missiles;
	}

	public void Retry() {
		missiles = missilesAtStart;
	}
}
