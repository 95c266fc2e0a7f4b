using UnityEngine;

/// <summary>
/// Base of the scene singletons: Awake makes the newest copy the instance.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	protected static T instance;
	public static T Instance { get { return instance; } }

	void Awake() {
		instance = (T)this;
	}
}
