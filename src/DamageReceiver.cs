using UnityEngine;

public class DamageReceiver : MonoBehaviour
{
	public float hitPoints;
	/// Score for the kill.
	public int points;

	private EnemyAI enemyAI;

	public float HitPointsLeft { get { return hitPoints; } }

	/// Set by ShipAI; else the EnemyAI on the same object.
	public EnemyAI EnemyAI
	{
		get { return enemyAI ? enemyAI : GetComponent<EnemyAI>(); }
		set { enemyAI = value; }
	}

	/// <summary>
	/// When the hit points first reach zero the enemy is destroyed and the kill reported.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		if(hitPoints <= 0)
			return;

		hitPoints -= damage;
		if(hitPoints <= 0)
		{
			EnemyAI.Destroyed();
			ScoreManager.Instance.EnemyKilled(points);
		}
	}
}
