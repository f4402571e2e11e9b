// Stand-in for iTween: MoveTo and ValueTo over scaled time, with callbacks by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInOutBack }

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject target, Hashtable args) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public static void ValueTo(GameObject target, Hashtable args) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public static void Stop(GameObject target) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}
