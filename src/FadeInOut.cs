using UnityEngine;

public class FadeInOut : MonoSingleton<FadeInOut> {
	public float duration;
	/// Black over the screen, from 0 to 1.
	public float alpha;

	private bool fading;

	public void fadeIn() {
		fading = true;
	}

	void Update() {
		if( fading )
			alpha = System.Math.Min( 1, alpha + Time.deltaTime / duration );
	}
}
