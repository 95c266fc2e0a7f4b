using UnityEngine;

public class AmmoPool : MonoSingleton<AmmoPool>
{
	public GameObject enemyBulletPrefab;
	public int size;

	private GameObject[] enemyBullets;
	private int next;

	private void Start()
	{
		enemyBullets = new GameObject[size];
		for(int i = 0; i < size; i++)
		{
			enemyBullets[i] = Instantiate(enemyBulletPrefab);
			enemyBullets[i].SetActive(false);
		}
	}

	/// Places and switches on the next enemy bullet, the oldest when all are out.
	public void PopEnemyBullet(Vector3 position, Quaternion rotation)
	{
		GameObject bullet = enemyBullets[next];
		next = (next + 1) % size;
		bullet.transform.position = position;
		bullet.transform.rotation = rotation;
		bullet.SetActive(true);
	}
}
