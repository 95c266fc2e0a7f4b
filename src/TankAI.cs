/*
 * Ground enemy that, unless holdFire is set, checks range every half second and fires leading
 * shots at its target. When destroyed, it stops moving and firing and removes itself after 60
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class TankAI : EnemyAI
{
	public Transform body;

	public GameObject explosion;
	
	public bool attackTarget;
	
	private PathFollower pathF;
	
	private bool shoot = false;
	
	public bool holdFire;
	
	private Vector3 targetDir;
	
	private float step;
	
	private Vector3 newDir;
	
	private Vector3 mgunRt;

	
	protected override void OnStart()
	{
		if(attackTarget)
			target = GameObject.FindWithTag("DefendTarget");
		else
			target = GameObject.FindWithTag("enemyAimTgt");
		
		damageReceiver = GetComponent<DamageReceiver>();
		
		pathF = GetComponent<PathFollower>();
		
		// With holdFire set, no range checks run, so the tank never fires.
		if(!holdFire)
			StartCoroutine("CheckDistance");
	}
	
	public override void Reactivate ()
	{
		
		if(!holdFire)
			StartCoroutine("CheckDistance");
	}
	
	private void FixedUpdate()
	{
		// Stops path following once dead, whether or not Destroyed has been called.
		if(damageReceiver.HitPointsLeft <= 0)
		{
			pathF.enabled = false;
		}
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
					if(machinegun.GetComponent<AudioSource>())
					    machinegun.GetComponent<AudioSource>().Stop();
				}
			}
			
			if(damageReceiver.HitPointsLeft <= 0)
			{
				StopCoroutine("Shoot");
			}
		}
	}
	
	private System.Collections.IEnumerator Shoot()
	{
		shoot = true;
		while(shoot)
		{
			// Leads the aim by the speed of MoverController.Instance's rigidbody, whichever object
			// is the target: speed 100 at distance 600 gives 100*600/1200 = 50 units ahead along
			// the target's forward direction.
			float prediction = MoverController.Instance.rigidbody.velocity.magnitude * Vector3.Distance(transform.position, target.transform.position) / 1200;
			Vector3 pos = target.transform.position + target.transform.forward * prediction;
			machinegun.LookAt(pos);
			mgunRt = machinegun.rotation.eulerAngles - transform.rotation.eulerAngles;
			// Only fires within 60 degrees of yaw either side of the tank's heading.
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
	
	public override void Destroyed ()
	{
		pathF.enabled = false;
		
		StopCoroutine("CheckDistance");
		StopCoroutine("Shoot");
		// Explode waits 60 seconds before destroying the object, leaving the wreck in place
		// meanwhile.
		StartCoroutine("Explode");
		
		if(machinegun.audio)
			machinegun.audio.Stop();
	}
	
	private System.Collections.IEnumerator Explode()
	{
		yield return new WaitForSeconds(60);
		Destroy(gameObject);
	}
}
