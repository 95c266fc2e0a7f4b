/*
 * Scene singleton whose Disable switches off its whole object.
 */
using UnityEngine;

public class EnemyCameraControl : MonoSingleton<EnemyCameraControl> {
	public void Disable() { gameObject.SetActive( false ); }
}
