using UnityEngine;

public class ScreenInput : MonoSingleton<ScreenInput> {
	public void Deactivate() { enabled = false; }
}
