/*
 * Holds the click, cancel and confirm sounds; each method plays one.
 */
using UnityEngine;

public class AudioHolder : MonoSingleton<AudioHolder> {
	public AudioSource click, cancel, confirm;

	public void Click() { click.Play(); }
	public void Cancel() { cancel.Play(); }
	public void Confirm() { confirm.Play(); }
}
