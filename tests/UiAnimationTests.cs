/*
 * Checks UI scripts and SpriteStudio animation roots frame by frame at 30 frames a second. It
 * covers rising texts, popup dialogs and their callbacks, labels chosen by language, an enemy
 * shot's timed removal, and the title's keyed and looping animations. Child, Root and Anime build
 * the parts in small scenes, and Steps advances one frame at a time so timings are checked to the
 * frame. CheckRise holds the shared timeline of a half-second rise.
 */
using System;
using System.Collections.Generic;
using Library_SpriteStudio.Data;
using UnityEngine;
using Xunit;

public class UiAnimationTests : World
{
	/// <summary>
	/// Parents with worldPositionStays false, so the child's local position stays zero under a
	/// moved root.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static void Steps(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

	/// <summary>A rise of 0.5 s to the top at 30 frames a second, its tweens starting after startFrames.</summary>
	static void CheckRise(GameObject go, Func<float> alpha, float top, int startFrames)
	{
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		Assert.Equal(0f, alpha());
		Steps(startFrames + 3);
		Assert.Equal(1f, alpha(), 2);
		Steps(3);
		// Six frames in, 0.2 of 0.5 s, the rise is linear at 0.4 of the top: 20 for a top of 50.
		Assert.Equal(top * 0.4f, go.transform.localPosition.y, 3);
		Steps(6);
		Assert.Equal(1f, alpha(), 2);
		// Frames 12 to 14 fade the text out; it stays active until frame 15, when it hides at the
		// top.
		Steps(2);
		Assert.True(alpha() < 0.05f);
		Assert.True(go.activeSelf);
		Steps(1);
		Assert.False(go.activeSelf);
		Assert.Equal(top, go.transform.localPosition.y, 3);
	}

	[Fact]
	public void PowerUpAndPointTextsRiseFadeAndHide()
	{
		GameObject lv = null, pf = null;
		UILabel label = null, pfLabel = null;
		UISprite pfSprite = null;
		Scene("Result", () =>
		{
			var root = new GameObject("UI Root");
			root.transform.position = new Vector3(100, 200, 0);
			lv = Child(root, "LevelUp");
			label = lv.AddComponent<UILabel>();
			lv.AddComponent<LevelupScript>();
			lv.SetActive(false);
			pf = Child(root, "PointFusoku");
			var ps = pf.AddComponent<PointFusokuScript>();
			ps.LabelSc = pfLabel = Child(pf, "Label").AddComponent<UILabel>();
			ps.SpriteSc = pfSprite = Child(pf, "Point").AddComponent<UISprite>();
			pf.SetActive(false);
		});

		// The level-up text waits a frame before its tweens; a second call while it rises starts it over.
		lv.GetComponent<LevelupScript>().DrawPowerUpObj();
		// Seven frames are one wait plus six of tween, 0.4 of the 50 rise, so world y is 200 + 20
		// = 220.
		Steps(7);
		Assert.Equal(220f, lv.transform.position.y, 3);
		lv.GetComponent<LevelupScript>().DrawPowerUpObj();
		CheckRise(lv, () => label.alpha, 50f, 1);
		Assert.Empty(lv.GetComponents<iTween>());

		pf.GetComponent<PointFusokuScript>().DrawPointFusokuObj();
		// The point text has no waiting frame, rises 60 and keeps its label and sprite alpha
		// equal.
		CheckRise(pf, () => { Assert.Equal(pfLabel.alpha, pfSprite.alpha); return pfLabel.alpha; }, 60f, 0);
	}

