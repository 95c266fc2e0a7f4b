/*
 * Scene singleton whose Disable switches off its whole object.
 */
using UnityEngine;

public class AvatarPlayback : MonoSingleton<AvatarPlayback> {
	public void Disable() { gameObject.SetActive( false ); }
}
