/*
 * Scene singleton whose OnPause disables the component, leaving its object active.
 */
using UnityEngine;

public class MinimapCamera : MonoSingleton<MinimapCamera> {
	public void OnPause() { enabled = false; }
}
