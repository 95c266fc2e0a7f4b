/*
 * Scene singleton whose Disable switches off its whole object.
 */
using UnityEngine;

public class LockTarget : MonoSingleton<LockTarget> {
	public void Disable() { gameObject.SetActive( false ); }
}