	[Fact]
	public void DialogButtonsCallBackAndCloseTheDialog()
	{
		GameObject cam = null;
		Scene("Result", () =>
		{
			cam = new GameObject("Camera");
			cam.layer = 5;
			var back = new GameObject("Back").AddComponent<UISprite>();
			back.width = Screen.width; back.height = Screen.height;
			back.gameObject.AddComponent<UIButton>();
			var sm = new GameObject("SoundManager").AddComponent<SoundManager>();
			sm.SE_System = new[] { Clip("se_piko", 1) };
		});

		GameObject prefab = Engine.Prefab("ReviewDialog");
		prefab.transform.localPosition = new Vector3(3, 4, 0);
		var pp = prefab.AddComponent<PopupScript>();
		pp.SetumeiLabel = Child(prefab, "Setumei").AddComponent<UILabel>();
		pp.SetumeiLabel2 = Child(prefab, "Setumei2").AddComponent<UILabel>();
		pp.PointLabel = Child(prefab, "Point").AddComponent<UILabel>();
		for (int i = 0; i < 3; i++) Child(prefab, "Button" + i).AddComponent<UIButton>().onClick.Add(new EventDelegate(pp, "Button" + i));
		// Button0 covers the screen above the back panel: a tap lands on it.
		UISprite full = pp.transform.Find("Button0").gameObject.AddComponent<UISprite>();
		full.width = Screen.width; full.height = Screen.height; full.depth = 5;

		for (int i = 0; i < 3; i++)
		{
			// AddChild puts a copy of the prefab under the camera with local position zero and the
			// camera's layer 5, dropping the prefab's (3, 4, 0).
			GameObject popup = NGUITools.AddChild(cam, prefab);
			Assert.Same(cam.transform, popup.transform.parent);
			Assert.Equal(Vector3.zero, popup.transform.localPosition);
			Assert.Equal(5, popup.layer);
			var ps = popup.GetComponent<PopupScript>();
			ps.SetSetumei("use points?");
			ps.SetSetumei2("or watch a video");
			ps.SetPointLabel("120");
			Assert.Equal("use points?or watch a video120", ps.SetumeiLabel.text + ps.SetumeiLabel2.text + ps.PointLabel.text);
			Assert.Same(popup.transform, ps.PointLabel.transform.parent);
			int got = -1;
			ps.SetButtonCallBack(n => got = n);
			// The first popup is closed by a plain tap that reaches the full-screen Button0, and
			// the others by clicking their buttons. Each reports its index and destroys the popup.
			if (i == 0) Host.Touch.Tap(); else Host.Touch.Click("Button" + i);
			Assert.Equal(i, got);
			Assert.True(popup == null);
		}
		// Texts were set on the copies only, so the prefab's label stays empty.
		Assert.Equal("", pp.SetumeiLabel.text);

		GameObject setumeiPrefab = Engine.Prefab("SetumeiDialog");
		var sd = setumeiPrefab.AddComponent<SetumeiDialogScript>();
		Child(setumeiPrefab, "BackButton").AddComponent<UIButton>().onClick.Add(new EventDelegate(sd, "BackButton"));
		// With a null parent the dialog stays at the root; BackButton destroys it and plays
		// se_piko.
		GameObject dialog = NGUITools.AddChild(null, setumeiPrefab);
		Assert.Null(dialog.transform.parent);
		Host.Touch.Click("BackButton");
		Assert.True(dialog == null);
		Assert.Contains(SoundManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "se_piko");
	}

	[Fact]
	public void LocalizedLabelsFollowTheSystemLanguage()
	{
		// French is expected to get the English text, like English.
		foreach (var (language, text) in new[] { (SystemLanguage.Japanese, "JP"), (SystemLanguage.English, "EN"), (SystemLanguage.French, "EN") })
		{
			Start(language: language);
			UILabel label = null;
			Scene("Title", () =>
			{
				label = new GameObject("Label").AddComponent<UILabel>();
				var lz = label.gameObject.AddComponent<UILabelLocalize>();
				lz.JP_Text = "JP";
				lz.EN_Text = "EN";
			});
			Engine.Step();
			Assert.Equal(text, label.text);
		}
	}

	static Script_SpriteStudio_Root Root(string name, int timesPlay, params Library_SpriteStudio.Data.Animation[] anims)
	{
		var root = new GameObject(name).AddComponent<Script_SpriteStudio_Root>();
		root.DataAnimation.AddRange(anims);
		root.TimesPlayInitial = timesPlay;
		return root;
	}

	static Library_SpriteStudio.Data.Animation Anime(string name, int frames, params (int frame, uint number)[] keys)
	{
		var a = new Library_SpriteStudio.Data.Animation { Name = name, FrameCount = frames, FramePerSecond = 30 };
		// Keys are added in the order given; the title test passes them out of frame order and
		// still sees them in frame order.
		foreach (var (frame, number) in keys) a.UserData.Add(new KeyUserData { Frame = frame, Number = number });
		return a;
	}

