using UnityEngine;

public class UIManager : MonoSingleton<UIManager> {
	public UIToolkit uiHangarEnd, uiText, uiGameplay;
}
