// Stand-in for NGUI: widgets, labels, sprites, buttons, alpha tweens and AddChild.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height = 100;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public void PlayForward() { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public void PlayReverse() { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public static void Destroy(UnityEngine.Object obj) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}

/// <summary>NGUI's camera: finds what a touch hits and sends it OnPress and OnClick.</summary>
public static class UICamera
{
	public static GameObject TouchArea() { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public static void Press(GameObject go) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public static void Release(GameObject go) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}
