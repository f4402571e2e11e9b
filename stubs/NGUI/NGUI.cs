// Stand-in for NGUI: widgets, labels, sprites, buttons, alpha tweens, AddChild and Destroy, and
// the UI camera's delivery of OnPress and OnClick.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;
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

/// <summary>A call of a public method by name on a target behaviour.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (target != null && !string.IsNullOrEmpty(methodName)) Engine.CallNamed(target, methodName, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>
/// Plays while enabled, in its direction, from its current factor; at either end it samples the
/// end, disables itself and runs onFinished. Unscaled time, as NGUI's default ignoreTimeScale.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	float direction = 1f;
	bool started;

	void Update() { DoUpdate(); }

	public void PlayForward() { Play(1f); }
	public void PlayReverse() { Play(-1f); }

	void Play(float dir)
	{
		direction = dir;
		if (!enabled)
		{
			enabled = true;
			started = false;
		}
		DoUpdate();
	}

	void DoUpdate()
	{
		// The first update after a start samples the current factor without advancing.
		float delta = started ? Time.unscaledDeltaTime : 0f;
		started = true;
		factor += duration > 0f ? delta / duration * direction : direction;
		if (factor > 1f || factor < 0f || duration <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			OnUpdate(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(factor);
	}

	protected virtual void OnUpdate(float factor) { }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	/// <summary>A copy of prefab under parent (local position zero, no rotation, scale one, the parent's layer), or at the root.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		if (parent == null) return UnityEngine.Object.Instantiate(prefab);
		GameObject go = UnityEngine.Object.Instantiate(prefab, parent.transform);
		Transform t = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>Takes a GameObject out of its parent and destroys it at the end of the frame.</summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		if (!obj) return;
		if (obj is GameObject go) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}
}

/// <summary>NGUI's camera: finds what a touch hits and sends it OnPress and OnClick.</summary>
public static class UICamera
{
	/// <summary>The top-most active full-screen widget that takes touches: highest depth, then last in hierarchy order.</summary>
	public static GameObject TouchArea()
	{
		GameObject best = null;
		int bestDepth = int.MinValue;
		foreach (GameObject go in Engine.LiveObjects())
		{
			UIWidget w = go.GetComponent<UIWidget>();
			if (!go.activeInHierarchy || w == null || !w.enabled || w.width < Screen.width || w.height < Screen.height || !TakesTouch(go)) continue;
			if (w.depth < bestDepth) continue;
			best = go;
			bestDepth = w.depth;
		}
		return best;
	}

	static bool TakesTouch(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if (mb.enabled && (mb is UIButton || Engine.FindMethod(mb.GetType(), "OnPress") != null || Engine.FindMethod(mb.GetType(), "OnClick") != null)) return true;
		return false;
	}

	public static void Press(GameObject go)
	{
		if (go.activeInHierarchy) Engine.SendMessage(go, "OnPress", true);
	}

	/// <summary>OnPress(false), then the click (UIButton runs its onClick), while the object stays active.</summary>
	public static void Release(GameObject go)
	{
		if (go.activeInHierarchy) Engine.SendMessage(go, "OnPress", false);
		if (go.activeInHierarchy) Engine.SendMessage(go, "OnClick", null);
	}
}
