// MainScene as its scene file holds it: the run's manager, the stage controller with the waves of
// its nine stages, the base ground and the pooled ground patterns, the backgrounds, the walls, the
// NGUI screen, and the prefabs these use (the character, enemy shots, items, the pause dialog),
// with placeholder art. The ground's top is at y -2.5; what scrolls moves 4 units a second.
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;
using static Host.Parts;
using P = EN_TEKI_ATK_PATARN;

namespace Host
{
	public static class MainScene
	{
		/// <summary>
		/// Ground parts take this as their top edge. GroundPart centres each box at Top - H/2, so a
		/// part with H 3 is centred at y -4.
		/// </summary>
		const float GroundTop = -2.5f;
		/// <summary>
		/// This is -1.9. The character's box spans its origin up to 1.2, and its origin starts at
		/// the ground top, so an item here sits at mid-body.
		/// </summary>
		const float BodyY = GroundTop + 0.6f;	// items in reach without a jump
		/// <summary>
		/// This is -1.7. The character's gun child is 0.8 above its origin, which stands on the
		/// ground top, so a first-in-wave enemy placed here meets its shots.
		/// </summary>
		const float GunY = GroundTop + 0.8f;	// enemies in the gun's line
		/// <summary>
		/// The same Speed is given to the base ground, each pattern, the player shot's hit effect,
		/// the toge ball, the falling block and each enemy's mover.
		/// </summary>
		const float Scroll = 40f;				// MovingObject speed: 4 units a second

		/// <summary>An enemy kind.</summary>
		class Teki
		{
			/// <summary>
			/// Compared with &gt;= BOSS in Enemy, so the declared order of EN_TEKI_TYPE decides
			/// which kinds get the larger collider and the shorter attack interval.
			/// </summary>
			public EN_TEKI_TYPE Type;
			/// <summary>
			/// Kept as text and handed unchanged to TekiScript.strSetHp.
			/// </summary>
			public string Hp;
			/// <summary>
			/// Entries that leave this unset get the enum's default value; only sinigami sets it.
			/// </summary>
			public EN_TEKI_KIND Kind;
			public EN_TEKI_MOVE Move;
			public bool HpBar;
			/// <summary>
			/// Each pattern is mapped to a prefab through AtkPrefabs' table and given speed 3. The
			/// array's order becomes the order of Atk_Patarn and AtkObj.
			/// </summary>
			public P[] Atk;
		}

		/// <summary>
		/// Keys are the names StageWaves uses. Enemy indexes this directly, so a wave name missing
		/// here throws KeyNotFoundException while the scene builds.
		/// </summary>
		static readonly Dictionary<string, Teki> Tekis = new Dictionary<string, Teki>
		{
			["zako"] = new Teki { Type = EN_TEKI_TYPE.ZAKO, Hp = "10", Atk = new[] { P.ATK_LINE } },
			["zako_aim"] = new Teki { Type = EN_TEKI_TYPE.ZAKO, Hp = "20", Atk = new[] { P.ATK_LINE_VIEWON, P.ATK_PLAYER } },
			["zako_random"] = new Teki { Type = EN_TEKI_TYPE.ZAKO, Hp = "20", Atk = new[] { P.ATK_RANDOM_1TAMA, P.ATK_RANDOM_2TAMA } },
			["zako_giza"] = new Teki { Type = EN_TEKI_TYPE.ZAKO, Hp = "20", Move = EN_TEKI_MOVE.MOVE_Y1, Atk = new[] { P.ATK_GIZAGIZA_1TAMA } },
			["tyuu_3ren"] = new Teki { Type = EN_TEKI_TYPE.TYUUBOSS, Hp = "40", HpBar = true, Atk = new[] { P.ATK_LINE_3REN, P.ATK_LINE } },
			["tyuu_ball"] = new Teki { Type = EN_TEKI_TYPE.TYUUBOSS, Hp = "40", Atk = new[] { P.ATK_FIX_1TAMA, P.ATK_CENTER_FIX_1TAMA } },
			["tyuu_yuka"] = new Teki { Type = EN_TEKI_TYPE.TYUUBOSS, Hp = "40", Atk = new[] { P.ATK_YUKA, P.ATK_BLOCK_OTOSI } },
			["boss"] = new Teki { Type = EN_TEKI_TYPE.BOSS, Hp = "10", HpBar = true, Atk = new[] { P.ATK_LINE } },
			["sinigami"] = new Teki { Type = EN_TEKI_TYPE.BOSS, Hp = "60", Kind = EN_TEKI_KIND.SINIGAMI, HpBar = true, Atk = new[] { P.ATK_LINE_3WAY, P.ATK_LINE_4WAY, P.ATK_RIGHT_TO_LEFT_5BALL } },
			["boss_fog"] = new Teki { Type = EN_TEKI_TYPE.BOSS, Hp = "60", Move = EN_TEKI_MOVE.MOVE_Y1, HpBar = true, Atk = new[] { P.ATK_FOG, P.ATK_LINE_4WAY } },
			["bigboss"] = new Teki { Type = EN_TEKI_TYPE.BIG_BOSS, Hp = "100", HpBar = true, Atk = new[] { P.ATK_RIGHT_TO_LEFT_5BALL, P.ATK_RIGHT_TO_LEFT_5BALL_VIEWON } },
		};

