// Pieces the scene builders share: children, buttons, labels, full-screen touch areas, fading
// labels, and SpriteStudio roots with placeholder animation data.
using System.Collections.Generic;
using Library_SpriteStudio.Data;
using UnityEngine;

namespace Host
{
	static class Parts
	{
		internal static GameObject Child(GameObject parent, string name, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		/// <summary>A button whose click calls target's method.</summary>
		internal static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method, bool active = true)
		{
			GameObject go = Child(parent, name, active);
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
			return go;
		}

		/// <summary>A label; with texts, UILabelLocalize sets the Japanese or English one.</summary>
		internal static UILabel Label(GameObject parent, string name, string jp = null, string en = null, bool active = true)
		{
			var l = Child(parent, name, active).AddComponent<UILabel>();
			if (jp == null) return l;
			var loc = l.gameObject.AddComponent<UILabelLocalize>();
			loc.JP_Text = jp;
			loc.EN_Text = en;
			return l;
		}

		internal static T FullScreen<T>(T w) where T : UIWidget
		{
			w.width = Screen.width;
			w.height = Screen.height;
			return w;
		}

		/// <summary>A full-screen touch area whose tap calls target's method.</summary>
		internal static GameObject TouchArea(GameObject parent, MonoBehaviour target, string method)
		{
			GameObject go = Button(parent, "TouchArea", target, method);
			FullScreen(go.AddComponent<UIWidget>());
			return go;
		}

		/// <summary>The text label that fades in when shown; each fade's end calls TweenAlphaEnd.</summary>
		internal static UILabel FadingLabel(GameObject parent, MonoBehaviour target, float duration)
		{
			UILabel l = Label(parent, "TextLabel");
			l.alpha = 0f;
			var tw = l.gameObject.AddComponent<TweenAlpha>();
			tw.from = 0f;
			tw.to = 1f;
			tw.duration = duration;
			tw.onFinished.Add(new EventDelegate(target, "TweenAlphaEnd"));
			return l;
		}

		/// <summary>Placeholder animation data at 30 frames a second, with user-data keys (frame, number).</summary>
		internal static Animation Anim(string name, int frames, params (int frame, uint number)[] keys)
		{
			var a = new Animation { Name = name, FrameCount = frames };
			foreach (var k in keys) a.UserData.Add(new KeyUserData { Frame = k.frame, Number = k.number });
			return a;
		}

		/// <summary>A SpriteStudio root with its animations, playing animation initial (-1: none) once on start.</summary>
		internal static Script_SpriteStudio_Root SS(GameObject go, int initial, params Animation[] anims)
		{
			var root = go.AddComponent<Script_SpriteStudio_Root>();
			root.DataAnimation = new List<Animation>(anims);
			root.AnimationNoInitial = initial;
			return root;
		}
	}
}
