using UnityEngine;
using System.Collections;

public class VehicleAI : EnemyAI
{
	/// <summary>
	/// Distance below which the renderer is on; checked once per second.
	/// </summary>
	public Renderer render;		// Renderer component to switch on/off when distance to player is greater/less than a threashold

	public int distance;
	
	private PathFollower pathF;

	public Vector3 randomForce;
	public Vector3 randomRotation;

	protected override void OnStart()
	{
		target = GameObject.FindWithTag("Player");
		damageReceiver = GetComponent<DamageReceiver>();
		pathF = GetComponent<PathFollower>();
		StartCoroutine("CheckDistance");
	}
	
	protected override void OnFixedUpdate()
	{
	}

	private void Update()
	{
#if UNITY_EDITOR
		// Testing
		if(Input.GetKeyDown(KeyCode.Y))
			damageReceiver.ApplyDamage(50);
#endif

	}

	private System.Collections.IEnumerator CheckDistance()
	{
		while (true) {
			
			//check every second
			yield return new WaitForSeconds(1);
			
			// If target distance less than threashold, switch on Mesh Rendering, else switch it off 
			if (Vector3.Distance (transform.position, target.transform.position) < distance) {

					render.enabled = true;
			} else {
					
					render.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Turns the vehicle into a free physics body and throws it with a random impulse and spin in
	/// each axis within plus or minus the set ranges.
	/// </summary>
	public override void Destroyed ()
	{
		pathF.enabled = false;
		
		// Gravity and non-kinematic must be set before the impulses, or they have no effect.
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		
		Vector3 force;
		force.x = Random.Range(-randomForce.x, randomForce.x);
		force.y = Random.Range(-randomForce.y, randomForce.y);
		force.z = Random.Range(-randomForce.z, randomForce.z);
		
		Vector3 torque;
		torque.x = Random.Range(-randomRotation.x, randomRotation.x);
		torque.y = Random.Range(-randomRotation.y, randomRotation.y);
		torque.z = Random.Range(-randomRotation.z, randomRotation.z);
		
		rigidbody.AddForce(force,ForceMode.Impulse);
		rigidbody.AddTorque(torque,ForceMode.Impulse);
		StopCoroutine("CheckDistance");
		// Removes the wreck after 10 seconds.
		StartCoroutine("Explode");
	}
	
	private System.Collections.IEnumerator Explode()
	{
		yield return new WaitForSeconds(10);
		Destroy(gameObject);
	}
}
