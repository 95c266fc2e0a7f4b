/*
 * Holds the warning sound; it can stop that sound or switch the HUD off.
 */
using UnityEngine;

public class HUD : MonoSingleton<HUD> {
	public AudioSource constantWarning;

	public void StopConstantWarning() { constantWarning.Stop(); }
	public void Disable() { gameObject.SetActive( false ); }
}
