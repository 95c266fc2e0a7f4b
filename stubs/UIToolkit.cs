// Stand-in for the UIToolkit 2D UI library, a renderer that can't be had here. It draws nothing;
// it keeps what was added (each toolkit's sprites, each UIText's text instances with their text,
// colour, visibility, position and scale) so that a host or a test can read the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIToolkit : MonoBehaviour
{
	public List<UISprite> sprites = new List<UISprite>();
	public List<UIText> texts = new List<UIText>();

	public UISprite addSprite(string file, int x, int y)
	{
		UISprite sprite = new UISprite { file = file, position = new Vector3(x, y, 0) };
		sprites.Add(sprite);
		return sprite;
	}
}

public enum UITextAlignMode { Left, Center }
public enum UITextLineWrapMode { MinimumLength }

/// <summary>Positions are kept in pixels, from the given proportions of the screen.</summary>
public class UIObject
{
	public UIObject parentUIObject;
	public Vector3 position;
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = Color.white;
	public bool hidden;
	public int zIndex;

	public void positionFromTopLeft(float top, float left) { position = new Vector3(left * Screen.width, top * Screen.height, 0); }
	public void positionFromCenter(float top, float left) { position = new Vector3((0.5f + left) * Screen.width, (0.5f + top) * Screen.height, 0); }
	public void positionFromBottomRight(float bottom, float right) { position = new Vector3((1 - right) * Screen.width, (1 - bottom) * Screen.height, 0); }
	public void positionCenter() { positionFromCenter(0, 0); }
}

public class UISprite : UIObject
{
	public string file;
	public float width, height;
	public void setSize(float width, float height) { this.width = width; this.height = height; }
}

/// <summary>Scaling sets the end scale at once.</summary>
public class UITextInstance : UIObject
{
	public string text;
	public bool autoRefreshPositionOnScaling = true;
	public void scaleTo(float duration, Vector3 target, Func<float, float> ease) { scale = target; }
	public void scaleFromTo(float duration, Vector3 start, Vector3 target, Func<float, float> ease) { scale = target; }
}

public class UIText
{
	public UITextAlignMode alignMode;
	public UITextLineWrapMode wrapMode;
	public float lineWrapWidth;
	public List<UITextInstance> textInstances = new List<UITextInstance>();

	public UIText(UIToolkit manager, string fontName, string textureFile) { manager.texts.Add(this); }

	public UITextInstance addTextInstance(string text, float x, float y, float scale)
	{
		UITextInstance instance = new UITextInstance { text = text, position = new Vector3(x, y, 0), scale = new Vector3(scale, scale, scale) };
		textInstances.Add(instance);
		return instance;
	}
}

public class UIHorizontalLayout : UIObject
{
	public List<UIObject> children = new List<UIObject>();
	public UIHorizontalLayout(int spacing) {}
	public void beginUpdates() {}
	public void endUpdates() {}
	public void addChild(UIObject child) { children.Add(child); }
}

public class UIVerticalLayout : UIObject {}

public static class Easing
{
	public static class Circular { public static float easeOut(float t) { return (float)Math.Sqrt(1 - (t - 1) * (t - 1)); } }

	public static class Bounce
	{
		public static float easeOut(float t)
		{
			if(t < 1 / 2.75f) return 7.5625f * t * t;
			if(t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if(t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