	[Fact]
	public void EnemyShotStopsAtItsKeyAndIsRemovedAfterItsTime()
	{
		var tamas = new List<TekiAtkOkTamaScript>();
		Scene("Main", () =>
		{
			foreach (bool anime in new[] { true, false })
			{
				// This is a 20-frame animation with key 1 at frame 5 and key 2 at frame 10. The
				// first shot has AnimeFlg set and the second does not.
				Script_SpriteStudio_Root root = Root("Tama", 0, Anime("anime_1", 20, (10, 2), (5, 1)));
				var tama = root.gameObject.AddComponent<TekiAtkOkTamaScript>();
				tama.SSRoot = root;
				tama.AnimeFlg = anime;
				tamas.Add(tama);
			}
		});

		Steps(5);
		Assert.True(tamas[0].SSRoot.IsPlaying);
		// The animated shot still plays after five frames, has stopped by the sixth, and stays
		// stopped.
		Steps(1);
		Assert.False(tamas[0].SSRoot.IsPlaying);
		Steps(30);
		Assert.False(tamas[0].SSRoot.IsPlaying);

		// DestroyObje hides only the animated shot at once; both objects survive 15 frames, 0.5 s,
		// and are gone on the 16th.
		foreach (TekiAtkOkTamaScript t in tamas) t.DestroyObje(0.5f);
		Assert.True(tamas[0].SSRoot.IsHidden);
		Assert.False(tamas[1].SSRoot.IsHidden);
		Steps(15);
		Assert.All(tamas, t => Assert.True(t != null));
		Steps(1);
		Assert.All(tamas, t => Assert.True(t == null));
	}

	[Fact]
	public void TitleAnimationsPassTheirKeysAndLoopTheStartButton()
	{
		Script_SpriteStudio_Root icon = null, start = null;
		GameObject sound = null, extension = null, leader = null;
		TitleManagerScript title = null;
		Scene("Title", () =>
		{
			icon = Root("IconBack", 1, Anime("anime_1", 20, (10, 2), (5, 1), (15, 3)));
			start = Root("StartButton", 1, Anime("anime_In", 10), Anime("anime_Loop", 6, (0, 7)));
			sound = new GameObject("Sound"); sound.SetActive(false);
			extension = new GameObject("Extension"); extension.SetActive(false);
			leader = new GameObject("LeaderBoard"); leader.SetActive(false);
			// Its Start needs the ad, game-center and share managers; here its callbacks are
			// wired to the roots as Start wires them.
			title = new GameObject("TitleManager").AddComponent<TitleManagerScript>();
			title.enabled = false;
			title.SoundObj = sound; title.ExtensionObj = extension; title.LeaderBoardObj = leader;
			title.StartSSRoot = start;
		});
		var keys = new List<uint>();
		int iconEnds = 0, startEnds = 0, loopKeys = 0;
		// Icon keys are recorded and then passed to the title's own handler, which reveals the
		// buttons.
		icon.FunctionUserData = (r, p, id, no, fd, fk, d, wb) => { keys.Add(d.Number); title.IconBackAnimeUserFunc(r, p, id, no, fd, fk, d, wb); };
		icon.FunctionPlayEnd = (r, o) => { iconEnds++; return true; };
		start.FunctionUserData = (r, p, id, no, fd, fk, d, wb) => loopKeys++;
		start.FunctionPlayEnd = (r, o) => { startEnds++; return title.FunctionCallBackPlayEnd(r, o); };

		Assert.Equal(1, start.IndexGetAnimation("anime_Loop"));
		Assert.Equal(-1, start.IndexGetAnimation("anime_None"));
		// By frame 6 only key 1 has fired and the sound object shows. By frame 21 keys 2 and 3
		// have followed in frame order and the extension object shows, while the leader board
		// stays hidden.
		Steps(6);
		Assert.Equal(new uint[] { 1 }, keys);
		Assert.True(sound.activeSelf);
		Assert.False(extension.activeSelf);
		Steps(15);
		Assert.Equal(new uint[] { 1, 2, 3 }, keys);
		Assert.True(extension.activeSelf);
		Assert.False(leader.activeSelf);
		Assert.Equal(1, iconEnds);
		Assert.False(icon.IsPlaying);

		// The start button's first animation ends once (frame 10); the title then loops animation 1.
		Assert.Equal(1, startEnds);
		Assert.Equal(1, start.AnimationNo);
		// The loop starts after the 10-frame anime_In and hits its frame-0 key once per six-frame
		// pass. That gives two by frame 21, then three more in 18 frames.
		Assert.Equal(2, loopKeys);
		Steps(18);
		Assert.Equal(5, loopKeys);
		Assert.Equal(1, startEnds);
		Assert.True(start.IsPlaying && start != null && icon != null);
	}
}