		/// <summary>Per stage, its waves; per wave, its enemies. The last wave holds the boss.</summary>
		static readonly string[][][] StageWaves =
		{
			new[] { new[] { "zako" }, new[] { "boss" } },
			new[] { new[] { "zako", "zako_aim" }, new[] { "tyuu_3ren" } },
			new[] { new[] { "zako_random" }, new[] { "zako_giza" }, new[] { "sinigami" } },
			new[] { new[] { "tyuu_ball" }, new[] { "bigboss" } },
			new[] { new[] { "tyuu_yuka" }, new[] { "boss_fog" } },
			new[] { new[] { "zako", "zako_random" }, new[] { "sinigami" } },
			new[] { new[] { "zako_giza", "zako_aim" }, new[] { "bigboss" } },
			new[] { new[] { "tyuu_3ren" }, new[] { "boss_fog" } },
			new[] { new[] { "tyuu_ball", "tyuu_yuka" }, new[] { "bigboss" } },
		};

		/// <summary>A ground part: its left x in the pattern, width, top, height, kind.</summary>
		struct Part { public float X, W, Top, H; public EN_GROUND_KIND Kind; public bool Reactivate; }
		/// <summary>
		/// X is the item's local x, from the pattern's left edge. Y is its local y.
		/// </summary>
		struct Item { public float X, Y; public EN_ITEM_KIND Kind; }

