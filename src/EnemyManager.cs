/*
 * Empty scene singleton; the mission builder parents every enemy under its object.
 */
using UnityEngine;

public class EnemyManager : MonoSingleton<EnemyManager> {}
