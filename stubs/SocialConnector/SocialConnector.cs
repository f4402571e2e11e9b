// Stand-in for SocialConnector: records and prints what is shared.
using System.Collections.Generic;
using UnityEngine;

public static class SocialConnector
{
	/// <summary>The texts shared since the engine started.</summary>
	public static readonly List<string> Shared = new List<string>();
	static SocialConnector() { Engine.Resetting += Shared.Clear; }

	public static void Share(string text, string url, string textureUrl)
	{
		Shared.Add(text);
		Debug.Log("SocialConnector.Share: " + text + " " + url + (string.IsNullOrEmpty(textureUrl) ? "" : " image " + textureUrl));
	}
}