		/// <summary>
		/// Steps run in this order: the manager and cameras, the prefabs, the ground, the
		/// backgrounds, the walls, the UI, and last the stages. The attack prefabs and the HUD must
		/// exist before the enemies that reference them.
		/// </summary>
		public static void Build()
		{
			int ground = LayerMask.NameToLayer("Ground");
			// The << operator binds tighter than |, so this ORs one bit per layer. With Ground on
			// layer 8 and TamaYukaLayer on 9, the mask is 0x300. It becomes the falling block's
			// MaskLayer.
			int groundMask = 1 << ground | 1 << LayerMask.NameToLayer("TamaYukaLayer");

			var rgm = new GameObject("RunGameManager").AddComponent<RunGameManager>();
			GameObject mainCamera = Obj("Main Camera", null, 0, 0), bgCamera = Obj("BGCamera", null, 0, 0);
			// Index 0 is the main camera and index 1 the background camera. The stage controller
			// reads them by these indices at the end of Build.
			rgm.ViewCamera = new[] { mainCamera.AddComponent<Camera>(), bgCamera.AddComponent<Camera>() };
			// At x -1 with its feet at the ground top, the character starts on the base ground,
			// which spans x -10 to 40.
			rgm.StartingPosition = Obj("StartPosition", null, -1, GroundTop);
			rgm.RestartPosition = Obj("RestartPosition", null, 0, 3);
			rgm.AnimeParentObj = Obj("Chara", null, 0, 0);
			Obj("View", null, 0, 0);

			// prefabs
			rgm.PreGunItemObj = Visual("item_gun", 0.5f, 0.5f);
			// One prefab for each coin kind, each tagged with its EN_COIN_KIND through
			// CoinItemScript.
			rgm.PreCoinBronzeObj = Coin(EN_COIN_KIND.BRONZE);
			rgm.PreCoinSilverObj = Coin(EN_COIN_KIND.SILVER);
			rgm.PreCoinGoldObj = Coin(EN_COIN_KIND.GOLD);
			rgm.PreBossEndParticleObj = Engine.Prefab("particle_boss_end");
			rgm.PreTekiEndParticleObj = Engine.Prefab("particle_teki_end");
			rgm.PreKireruParticle = Engine.Prefab("particle_kireru");
			rgm.StartReadParticles = new[] { Engine.Prefab("particle_read") };
			rgm.PrePauseObj = PauseDialog();
			// The list holds a single character.
			rgm.PlayableCharacters = new List<PlayableCharacter> { Character() };
			// The table is built before the stages so that Enemy can look up the prefab for each
			// attack pattern.
			Dictionary<P, GameObject> atkObj = AtkPrefabs(groundMask);
			// One HUD prefab is shared as PreUIStatus by every enemy.
			GameObject hud = Hud();

			// the ground
			GameObject[] patterns =
			{
				Pattern("ground_a", 0.6f, new[] { new Part { X = 1.2f, W = 8, Top = GroundTop, H = 3 } },
					new[] { new Item { X = 3, Y = BodyY, Kind = EN_ITEM_KIND.COIN_BRONZE }, new Item { X = 4, Y = BodyY, Kind = EN_ITEM_KIND.COIN_BRONZE }, new Item { X = 7, Y = BodyY, Kind = EN_ITEM_KIND.GUN } }),
				Pattern("ground_b", 0.6f, new[] { new Part { X = 1.6f, W = 6, Top = GroundTop, H = 3, Kind = EN_GROUND_KIND.GROUND2 }, new Part { X = 3, W = 2, Top = GroundTop + 2, H = 0.4f, Reactivate = true } },
					new[] { new Item { X = 4, Y = GroundTop + 2.6f, Kind = EN_ITEM_KIND.COIN_SILVER }, new Item { X = 6, Y = BodyY, Kind = EN_ITEM_KIND.COIN_BRONZE } }),
				Pattern("ground_c", 1f, new[] { new Part { X = 2, W = 7, Top = GroundTop, H = 3 } },
					new[] { new Item { X = 4, Y = BodyY, Kind = EN_ITEM_KIND.GUN }, new Item { X = 6, Y = GroundTop + 2, Kind = EN_ITEM_KIND.COIN_GOLD } }),
			};
			// The base ground carries the start area's ground, gun, heart and grave. It moves left
			// at the common scroll speed.
			GameObject baseGround = Obj("BaseGround", null, 0, 0);
			baseGround.AddComponent<MovingObject>().Speed = Scroll;
			// X -10 and W 50 put the box centre at (15, -4), covering x -10 to 40 under the start.
			GroundPart(baseGround, new Part { X = -10, W = 50, Top = GroundTop, H = 3 });
			BaseGroundScript bgs = baseGround.AddComponent<BaseGroundScript>();
			// Like the pattern items, this gun item gets a trigger box and an item script but no
			// sprite. The heart below gets a sprite on the next lines.
			bgs.GunItemObj = ItemObj(baseGround, new Item { X = 8, Y = BodyY, Kind = EN_ITEM_KIND.GUN });
			rgm.HeartObj = ItemObj(baseGround, new Item { X = 12, Y = BodyY, Kind = EN_ITEM_KIND.HEART });
			Render(rgm.HeartObj, "item_heart", 0.5f, 0.5f);
			rgm.HakaObj = Grave(baseGround);
			rgm.BaseGroundObj = baseGround;
			// The pool sits at x 100, right of the walls. It holds the three pattern prefabs with
			// PoolSize 3.
			var pooler = Obj("GroundPool", null, 100, 0).AddComponent<MultipleObjectPooler>();
			pooler.GameObjectsToPool = patterns;
			pooler.PoolSize = 3;
			rgm.MultiPooler = pooler;

			// the backgrounds
			var bgm = Obj("BGImageManager", null, 0, 0).AddComponent<BGImageManagerScript>();
			// The speeds line up with BGSprite: 5 for the back layer and 15 for the deco layer.
			bgm.ParallaxSpeed = new[] { 5f, 15f };
			// The back sprite is 12×10 units at the origin. The deco sprite is 12×4 units one unit
			// lower.
			bgm.BGSprite = new[] { Render(Obj("Back", bgm.gameObject, 0, 0), "bg_stage0", 12, 10), Render(Obj("Deco", bgm.gameObject, 0, -1), "deco_stage0", 12, 4) };
			bgm.BackGroundParallax = new[] { bgm.BGSprite[0].gameObject.AddComponent<Parallax>(), bgm.BGSprite[1].gameObject.AddComponent<Parallax>() };
			rgm.BGImageMSc = bgm;

			// walls that take the enemy shots away, around the screen
			foreach (var w in new[] { (-9f, 0f, 1f, 30f), (24f, 0f, 1f, 30f), (7f, 10f, 40f, 1f), (7f, -10f, 40f, 1f) })
			{
				// The tuples are (x, y, width, height). Side walls at x -9 and 24 are 30 tall. Top
				// and bottom walls at y ±10 are 40 wide and centred on x 7, so they span x -13 to
				// 27 and close the corners.
				GameObject wall = Obj("Wall", null, w.Item1, w.Item2);
				wall.tag = "TamaDestroyTag";
				// Each wall is a trigger on Ignore Raycast; the tag on the previous line marks it
				// for the enemy shots.
				Box(wall, "Ignore Raycast", w.Item3, w.Item4, true);
			}

			BuildUI(rgm);

			// The stage controller's script comes last, so the enemies start with the scene
			// before it puts its waves away, as they did in the scene file.
			GameObject stageObj = Obj("StageController", null, 0, 0);
			// One StageDataClass per StageWaves row, which gives nine stages.
			var stages = new StageDataClass[StageWaves.Length];
			for (int s = 0; s < stages.Length; s++)
			{
				var waves = new GameObject[StageWaves[s].Length];
				for (int w = 0; w < waves.Length; w++)
				{
					// Waves are named by stage and wave index, for example "Wave2_1" for stage 2's
					// second wave. They sit under the controller object.
					waves[w] = Obj("Wave" + s + "_" + w, stageObj, 0, 0);
					string[] names = StageWaves[s][w];
					var tekis = new GameObject[names.Length];
					// The index i decides each enemy's place in the wave: see Enemy.
					for (int i = 0; i < names.Length; i++) tekis[i] = Enemy(waves[w], names[i], i, atkObj, hud);
					waves[w].AddComponent<WaveObjScript>().TekiObj = tekis;
				}
				// Stage s scores 10 + 10s per run and 100(s+1) per boss, so stage 0 gives 10 and
				// 100 and stage 8 gives 90 and 900. Each stage's ground patterns are s % 3 and the
				// next, so stage 2 uses ground_c and ground_a. The colour goes from (0, 0.6, 1) at
				// stage 0 to (0.8, 0.6, 0.2) at stage 8. Sprite pixel sizes are units × 100, as in
				// Render.
				stages[s] = new StageDataClass
				{
					RunScore = (ulong)(10 + 10 * s),
					BossScore = (ulong)(100 * (s + 1)),
					BackSprite = Sprite.Create("bg_stage" + s, 1200, 1000),
					DecoSprite = Sprite.Create("deco_stage" + s, 1200, 400),
					Ground_Sprite = new[] { Sprite.Create("ground_stage" + s, 400, 300), Sprite.Create("ground2_stage" + s, 400, 300) },
					WaveObj = waves,
					GroundBase = new[] { patterns[s % 3], patterns[(s + 1) % 3] },
					BackColor = new Color(0.1f * s, 0.6f, 1f - 0.1f * s),
				};
			}
			var sc = stageObj.AddComponent<StageControllerScript>();
			sc.StageDatas = stages;
			// The main camera goes in MainCamera and the background camera in ViewCamera.
			sc.MainCamera = rgm.ViewCamera[0];
			sc.ViewCamera = new[] { rgm.ViewCamera[1] };
			// The camera starts with stage 0's colour; nothing here sets the later stages'
			// colours.
			sc.MainCamera.backgroundColor = stages[0].BackColor;
		}

