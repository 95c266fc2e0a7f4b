using UnityEngine;

public static class RectUtility {
	/// Proportions of the screen to pixels.
	public static Rect PropToRect( Rect prop ) {
		return PropToRect( prop, new Rect( 0, 0, Screen.width, Screen.height ) );
	}

	/// Proportions of the area to pixels, not offset by the area's origin.
	public static Rect PropToRect( Rect prop, Rect area ) {
		return new Rect( prop.x * area.width, prop.y * area.height, prop.width * area.width, prop.height * area.height );
	}
}
