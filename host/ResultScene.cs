// The ResultScene builder: the result screen after a game over with its buttons, and the prefabs it
// adds: the store, the review request, the video gift and help dialogs, the result tutorial, the
// stage-clear story and the point-up effect. Placeholder art: sprites are names only.
using UnityEngine;
using static Host.Parts;

namespace Host
{
	public static class ResultScene
	{
		/// <summary>The store rows in the order of EN_POWERUP_KIND: name, buy method, icon, Japanese and English text.</summary>
		static readonly string[][] Rows =
		{
			new[] { "GunDamage", "GunDamagePowerUpButton", "icon_gun_damage", "銃の威力", "Gun power" },
			new[] { "GunKankaku", "GunKankakuPowerUpButton", "icon_gun_kankaku", "連射速度", "Fire rate" },
			new[] { "GunTime", "GunTimePowerUpButton", "icon_gun_time", "銃の効果時間", "Gun time" },
			new[] { "Jump", "JumpPowerUpButton", "icon_jump", "ジャンプ回数", "Jumps" },
			new[] { "Hp", "HpPowerUpButton", "icon_hp", "体力", "HP" },
			new[] { "Luck", "LuckPowerUpButton", "icon_luck", "運", "Luck" },
		};

		public static void Build()
		{
			var root = new GameObject("UI Root");
			var rm = new GameObject("ResultManager").AddComponent<ResultManagerScript>();

			rm.NowScoreLabel = Label(root, "NowScoreLabel");
			rm.TotalScoreLabel = Label(root, "TotalScoreLabel");
			rm.HiScoreLabel = Label(root, "HiScoreLabel");
			rm.HighScoreObj = Sprite(root, "HighScore", "result_hiscore", false).gameObject;
			rm.HighScoreAnimeObj = Sprite(root, "HighScoreAnime", "result_hiscore_new", false).gameObject;
			rm.ModeBadgeSprite = Sprite(root, "ModeBadge", "", false);

			rm.KanjyouIconAnime = SS(Child(root, "KanjyouIcon", false), -1, Anim("high", 30), Anim("bad", 30), Anim("upgrade", 30), Anim("gift", 30));

			Button(root, "HomeButton", rm, "HomeBackButton");
			GameObject store = Button(root, "StoreButton", rm, "StoreButton");
			rm.StoreBadgeObj = Sprite(store, "StoreBadge", "badge_new", false).gameObject;
			Button(root, "ShareButton", rm, "ShareButton");
			rm.SetumeiButtonObj = Button(root, "HelpButton", rm, "SetumeiButton");
			Button(root, "RestartButton", rm, "RestartButton");
			rm.PresentObj = Button(root, "PresentButton", rm, "PresentButton", false);
			// the dialogs go under the front camera, drawn over the rest
			rm.UIFrontCameraObj = Child(root, "FrontCamera");

			rm.PreStoreDialogObj = Store();
			rm.PreReviewDialogObj = Popup("ReviewDialog",
				"楽しんでもらえていますか？\nよろしければレビューをお願いします！",
				"Enjoying the game?\nPlease rate it in the store!",
				"ReviewButton", "NeverButton", "LaterButton");
			rm.PreDougaDialogObj = Popup("DougaDialog", null, null, "WatchButton", "CancelButton");
			rm.PreSetumeiDialog = Popup("SetumeiDialog",
				"画面をタップでジャンプ！\n銃は自動で敵を撃つよ。\nポイントで強化しよう！",
				"Tap to jump!\nThe gun shoots by itself.\nSpend points on upgrades!",
				"CloseButton");
			rm.PreResultTutorialObj = Tutorial();
			rm.PreResultStageClerObj = StageClear();
			rm.PrePointUpParticle = Engine.Prefab("PointUpParticle");
		}

