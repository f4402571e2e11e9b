// The scene builders: each builds its scene's objects as the scene file would.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>Registers every scene's builder with the engine.</summary>
		public static void Register()
		{
			Engine.RegisterScene("TitleScene", TitleScene.Build);
			Engine.RegisterScene("ChangeMainScene", ChangeMainScene.Build);
			Engine.RegisterScene("MainScene", MainScene.Build);
			Engine.RegisterScene("ResultScene", ResultScene.Build);
		}
	}
}
