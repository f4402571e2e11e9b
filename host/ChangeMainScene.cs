// ChangeMainScene as its scene file holds it: the story or day label that fades in, a full-screen
// tap area and the touch label.
using UnityEngine;

namespace Host
{
	public static class ChangeMainScene
	{
		public static void Build()
		{
			var ui = new GameObject("UI Root");
			var manager = TitleScene.Child(ui, "ChangeMainSceneManager").AddComponent<ChangeMainSceneManagerScript>();

			var area = TitleScene.Child(ui, "TouchArea").AddComponent<UIWidget>();
			area.width = Screen.width;
			area.height = Screen.height;
			area.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(manager, "GamenOnClick"));

			manager.TextLabel = TitleScene.Child(ui, "TextLabel").AddComponent<UILabel>();
			manager.TextLabel.alpha = 0f;
			var fade = manager.TextLabel.gameObject.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.to = 1f;
			fade.duration = 0.5f;
			fade.onFinished.Add(new EventDelegate(manager, "TweenAlphaEnd"));

			manager.TouchLabelObj = TitleScene.Child(ui, "TouchLabel");
			manager.TouchLabelObj.AddComponent<UILabel>();
			var text = manager.TouchLabelObj.AddComponent<UILabelLocalize>();
			text.JP_Text = "画面をタップしてね";
			text.EN_Text = "Tap the screen";
		}
	}
}
