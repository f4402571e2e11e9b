// The host's touches: taps and presses on the top-most full-screen touch area, clicks on buttons
// by name, delivered as NGUI's camera does; and the screen as text.
using System;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class Touch
	{
		static GameObject pressed;

		public static void Tap() { Press(); Release(); }

		public static void Press()
		{
			pressed = UICamera.TouchArea();
			if (pressed == null) { Console.WriteLine("? nothing to touch"); return; }
			UICamera.Press(pressed);
			Engine.Step();
		}

		public static void Release()
		{
			GameObject go = pressed ?? UICamera.TouchArea();
			pressed = null;
			if (go == null) { Console.WriteLine("? nothing to touch"); return; }
			UICamera.Release(go);
			Engine.Step();
		}

		public static void Click(string name)
		{
			GameObject button = null;
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == name && go.activeInHierarchy && go.GetComponent<UIButton>() != null) button = go;
			if (button == null) { Console.WriteLine("? no active button " + name); return; }
			UICamera.Press(button);
			Engine.Step();
			UICamera.Release(button);
			Engine.Step();
		}

		/// <summary>The active labels' text, sprites' names and buttons, in hierarchy order.</summary>
		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c is UILabel l && l.enabled) sb.Append("label ").Append(go.name).Append(": ").AppendLine(l.text.Replace("\n", "\\n"));
					else if (c is UISprite s && s.enabled) sb.Append("sprite ").Append(go.name).Append(": ").AppendLine(s.spriteName);
					else if (c is UIButton b && b.enabled) sb.Append("button ").AppendLine(go.name);
				}
			}
			return sb.ToString();
		}
	}
}