		/// <summary>The NGUI screen under "UI Root/Camera".</summary>
		static void BuildUI(RunGameManager rgm)
		{
			// Creates a second "UI Root", apart from the one Build's objects never use.
			GameObject cam = Obj("Camera", Obj("UI Root", null, 0, 0), 0, 0);
			rgm.NGUICameraObj = cam;
			var touch = Obj("TouchGamen", cam, 0, 0);
			touch.AddComponent<TouchGamenScript>();
			FullScreen(touch.AddComponent<UIWidget>());
			// The label sits 500 up and starts at "0".
			rgm.ScoreLabel = Obj("ScoreLabel", cam, 0, 500).AddComponent<UILabel>();
			rgm.ScoreLabel.text = "0";
			rgm.HpViewObjs = new GameObject[5];
			// Five HP icons, all at the camera's origin with depth 1.
			for (int i = 0; i < 5; i++) rgm.HpViewObjs[i] = UISprite(cam, "Hp" + i, "icon_hp", 1).gameObject;
			GameObject stop = UISprite(cam, "StopButton", "btn_stop", 1).gameObject;
			// EventDelegate names the method as a string, so it must match a method on
			// RunGameManager.
			stop.AddComponent<UIButton>().onClick.Add(new EventDelegate(rgm, "StopButton"));

			// The overlays stack by depth: the icons and stop button at 1, the warning and
			// stage-clear banners at 2, the black cover at 3, and the white fade at 4 on top.
			rgm.WarrningObj = UISprite(cam, "Warrning", "warning", 2).gameObject;
			// An initial of -1 starts no animation. The stage-clear animation also carries a
			// user-data key, number 1, at frame 20.
			rgm.WarrningSSRoot = SS(rgm.WarrningObj, -1, Anim("warning", 60));
			rgm.StageClearObj = UISprite(cam, "StageClear", "stage_clear", 2).gameObject;
			rgm.StageClearSSRoot = SS(rgm.StageClearObj, -1, Anim("stage_clear", 60, (20, 1)));
			rgm.KuraiImage = FullScreen(UISprite(cam, "KuraiImage", "black", 3)).gameObject;
			rgm.KuraiImage.SetActive(false);

			UISprite white = FullScreen(UISprite(cam, "FadeOutBack", "white", 4));
			var tween = white.gameObject.AddComponent<TweenAlpha>();
			tween.from = 1;
			tween.to = 0;
			// The tween stays off until something enables it. It then fades the white cover from
			// opaque to clear and calls GameStartFadeOutEnd when done.
			tween.enabled = false;
			tween.onFinished.Add(new EventDelegate(rgm, "GameStartFadeOutEnd"));
			rgm.FadeOutBack = white.gameObject;
		}

