/*
 * Ship enemy that drifts each physics step, checks range to its target every half second to start
 * or stop a machinegun coroutine, and launches missiles on a timer. The shoot flag links the
 * coroutines: Shoot sets it and loops while it stays true, and CheckDistance clears it when the
 * target leaves range.
 */
using UnityEngine;
using System.Collections;

public class ShipAI : EnemyAI
{
	public Transform body;
	
	public GameObject missilePrefab;
	
	public Transform missileLauncher;
	
	public float missileInterval;
	
	private bool shoot = false;
	
	private Vector3 targetDir;
	
	private float step;
	
	private Vector3 newDir;
	
	private Vector3 mgunRt;
	
	public bool attackTarget;

	public float missileDistance = 5000;

	protected override void OnStart()
	{
		if(attackTarget)
			target = GameObject.FindWithTag("DefendTarget");
		else
			target = GameObject.FindWithTag("Player");
		
		damageReceiver = GetComponent<DamageReceiver>();
		damageReceiver.EnemyAI = this;
		
		StartCoroutine("CheckDistance");
		StartCoroutine("ShootMissile");
	}
	
	protected override void OnFixedUpdate()
	{
		// Translate uses local space, so the ship moves 0.01 units along its own x and z every
		// fixed step.
		transform.Translate(0.01f, 0, 0.01f);
	}
	
	public override void Reactivate ()
	{
		StartCoroutine("CheckDistance");
		StartCoroutine("ShootMissile");
	}
	
	private System.Collections.IEnumerator CheckDistance()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			
			if(Vector3.Distance(transform.position, target.transform.position) < shootDistance)
			{
				if(!shoot)
				{
					// Shoot sets shoot before its first yield, so by the next check the flag
					// already blocks a second start.
					StartCoroutine("Shoot");
					if(machinegun.audio)
						machinegun.audio.Play();
				}
			}
			else
			{
				if(shoot)
				{
					shoot = false;
					body.localRotation = Quaternion.identity;
					if(machinegun.audio)
						machinegun.audio.Stop();
				}
			}
			
			if(damageReceiver.HitPointsLeft <= 0)
			{
				StopCoroutine("Shoot");
				
				StopCoroutine("ShootMissile");
				if(machinegun.audio)
					machinegun.audio.Stop();
			}
		}
	}
	
	private System.Collections.IEnumerator Shoot()
	{
		shoot = true;
		while(shoot)
		{
			machinegun.LookAt(target.transform);
			mgunRt = machinegun.rotation.eulerAngles - transform.rotation.eulerAngles;
			// Fires only when the gun's yaw is within 60 degrees of the ship's; for example, a
			// difference of 330 becomes -30 through DeltaAngle and fires.
			if(Mathf.Abs(Mathf.DeltaAngle(0, mgunRt.y)) < 60)
			{
				Vector3 accuracyRnd = new Vector3(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), 0);
				Quaternion rot = new Quaternion();
				rot.eulerAngles = machinegun.eulerAngles + accuracyRnd;
				AmmoPool.Instance.PopEnemyBullet(machinegun.position, rot);
			}
			yield return new WaitForSeconds(shootInterval);
		}
	}
	
	private System.Collections.IEnumerator ShootMissile()
	{
		yield return new WaitForSeconds(Random.RandomRange(0,missileInterval));
		while(true)
		{
			yield return new WaitForSeconds(missileInterval);
			if(Vector3.Distance(transform.position, target.transform.position) < missileDistance)
			{
				MissilePool.Instance.EnemyLaunch(MissilePool.Type.ENEMY_SIMPLE, missileLauncher, target.transform, 0);
				// The pilot warning plays only when the target is the player, that is, when
				// attackTarget is false.
				if(!attackTarget)
					PilotMessages.Instance.PlayMessage(PilotMessages.Message.INCOMING_MISSILE);
			}
		}
	}
	
	public override void Destroyed ()
	{
	}
}
