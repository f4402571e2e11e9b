// ChangeMainScene as its scene file holds it: the story or day label that fades in, a full-screen
// tap area and the touch label.
using UnityEngine;
using static Host.Parts;

namespace Host
{
	public static class ChangeMainScene
	{
		public static void Build()
		{
			var ui = new GameObject("UI Root");
			var manager = Child(ui, "ChangeMainSceneManager").AddComponent<ChangeMainSceneManagerScript>();
			TouchArea(ui, manager, "GamenOnClick");
			manager.TextLabel = FadingLabel(ui, manager, 0.5f);
			manager.TouchLabelObj = Label(ui, "TouchLabel", "画面をタップしてね", "Tap the screen").gameObject;
		}
	}
}