		static GameObject PauseDialog()
		{
			GameObject dialog = Engine.Prefab("PauseDialog");
			var sc = dialog.AddComponent<PauseDialogScript>();
			dialog.AddComponent<UISprite>().spriteName = "pause_dialog";
			// The full-screen sprite at depth 10 catches any tap on the dialog and routes it to
			// PauseDialogScript.TapEvent.
			UISprite button = FullScreen(UISprite(dialog, "PauseButton", "pause_back", 10));
			button.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(sc, "TapEvent"));
			return dialog;
		}

		/// <summary>The character: its collider from the feet up, the gun, the SpriteStudio child.</summary>
		static PlayableCharacter Character()
		{
			GameObject go = Engine.Prefab("Player");
			go.tag = "Player";
			go.layer = LayerMask.NameToLayer("Ignore Raycast");
			// An offset of 0.6 with a height of 1.2 puts the box from the origin, the feet, up to
			// 1.2. The body reaches BodyY and GunY.
			Box(go, null, 0.6f, 1.2f, true).offset = new Vector2(0, 0.6f);
			var pc = go.AddComponent<PlayableCharacter>();
			// The gun is at (0.4, 0.8): in front of the body and at GunY when the character stands
			// on the ground.
			pc.GunObj = Obj("Gun", go, 0.4f, 0.8f);
			// Enemies are built on the default layer, and so is the big boss's hit part, so this
			// mask covers them.
			pc.TekiMask = 1 << LayerMask.NameToLayer("Default");

			GameObject tama = Engine.Prefab("player_tama");
			var pts = tama.AddComponent<PlayerTamaScript>();
			// The shot's visible line is a 1×0.1 sprite on a child object.
			pts.SpRen = Render(Obj("Line", tama, 0, 0), "tama_line", 1, 0.1f);
			pts.PreHitObj = Visual("player_tama_hit", 0.4f, 0.4f);
			// The hit effect moves with the ground, so it stays where the shot hit.
			pts.PreHitObj.AddComponent<MovingObject>().Speed = Scroll;
			pc.PrePlayerTamaObj = tama;

			GameObject anime = Obj("Anime", go, 0, 0);
			var ctl = anime.AddComponent<SSAnimeControllerScript>();
			// List order sets the animation indices: 0 Hit and 1 Die, then 2–5 the plain run and
			// jump set, then 6–9 the same set with _Atk. Reordering them shifts every index. Each
			// JumpRunEnd has a user-data key at frame 5.
			var anims = new List<Library_SpriteStudio.Data.Animation> { Anim("anime_Hit", 8), Anim("anime_Die", 20) };
			foreach (string gun in new[] { "", "_Atk" })
				anims.AddRange(new[] { Anim("anime_Run" + gun, 12), Anim("anime_JumpRunStart" + gun, 6), Anim("anime_JumpRunFall" + gun, 4), Anim("anime_JumpRunEnd" + gun, 6, (5, 1)) });
			ctl.SSRoot = SS(anime, -1, anims.ToArray());
			pc.AnimeCtlSc = ctl;
			return pc;
		}