		/// <summary>The store: points label, six rows with their buy buttons, and the back button.</summary>
		static GameObject Store()
		{
			GameObject p = Engine.Prefab("StoreDialog");
			var pu = p.AddComponent<PowerUpScript>();
			pu.PointNumLabel = Label(p, "PointNumLabel");
			pu.PowerViewSc = new PowerUpViewScript[Rows.Length];
			for (int i = 0; i < Rows.Length; i++)
			{
				GameObject row = Child(p, Rows[i][0]);
				var v = pu.PowerViewSc[i] = row.AddComponent<PowerUpViewScript>();
				v.KindIconSprite = Sprite(row, "KindIcon", Rows[i][2]);
				v.SetumeiLabel = Label(row, "Setumei", Rows[i][3], Rows[i][4]);
				v.LvLabel = Label(row, "LvLabel", "Lv", "Lv");
				v.LvNumLabel = Label(row, "LvNum");
				v.LvMaxLabel = Label(row, "LvMax", "Max", "Max", false);
				v.PointSprite = Sprite(row, "PointIcon", "icon_point");
				v.PointNumLabel = Label(row, "PointNum");
				v.RightSprite = Sprite(row, "Arrow", "arrow_right");
				v.OsusumeObj = Sprite(row, "Osusume", "osusume", false).gameObject;
				UILabel up = Label(row, "Levelup", "Level UP", "Level UP", false);
				v.LevelupSc = up.gameObject.AddComponent<LevelupScript>();
				UILabel lack = Label(row, "PointFusoku", "ポイント不足", "Not enough points", false);
				v.PointFusokuSc = lack.gameObject.AddComponent<PointFusokuScript>();
				v.PointFusokuSc.LabelSc = lack;
				v.PointFusokuSc.SpriteSc = Sprite(lack.gameObject, "PointIcon", "icon_point");
				Button(row, Rows[i][0] + "Button", pu, Rows[i][1]);
			}
			Button(p, "StoreBackButton", pu, "BackButton");
			return p;
		}

		/// <summary>A dialog with PopupScript: its three labels (the first with fixed text when given) and buttons Button0, Button1, ...</summary>
		static GameObject Popup(string name, string jp, string en, params string[] buttons)
		{
			GameObject p = Engine.Prefab(name);
			var ps = p.AddComponent<PopupScript>();
			ps.SetumeiLabel = Label(p, "SetumeiLabel", jp, en);
			ps.SetumeiLabel2 = Label(p, "SetumeiLabel2");
			ps.PointLabel = Label(p, "PointLabel");
			for (int i = 0; i < buttons.Length; i++) Button(p, buttons[i], ps, "Button" + i);
			return p;
		}

		/// <summary>The result tutorial: the line label fading in and out, a full-screen tap, the guided buttons and masks.</summary>
		static GameObject Tutorial()
		{
			GameObject p = Engine.Prefab("ResultTutorial");
			var rt = p.AddComponent<ResultTutorialScript>();
			rt.AllMaskObj = Sprite(p, "AllMask", "mask_all").gameObject;
			TouchArea(p, rt, "OnTap");
			rt.TextLabel = FadingLabel(p, rt, 0.3f);
			rt.TouchLabelObj = Label(p, "TouchLabel", "画面をタップしてね", "Tap the screen", false).gameObject;
			rt.PowerUpButtonObj = Button(p, "TutorialStoreButton", rt, "PowerUpButtonOn", false);
			rt.GunDamageMaskObj = Sprite(p, "GunDamageMask", "mask_gun_damage", false).gameObject;
			Button(rt.GunDamageMaskObj, "TutorialGunDamageButton", rt, "GunPowerUpButtonOn");
			rt.StoreModoruMaskObj = Sprite(p, "StoreModoruMask", "mask_store_back", false).gameObject;
			Button(rt.StoreModoruMaskObj, "TutorialStoreBackButton", rt, "StoreModoruButtonOn");
			return p;
		}

		/// <summary>The stage-clear story: the line label fading in and out, a full-screen tap, the touch label.</summary>
		static GameObject StageClear()
		{
			GameObject p = Engine.Prefab("ResultStageClear");
			var sc = p.AddComponent<ResultStageClearScript>();
			TouchArea(p, sc, "OnTap");
			sc.TextLabel = FadingLabel(p, sc, 0.3f);
			sc.TouchLabelObj = Label(p, "TouchLabel", "画面をタップしてね", "Tap the screen", false).gameObject;
			return p;
		}

		static UISprite Sprite(GameObject parent, string name, string sprite, bool active = true)
		{
			var s = Child(parent, name, active).AddComponent<UISprite>();
			s.spriteName = sprite;
			return s;
		}
	}
}
