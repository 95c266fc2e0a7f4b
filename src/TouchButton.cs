using UnityEngine;

[System.Serializable]
public class TouchButton {
	public Rect rect;
	public Texture texture;
	public Texture onNormal;
	public Texture onPressed;
	public System.Action onExit;

	private bool pressed;

	public void SetRectAndArea( Rect rect ) {
		this.rect = rect;
	}

	/// <summary>
	/// A press inside shows onPressed; its release inside runs onExit. The touch is y up, the GUI
	/// y down.
	/// </summary>
	public void CheckAndDrawOnGUI() {
		Vector3 touch = Input.mousePosition;
		bool inside = rect.Contains( new Vector3( touch.x, Screen.height - touch.y, 0 ) );
		if( Input.GetMouseButtonDown( 0 ) && inside ) {
			pressed = true;
			texture = onPressed;
		}
		if( Input.GetMouseButtonUp( 0 ) && pressed ) {
			pressed = false;
			texture = onNormal;
			if( inside && onExit != null )
				onExit();
		}
		GUI.DrawTexture( rect, texture );
	}
}