		/// <summary>An enemy of a wave, the i-th: the first in the gun's line, the others above it.</summary>
		static GameObject Enemy(GameObject wave, string name, int i, Dictionary<P, GameObject> atkObj, GameObject hud)
		{
			Teki t = Tekis[name];
			bool big = t.Type >= EN_TEKI_TYPE.BOSS;
			// For i = 0 the enemy stands at (3.5, -1.7) in the gun's line. For i = 1 it stands at
			// (4.7, 0.5), 1.2 to the right and higher up.
			var pos = new Vector3(3.5f + 1.2f * i, i == 0 ? GunY : 0.5f, 0);
			// The enemy is created 6 units right of its place, the same point as Init_Pos; i = 0
			// starts at x 9.5.
			GameObject go = Obj(name, wave, pos.x + 6, pos.y);
			var col = go.AddComponent<CircleCollider2D>();
			// The bigger radius applies to BOSS and to the kinds ordered after it.
			col.radius = big ? 0.8f : 0.5f;
			col.isTrigger = true;
			var mover = go.AddComponent<MovingObject>();
			// (0.6, 0.8) has length 1. The mover is off until the enemy script turns it on.
			mover.Direction = new Vector3(0.6f, 0.8f, 0);
			mover.Speed = Scroll;
			mover.enabled = false;

			var ts = go.AddComponent<TekiScript>();
			ts.TekiKind = t.Kind;
			ts.TekiType = t.Type;
			ts.strSetHp = t.Hp;
			ts.TekiMovePatarn = t.Move;
			ts.HpBarFlg = t.HpBar;
			ts.Atk_Patarn = t.Atk;
			// Parallel to Atk_Patarn: same length and order, one prefab per pattern.
			ts.AtkObj = System.Array.ConvertAll(t.Atk, a => atkObj[a]);
			ts.AtkSpeed = System.Array.ConvertAll(t.Atk, a => 3f);
			// Bosses attack every 2.5 and the rest every 3.
			ts.AtkKankaku = big ? 2.5f : 3f;
			// For i = 0: Base (3.5, -1.7), Start (4.5, -1.7), Init (9.5, -1.7), Pos1 (3.5, 1.5)
			// and Pos2 (3.5, -1.7).
			ts.Base_Pos = pos;
			ts.Start_Pos = pos + new Vector3(1, 0, 0);
			ts.Init_Pos = pos + new Vector3(6, 0, 0);
			ts.Pos1 = new Vector3(pos.x, 1.5f, 0);
			ts.Pos2 = new Vector3(pos.x, GunY, 0);
			// Shots leave from half a unit in front of the enemy, on its left.
			ts.AtkPointObj = Obj("AtkPoint", go, -0.5f, 0);
			ts.AnimeParentObj = Obj("Anime", go, 0, 0);
			// Indices 0 Idle, 1 Atk (with a user-data key at frame 6) and 2 Die. None plays on
			// start.
			ts.SSRoot = SS(ts.AnimeParentObj, -1, Anim("anime_Idle", 20), Anim("anime_Atk", 12, (6, 1)), Anim("anime_Die", 15));
			// The sprite is the collider's diameter: 1.6 for bosses and 1.0 otherwise.
			Render(ts.AnimeParentObj, "teki_" + name, col.radius * 2, col.radius * 2);
			ts.PreUIStatus = hud;
			// The gauge sits 0.3 above the collider: 1.1 for bosses and 0.8 otherwise.
			ts.HpGageYPos = col.radius + 0.3f;
			if (t.Type == EN_TEKI_TYPE.BIG_BOSS)
			{
				// a part in front of the body that takes the shots for it
				GameObject part = Obj("HitPart", ts.AnimeParentObj, -1, 0);
				// The hit part is on the default layer, which the character's TekiMask holds. It
				// is a trigger, so its Script_SpriteStudio_Collider refers to the boss's
				// SpriteStudio root.
				Box(part, "Default", 0.4f, 0.6f, true);
				part.AddComponent<Script_SpriteStudio_Collider>().InstanceRoot = ts.SSRoot;
			}
			return go;
		}

