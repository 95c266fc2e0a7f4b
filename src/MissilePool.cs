using UnityEngine;

public class MissilePool : MonoSingleton<MissilePool>
{
	public enum Type { ENEMY_SIMPLE }

	/// One prefab for each Type.
	public GameObject[] prefabs;
	public int size;

	private GameObject[,] missiles;
	private int[] next;

	private void Start()
	{
		missiles = new GameObject[prefabs.Length, size];
		next = new int[prefabs.Length];
		for(int t = 0; t < prefabs.Length; t++)
			for(int i = 0; i < size; i++)
			{
				missiles[t, i] = Instantiate(prefabs[t]);
				missiles[t, i].SetActive(false);
			}
	}

	/// Places the next missile of the type at the launcher, aimed at the target, and switches it on.
	public void EnemyLaunch(Type type, Transform launcher, Transform target, int n)
	{
		int t = (int)type;
		GameObject missile = missiles[t, next[t]];
		next[t] = (next[t] + 1) % size;
		missile.transform.position = launcher.position;
		missile.transform.LookAt(target);
		missile.SetActive(true);
	}

	/// Switches off every missile and the pool.
	public void Disable()
	{
		foreach(GameObject missile in missiles)
			missile.SetActive(false);
		gameObject.SetActive(false);
	}
}
