/*
 * Periodically launches an enemy missile from the machinegun transform at the target while it is
 * within missileDistance.
 */
using UnityEngine;

public class MissileShooterAI : EnemyAI
{
	public float missileInterval;

	public float missileDistance = 5000;

	private void Start()
	{
		OnStart();
		StartCoroutine("ShootMissile");
	}

	private System.Collections.IEnumerator ShootMissile()
	{
		// A random first delay of up to one interval spreads out shooters spawned together.
		yield return new WaitForSeconds(Random.RandomRange(0,missileInterval));
		// Hit points are checked before each wait, so one launch may still follow a death during
		// the wait.
		while(damageReceiver.HitPointsLeft > 0)
		{
			yield return new WaitForSeconds(missileInterval);
			if(Vector3.Distance(transform.position, target.transform.position) < missileDistance)
			{
				MissilePool.Instance.EnemyLaunch(MissilePool.Type.ENEMY_SIMPLE, machinegun, target.transform, 0);
				if(target.CompareTag("Player"))
					PilotMessages.Instance.PlayMessage(PilotMessages.Message.INCOMING_MISSILE);
			}
		}
	}
}