		/// <summary>What each attack pattern makes.</summary>
		static Dictionary<P, GameObject> AtkPrefabs(int groundMask)
		{
			// The default shot: a 0.3 sprite with a trigger circle of half that.
			GameObject tama = Visual("teki_tama", 0.3f, 0.3f);
			tama.layer = LayerMask.NameToLayer("Ignore Raycast");
			Circle(tama, 0.15f);
			tama.AddComponent<TekiTamaScript>();

			GameObject ball = Visual("toge_ball", 0.6f, 0.6f);
			// The ball has the shots' script plus TekiAtkOkTamaScript. It scrolls with the ground
			// and starts animation 0, anime_Ball, at once.
			ball.tag = "TekiTamaAtkOkTag";
			Circle(ball, 0.3f);
			ball.AddComponent<TekiTamaScript>();
			ball.AddComponent<MovingObject>().Speed = Scroll;
			var ok = ball.AddComponent<TekiAtkOkTamaScript>();
			ok.AnimeFlg = true;
			ok.SSRoot = SS(Obj("Anime", ball, 0, 0), 0, Anim("anime_Ball", 20, (10, 1)));

			GameObject yuka = Visual("teki_yuka", 2, 0.3f);
			// This collider is solid, not a trigger, and sits on TamaYukaLayer, one of the two
			// layers in groundMask.
			Box(yuka, "TamaYukaLayer", 2, 0.3f, false);
			yuka.AddComponent<TekiTamaScript>();

			GameObject block = Visual("teki_block", 1, 1);
			Box(block, "BlockLayer", 1, 1, false);
			// The block falls under physics and has groundMask as its MaskLayer. Its scroll mover
			// starts disabled.
			block.AddComponent<Rigidbody2D>();
			block.AddComponent<TekiBlockScript>().MaskLayer = groundMask;
			var mover = block.AddComponent<MovingObject>();
			mover.Speed = Scroll;
			mover.enabled = false;

			GameObject fog = Visual("teki_fog", 12, 10);
			// Speed 20 is half the scroll speed.
			fog.AddComponent<MovingObject>().Speed = 20;

			var map = new Dictionary<P, GameObject>();
			// Every pattern first gets the common shot. Only the lines below override it, so a new
			// pattern still gets a prefab.
			foreach (P p in System.Enum.GetValues<P>()) map[p] = tama;
			map[P.ATK_FIX_1TAMA] = map[P.ATK_CENTER_FIX_1TAMA] = ball;
			map[P.ATK_YUKA] = yuka;
			map[P.ATK_BLOCK_OTOSI] = block;
			map[P.ATK_FOG] = fog;
			return map;
		}

		/// <summary>An enemy's HP bar: a back and a gauge that shrinks.</summary>
		static GameObject Hud()
		{
			GameObject hud = Engine.Prefab("UnitHUD");
			var sc = hud.AddComponent<UnitHUD>();
			UISprite(hud, "HpBack", "hp_back", 1);
			// The gauge's transform is kept, since it is the part that shrinks.
			sc.HpGageObj = UISprite(hud, "HpGage", "hp_gage", 1).transform;
			return hud;
		}

		/// <summary>A ground pattern: its origin is its left edge, so its first part's x is the gap.</summary>
		static GameObject Pattern(string name, float onRandom, Part[] parts, Item[] items)
		{
			GameObject p = Engine.Prefab(name);
			// The whole pattern, with its ground and items, moves as one at the scroll speed.
			p.AddComponent<MovingObject>().Speed = Scroll;
			foreach (Part part in parts)
			{
				GameObject g = GroundPart(p, part);
				// Only ground_b's raised ledge sets Reactivate.
				if (part.Reactivate) g.AddComponent<ReactivateOnSpawn>();
			}
			var gp = p.AddComponent<GroundPatternScript>();
			// ground_a and ground_b use 0.6 and ground_c uses 1.
			gp.OnRandom = onRandom;
			// The items are children of the pattern, so they move with it. The array order follows
			// the items given.
			gp.ItemObj = System.Array.ConvertAll(items, it => ItemObj(p, it));
			return p;
		}

