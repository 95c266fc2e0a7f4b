/*
 * Holds the player's life and full life; LifeNormalized divides them, so 80 of 100 gives 0.8 and
 * LifePercent 80.
 */
using UnityEngine;

public class AirplaneMotion : MonoSingleton<AirplaneMotion> {
	public float life, fullLife;

	public float LifeNormalized { get { return life / fullLife; } }
	public float LifePercent { get { return LifeNormalized * 100; } }

	/// Stops the plane where it is.
	public void ResetPlanePosition() {
		rigidbody.velocity = Vector3.zero;
	}
}
