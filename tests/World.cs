// Each test starts a new engine world on its own data folder.
using System;
using System.IO;
using Xunit;
using UnityEngine;

public abstract class World : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected World() { Start(); }

	/// <summary>A new engine start on the same data folder.</summary>
	protected void Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, SystemLanguage language = SystemLanguage.English, int seed = 0)
	{
		Engine.Echo = false;
		Engine.Reset(DataDir, platform, language, seed);
		Host.Scenes.Register();
	}

	/// <summary>Builds a scene from the given objects and loads it.</summary>
	protected static void Scene(string name, Action build)
	{
		Engine.RegisterScene(name, build);
		Engine.LoadScene(name);
	}

	protected static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	public virtual void Dispose()
	{
		Assert.Empty(Engine.Exceptions);
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
