using UnityEngine;

/// <summary>
/// Base of the enemies: Start and FixedUpdate hand on to OnStart and OnFixedUpdate, which the kinds
/// override.
/// </summary>
public class EnemyAI : MonoBehaviour
{
	public GameObject target;
	public DamageReceiver damageReceiver;
	public Transform machinegun;
	public float shootDistance;
	public float accuracy;
	public float shootInterval;

	private void Start()
	{
		OnStart();
	}

	private void FixedUpdate()
	{
		OnFixedUpdate();
	}

	/// Aims at the player and takes the DamageReceiver beside it.
	protected virtual void OnStart()
	{
		target = GameObject.FindWithTag("Player");
		damageReceiver = GetComponent<DamageReceiver>();
	}

	protected virtual void OnFixedUpdate()
	{
	}

	public virtual void Reactivate()
	{
	}

	public virtual void Destroyed()
	{
	}
}