		static GameObject GroundPart(GameObject parent, Part part)
		{
			// ground_a's part, X 1.2 and W 8, is centred at (5.2, -4) and covers x 1.2 to 9.2.
			GameObject g = Obj("Ground", parent, part.X + part.W / 2, part.Top - part.H / 2);
			g.tag = "GroundSpriteTag";
			Box(g, "Ground", part.W, part.H, false);
			// The sprite is always the stage 0 one at 4×3 units, whatever the box size. GROUND
			// picks "ground" and any other kind "ground2".
			Render(g, (part.Kind == EN_GROUND_KIND.GROUND ? "ground" : "ground2") + "_stage0", 4, 3);
			g.AddComponent<GroundObjScript>().GroundKind = part.Kind;
			return g;
		}

		static GameObject ItemObj(GameObject parent, Item it)
		{
			// The object is named by its kind, for example "Item_GUN".
			GameObject go = Obj("Item_" + it.Kind, parent, it.X, it.Y);
			Box(go, "Ignore Raycast", 0.5f, 0.5f, true);
			go.AddComponent<SetItemObjScript>().ItemKind = it.Kind;
			return go;
		}

		/// <summary>The grave that shows the play count in its digit sprites.</summary>
		static GameObject Grave(GameObject parent)
		{
			// The grave stands at (6, -2.0), half a unit above the ground top.
			GameObject haka = Obj("Haka", parent, 6, GroundTop + 0.5f);
			Render(haka, "sihouette_girl_grave", 1, 1);
			GameObject digit = Visual("SpriteChar", 0.16f, 0.24f);
			digit.AddComponent<SpriteChar>();
			var font = Obj("SpriteFont", haka, 0, 0.1f).AddComponent<SpriteFont>();
			// Each digit the font shows is a copy of this 0.16×0.24 sprite prefab.
			font.PreSpriteChar = digit;
			haka.AddComponent<HakaScript>().NumSpriteFont = font;
			return haka;
		}

		static GameObject Coin(EN_COIN_KIND kind)
		{
			// The sprite name uses the kind in lower case, for example "coin_bronze".
			GameObject coin = Visual("coin_" + kind.ToString().ToLowerInvariant(), 0.4f, 0.4f);
			coin.AddComponent<CoinItemScript>().CoinKind = kind;
			return coin;
		}

		// ---- helpers ----

		static GameObject Obj(string name, GameObject parent, float x, float y)
		{
			var go = new GameObject(name);
			// SetParent with false keeps the local transform, so the next line's position is
			// relative to the parent.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>A prefab that is only a sprite of w × h units.</summary>
		static GameObject Visual(string name, float w, float h)
		{
			// The sprite takes the prefab's own name.
			GameObject go = Engine.Prefab(name);
			Render(go, name, w, h);
			return go;
		}

		static SpriteRenderer Render(GameObject go, string sprite, float w, float h)
		{
			var r = go.AddComponent<SpriteRenderer>();
			// The pixel size is w × 100 by h × 100, so a sprite of w×h units assumes 100 pixels
			// per unit.
			r.sprite = Sprite.Create(sprite, w * 100, h * 100);
			return r;
		}

		static BoxCollider2D Box(GameObject go, string layer, float w, float h, bool trigger)
		{
			// A null layer leaves the object's layer unchanged.
			if (layer != null) go.layer = LayerMask.NameToLayer(layer);
			var c = go.AddComponent<BoxCollider2D>();
			c.size = new Vector2(w, h);
			c.isTrigger = trigger;
			return c;
		}

		static void Circle(GameObject go, float r)
		{
			var c = go.AddComponent<CircleCollider2D>();
			c.radius = r;
			// Circles are always triggers.
			c.isTrigger = true;
		}

		static UISprite UISprite(GameObject parent, string name, string sprite, int depth)
		{
			var s = Obj(name, parent, 0, 0).AddComponent<UISprite>();
			s.spriteName = sprite;
			// Depth orders the NGUI sprites: a higher depth draws on top.
			s.depth = depth;
			return s;
		}
	}
}
