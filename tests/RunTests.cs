/*
 * Plays MainScene with the real managers and checks the run: start-up, jumps, falls into gaps, the
 * gun, enemy attacks and shots, kills and stage changes, laps, items, pause, game over and the
 * ground pool. Play builds the title's managers, edits the save and debug settings, loads
 * MainScene and steps until the status is RUN. The tests then move objects, send tap and click
 * commands through Host.Program, and step with Until until a state is reached. Helpers read the
 * character's animation, collect components under a root and spawn a stage 0 shot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

public class RunTests : World
{
	/// <summary>
	/// Set by Play; Chara and Stage read through it.
	/// </summary>
	RunGameManager run;
	PlayableCharacter Chara { get { return run.CurrentPlayableCharacters[0]; } }
	StageControllerScript Stage { get { return run.StageCtlSc; } }
	string Anime { get { var r = Chara.AnimeCtlSc.SSRoot; return r.DataAnimation[r.AnimationNo].Name; } }

	/// <summary>The managers as TitleScene makes them, the save and debug settings given, then MainScene up to RUN.</summary>
	void Play(Action<GameDataClass> save = null, Action<GameManagerScript> debug = null, Action<RunGameManager> scene = null)
	{
		// One Step lets the managers load the save before save and debug edit it. scene runs after
		// MainScene loads but before its first step, so stage data changes are in place when the
		// run begins. The extra Step after RUN lets one RUN frame happen.
		Scene("Managers", Host.TitleScene.BuildManagers);
		Engine.Step();
		save?.Invoke(PlayerDataManagerScript.Instance.GameData);
		debug?.Invoke(GameManagerScript.Instance);
		Engine.LoadScene("MainScene");
		run = RunGameManager.Instance;
		scene?.Invoke(run);
		while (run.Status != EN_GAME_STATUS.RUN) Engine.Step();
		Engine.Step();
	}

	static bool Playing(string clip)
	{
		return SoundManager.Instance.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	static void Until(Func<bool> done, float seconds = 20f)
	{
		// Timed on unscaled time, which still advances when timeScale is 0, so a wait during a
		// pause still ends; the default limit is 20 s.
		double end = Time.unscaledTime + seconds;
		while (!done())
		{
			Assert.True(Time.unscaledTime < end, "timed out");
			Engine.Step();
		}
	}

	static T[] Under<T>(Component root)
	{
		// IsChildOf is true for the root itself, so the root's own components are included.
		return Engine.LiveObjects().Where(g => g.transform.IsChildOf(root.transform)).SelectMany(g => g.GetComponents<T>()).ToArray();
	}

	static TekiTamaScript Shoot(Vector3 at)
	{
		// Uses the first attack prefab of stage 0's first enemy in wave 0, sent left at speed 3.
		GameObject prefab = Teki(0, 0).AtkObj[0];
		var t = UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity).GetComponent<TekiTamaScript>();
		t.SetTamaData(Vector3.left, 3f);
		return t;
	}

	static TekiScript Teki(int stage, int wave, int i = 0)
	{
		return RunGameManager.Instance.StageCtlSc.StageDatas[stage].WaveObj[wave].GetComponent<WaveObjScript>().TekiObj[i].GetComponent<TekiScript>();
	}

	[Fact]
	public void StartFillsThePoolFindsTheGroundAndRuns()
	{
		Play(d => { d.HpLv = 1; d.PlayCt = 12; });
		// The pool holds 9 pieces, stage 0 lists 6 ground pieces, and Stage keeps 13 ground
		// scripts.
		Assert.Equal(9, run.MultiPooler.transform.childCount);
		Assert.Equal(6, Stage.StageDatas[0].GroundObj.Count);
		Assert.Equal(13, Stage.GroundObjSc.Length);
		Assert.Equal(run.StartingPosition.transform.position, Chara.transform.position);
		// HpLv 1 shows 4 hearts.
		Assert.Equal(4, run.HpViewObjs.Count(h => h.activeSelf));
		Transform font = run.HakaObj.GetComponent<HakaScript>().NumSpriteFont.transform;
		Assert.Equal(new[] { "sihouette_girl_grave_0", "sihouette_girl_grave_1" }, font.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name));

		// The score rises 10 per second and the label follows it; the first wave appears between
		// 2.9 and 3 s.
		ulong p = run.NowPoints;
		Engine.Run(1f);
		Assert.Equal(p + 10, run.NowPoints);
		Assert.Equal(run.NowPoints.ToString(), run.ScoreLabel.text);
		Engine.Run(1.9f);
		Assert.False(Stage.StageDatas[0].WaveObj[0].activeSelf);
		Engine.Run(0.1f);
		Assert.True(Stage.StageDatas[0].WaveObj[0].activeSelf);

		Start();
		// After a fresh Start with DebugFlg, the debug HP of 5 is used and the gun damage is
		// Deb_GunDamage 20 times Deb_GunDamageKeisuu 2, giving 40; no grave object shows.
		Play(debug: g => { g.DebugFlg = true; g.Deb_Hp = 5; g.Deb_GunDamage = 20; g.Deb_GunDamageKeisuu = 2; });
		Assert.Equal(5, run.HpViewObjs.Count(h => h.activeSelf));
		Assert.Equal(40m, run.PlayerData.GunDamage);
		Assert.False(run.HakaObj.activeSelf);
	}

	[Fact]
	public void TapsJumpUpToTheJumpCountAndLandingGivesThemBack()
	{
		Play();
		float ground = Chara.transform.position.y;
		Func<float> y = () => Chara.transform.position.y;
		// A tap lifts the character at once. A second tap in the air plays JumpRunStart, and a
		// third tap 0.3 s later adds no lift.
		Host.Program.Run("tap");
		float y1 = y();
		Assert.True(y1 > ground);
		Engine.Run(0.2f);
		Host.Program.Run("tap");
		Assert.StartsWith("anime_JumpRunStart", Anime);
		Engine.Run(0.3f);
		float y2 = y();
		Host.Program.Run("tap");
		Assert.True(y() < y2);
		Until(() => Math.Abs(y() - ground) < 1e-3f);
		// Holding for 10 steps climbs more than 0.5 above the height a single tap reached in its
		// first frame.
		Host.Program.Run("press");
		float top = ground;
		for (int i = 0; i < 10; i++) { Engine.Step(); top = Math.Max(top, y()); }
		Host.Program.Run("release");
		Until(() => Math.Abs(y() - ground) < 1e-3f);
		Assert.True(top > y1 + 0.5f);
	}

	[Fact]
	public void AFallIntoAGapCostsALifeAndRespawnsAtTheRestartHeight()
	{
		Play();
		PlayableCharacter first = Chara;
		// Moving the base ground to x -45 leaves a gap under the character; the test then waits
		// for the replacement character.
		run.BaseGroundObj.transform.position = new Vector3(-45, 0, 0);
		Until(() => run.CurrentPlayableCharacters.Count == 1 && Chara != first);
		Assert.False(first);
		// The new character appears at x 0 at the restart height; one of 3 hearts is lost, and
		// KuraiImage shows for less than 0.4 s.
		Assert.Equal(new Vector3(0, run.RestartPosition.transform.position.y, 0), Chara.transform.position);
		Assert.Equal(2, run.HpViewObjs.Count(h => h.activeSelf));
		Assert.True(run.KuraiImage.activeSelf);
		Engine.Run(0.4f);
		Assert.False(run.KuraiImage.activeSelf);
	}

	[Fact]
	public void TheGunShootsTheFirstEnemyInLineWhileItsTimeLasts()
	{
		// StageClearNo 1 with Deb_GunTime 2 gives a 2 s gun. The animation switches to
		// anime_Run_Atk while the gun lasts, and the pickup's animation hides.
		Play(d => d.StageClearNo = 1, g => { g.DebugFlg = true; g.Deb_GunTime = 2; });
		TekiScript zako = Teki(0, 0);
		Engine.Run(0.3f);
		Assert.Equal("anime_Run", Anime);
		Until(() => run.PlayerData.GunFlg);
		Engine.Step();
		Assert.Equal("anime_Run_Atk", Anime);
		Assert.False(run.BaseGroundObj.GetComponent<BaseGroundScript>().GunItemObj.GetComponent<SetItemObjScript>().AnimeObj.activeSelf);
		Until(() => zako.Teki_Status == EN_TEKI_STATUS.DIE);
		Assert.True(Playing("se_gun") && Playing("se_die"));
		Assert.NotNull(GameObject.Find("player_tama(Clone)"));
		// When the next wave appears, WarrningObj is off.
		Until(() => Teki(0, 1).gameObject.activeInHierarchy);
		Assert.False(run.WarrningObj.activeSelf);

		// a second pickup adds the gun's time
		run.BaseGroundObj.GetComponent<BaseGroundScript>().SetGunItem();
		// At x -8.5 the new gun item reaches the character. One step later UseGunTime is the time
		// left plus 2, less that step's deltaTime; for example, 1.2 left becomes 3.2 minus one
		// frame.
		run.BaseGroundObj.transform.position = new Vector3(-8.5f, 0, 0);
		float left = run.PlayerData.UseGunTime;
		Engine.Step();
		Assert.Equal(left + 2 - Time.deltaTime, run.PlayerData.UseGunTime, 3);
		// The gun ends within 5 s, and the next step goes back to anime_Run.
		Until(() => !run.PlayerData.GunFlg, 5);
		Engine.Step();
		Assert.Equal("anime_Run", Anime);
	}

	[Fact]
	public void EnemiesOfTheStagesUseEveryAttackAndEachMakesItsShotsOnTheKey()
	{
		Play();
		// Between them, every TekiScript in the stage controller's tree uses every attack pattern
		// and every type.
		TekiScript[] all = Under<TekiScript>(Stage);
		Assert.Equal(Enum.GetValues<EN_TEKI_ATK_PATARN>(), all.SelectMany(t => t.Atk_Patarn).Distinct().OrderBy(p => p));
		Assert.Equal(Enum.GetValues<EN_TEKI_TYPE>(), all.Select(t => t.TekiType).Distinct().OrderBy(p => p));
		Assert.Contains(all, t => t.TekiMovePatarn == EN_TEKI_MOVE.MOVE_Y1);
		Assert.Contains(all, t => t.TekiKind == EN_TEKI_KIND.SINIGAMI);
		Assert.Contains(all, t => t.HpBarFlg);
		var made = new Dictionary<EN_TEKI_ATK_PATARN, GameObject>();
		// For each pattern, the prefab from the last enemy that uses it is kept.
		foreach (TekiScript t in all) for (int i = 0; i < t.Atk_Patarn.Length; i++) made[t.Atk_Patarn[i]] = t.AtkObj[i];

		run.BaseGroundObj.GetComponent<BaseGroundScript>().GunItemObj.SetActive(false);
		// Long invincibility and no gun item keep zako alive and the character unharmed through
		// every pattern.
		Chara.SetMutekiFlg(true);
		Chara.MutekiTime = 1000;
		TekiScript zako = Teki(0, 0);
		var expect = new Dictionary<EN_TEKI_ATK_PATARN, int> { [EN_TEKI_ATK_PATARN.ATK_LINE_3WAY] = 3, [EN_TEKI_ATK_PATARN.ATK_LINE_4WAY] = 4, [EN_TEKI_ATK_PATARN.ATK_RANDOM_2TAMA] = 2, [EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL] = 5, [EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL_VIEWON] = 5 };
		// OrderBy on a bool puts ATK_LINE_3REN last. Each pattern is given to zako alone, and the
		// test waits for new clones of its prefab.
		foreach (EN_TEKI_ATK_PATARN p in Enum.GetValues<EN_TEKI_ATK_PATARN>().OrderBy(p => p == EN_TEKI_ATK_PATARN.ATK_LINE_3REN))
		{
			zako.Atk_Patarn = new[] { p };
			zako.AtkObj = new[] { made[p] };
			run.BaseGroundObj.transform.position = Vector3.zero;
			var before = new HashSet<GameObject>(Engine.LiveObjects());
			GameObject[] shots = null;
			Until(() => (shots = Engine.LiveObjects().Where(g => g.name == made[p].name + "(Clone)" && !before.Contains(g)).ToArray()).Length > 0);
			Assert.Equal("anime_Atk", zako.SSRoot.DataAnimation[zako.SSRoot.AnimationNo].Name);
			// The spread patterns make 3, 4, 2 or 5 shots at once and the others make 1; only
			// VIEWON shots are made children of View.
			Assert.Equal(expect.TryGetValue(p, out int n) ? n : 1, shots.Length);
			Assert.Equal(p.ToString().EndsWith("VIEWON"), shots.All(s => s.transform.parent == GameObject.Find("View").transform));
		}

		// Above y 1 no player-aimed shot (here a floor, to tell it apart) is made, and the last pattern is drawn too.
		zako.Atk_Patarn = new[] { EN_TEKI_ATK_PATARN.ATK_LINE_3REN, EN_TEKI_ATK_PATARN.ATK_PLAYER, EN_TEKI_ATK_PATARN.ATK_RANDOM_1TAMA, EN_TEKI_ATK_PATARN.ATK_FIX_1TAMA };
		zako.AtkObj = new[] { made[EN_TEKI_ATK_PATARN.ATK_LINE], made[EN_TEKI_ATK_PATARN.ATK_YUKA], made[EN_TEKI_ATK_PATARN.ATK_LINE], made[EN_TEKI_ATK_PATARN.ATK_FIX_1TAMA] };
		zako.AtkSpeed = new[] { 3f, 3f, 3f, 3f };
		// Moves the attack point to y 3 whatever its starting height.
		zako.AtkPointObj.transform.position += new Vector3(0, 3 - zako.AtkPointObj.transform.position.y, 0);
		var old = new HashSet<GameObject>(Engine.LiveObjects());
		bool Made(GameObject prefab) { return Engine.LiveObjects().Any(g => g.name == prefab.name + "(Clone)" && !old.Contains(g)); }
		// The wait ends once the ATK_FIX_1TAMA prefab, the last pattern, is cloned; it fails if
		// the ATK_PLAYER slot's prefab is cloned first.
		Until(() => { run.BaseGroundObj.transform.position = Vector3.zero; Assert.False(Made(zako.AtkObj[1])); return Made(zako.AtkObj[3]); });
	}

	[Fact]
	public void AShotCostsALifeThenInvincibilityAndWallsTakeShotsAway()
	{
		Play();
		Vector3 at = Chara.transform.position + new Vector3(1, 0.6f, 0);
		// A shot just ahead of the character hits within 0.3 s: 3 hearts drop to 2, and
		// invincibility starts with anime_Hit.
		Shoot(at);
		Engine.Run(0.3f);
		Assert.Equal(2, run.CurrentHp);
		Assert.True(Chara.GetMutekiFlg());
		Assert.Equal("anime_Hit", Anime);
		// A second shot fired during invincibility is removed without cost; invincibility is over
		// by 0.75 s.
		TekiTamaScript harmless = Shoot(at);
		Engine.Run(0.45f);
		Assert.False(harmless);
		Assert.Equal(2, run.CurrentHp);
		Assert.False(Chara.GetMutekiFlg());
		// A shot 3 higher passes over, is still alive after 2 s, and is removed left of x -8.
		TekiTamaScript high = Shoot(at + new Vector3(0, 3, 0));
		Engine.Run(2f);
		Assert.True(high);
		Until(() => !high, 3);
		Assert.True(high.transform.position.x < -8);
	}

	[Fact]
	public void KillsScoreAndTheLastWaveLeadsToTheNextStage()
	{
		// Damage 5 at interval 1 with 10 s of gun and luck 9. RunScore 0 stops time from adding
		// points, so NowPoints counts only kills.
		Play(debug: g => { g.DebugFlg = true; g.Deb_GunDamage = 5; g.Deb_GunKankaku = 1; g.Deb_GunTime = 10; g.Deb_LuckLv = 9; },
			scene: r => r.StageCtlSc.StageDatas[0].RunScore = 0);
		TekiScript zako = Teki(0, 0), boss = Teki(0, 1);
		Until(() => zako.Teki_Status == EN_TEKI_STATUS.DESTROY);
		float wiped = Time.time;
		Until(() => boss.gameObject.activeInHierarchy);
		// The boss appears 0.5 to 0.65 s after zako is gone, with the warning and its sound.
		Assert.InRange(Time.time - wiped, 0.5f, 0.65f);
		Assert.True(run.WarrningObj.activeSelf && Playing("se_warrning"));
		Until(() => boss.MonsterUIView != null && boss.MonsterUIView.HpGageObj.localScale.x < 1);
		// The first hit halves the boss's gauge. The gauge hangs under the UI camera, and one step
		// later it sits HpGageYPos above the boss.
		Assert.Equal(0.5f, boss.MonsterUIView.HpGageObj.localScale.x);
		Assert.Same(GameObject.Find("/UI Root/Camera").transform, boss.MonsterUIView.transform.parent);
		Engine.Step();
		Assert.Equal(boss.transform.position + new Vector3(0, boss.HpGageYPos, 0), boss.MonsterUIView.transform.position);
		Until(() => boss.Teki_Status == EN_TEKI_STATUS.DIE);
		Assert.True(Playing("se_bom"));
		Assert.Equal(100ul, run.NowPoints);
		Engine.Run(0.2f);
		Assert.True(run.StageClearObj.activeSelf);
		Vector3 died = boss.transform.position;
		// After dying, the boss rises more than 1 in a second; then the status turns to
		// STAGE_CHANGE with FadeOutBack shown.
		Engine.Run(1f);
		Assert.True(boss.transform.position.y > died.y + 1);
		Until(() => run.Status == EN_GAME_STATUS.STAGE_CHANGE);
		Assert.True(run.FadeOutBack.activeSelf);

		// Stage 1 brings its own back, deco and ground sprites and camera colour, a reset base
		// ground with its gun item, the heart, no grave, an idle pool, and 10 points per 0.5 s.
		Until(() => run.Status == EN_GAME_STATUS.RUN);
		Assert.Equal(1, run.StageNo);
		Assert.False(boss.gameObject.activeInHierarchy);
		StageDataClass s1 = Stage.StageDatas[1];
		Assert.Equal(s1.BackSprite, run.BGImageMSc.BGSprite[0].sprite);
		Assert.Equal(s1.DecoSprite, run.BGImageMSc.BGSprite[1].sprite);
		Assert.All(Stage.GroundObjSc, g => Assert.Equal(s1.Ground_Sprite[(int)g.GroundKind], g.GetComponent<SpriteRenderer>().sprite));
		Assert.Equal(s1.BackColor, Stage.MainCamera.backgroundColor);
		Assert.True(run.BaseGroundObj.activeSelf);
		Assert.InRange(run.BaseGroundObj.transform.position.x, -0.5f, 0);
		Assert.True(run.BaseGroundObj.GetComponent<BaseGroundScript>().GunItemObj.GetComponent<SetItemObjScript>().AnimeObj.activeSelf);
		Assert.True(run.HeartObj.activeSelf);
		Assert.False(run.HakaObj.activeSelf);
		Assert.DoesNotContain(run.MultiPooler.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
		ulong p = run.NowPoints;
		Engine.Run(0.5f);
		Assert.Equal(p + 10, run.NowPoints);
	}

	[Fact]
	public void AnEnemyMetAgainOnTheNextLapStaysWhereItIsPutWhileItFightsAndTheLapsStopAtTheLast()
	{
		Play(debug: g => { g.DebugFlg = true; g.Deb_GunDamage = 0; g.Deb_Hp = 9; }, scene: r => r.StageCtlSc.StageDatas[0].RunScore = 0);
		// StageNo 8 makes the two kills lead to 9. With gun damage 0, only these AtariTama calls
		// hurt the enemies.
		run.StageNo = 8;
		TekiScript zako = Teki(0, 0), boss = Teki(0, 1);
		Until(() => zako.Teki_Status == EN_TEKI_STATUS.BATTLE);
		zako.AtariTama(decimal.MaxValue);
		Until(() => boss.Teki_Status == EN_TEKI_STATUS.BATTLE);
		boss.AtariTama(decimal.MaxValue);
		// At StageNo 9 zako is met again and holds its place for 1 s while in BATTLE.
		Until(() => run.StageNo == 9 && zako.Teki_Status == EN_TEKI_STATUS.BATTLE);
		Vector3 at = zako.transform.position;
		Engine.Run(1f);
		Assert.Equal(at, zako.transform.position);

		// From 35 the laps end: reaching 36 gives ShuukaiNum 3 and LoopStageNo 0.
		run.StageNo = 35;
		zako.AtariTama(decimal.MaxValue);
		Until(() => boss.Teki_Status == EN_TEKI_STATUS.BATTLE);
		boss.AtariTama(decimal.MaxValue);
		Until(() => run.Status == EN_GAME_STATUS.RUN && run.StageNo == 36);
		Assert.Equal((3, 0), (run.ShuukaiNum, run.LoopStageNo));
	}

	[Fact]
	public void CoinsAddTheirPointsOnceAndTheHeartALifeUpToTheTable()
	{
		Play(scene: r => r.StageCtlSc.StageDatas[0].RunScore = 0);
		GameObject a = Stage.StageDatas[0].GroundObj.First(g => g.name == "ground_a");
		GameObject c = Stage.StageDatas[1].GroundObj.First(g => g.name == "ground_c");
		foreach (GameObject g in new[] { a, c })
		{
			// OnRandom 1 with SetItemRandom places the items on both pieces. Both pieces are then
			// moved under the character, with c's second item lowered to -1.9.
			g.GetComponent<GroundPatternScript>().OnRandom = 1;
			g.SetActive(true);
			g.GetComponent<GroundPatternScript>().SetItemRandom();
		}
		a.transform.position = new Vector3(-3.5f, 0, 0);
		Transform gold = c.GetComponent<GroundPatternScript>().ItemObj[1].transform;
		gold.localPosition = new Vector3(gold.localPosition.x, -1.9f, 0);
		c.transform.position = new Vector3(-6.5f, 0, 0);
		Engine.Run(1f);
		// The items make 120 points, counted once: moving a back under the character adds nothing.
		Assert.Equal(120ul, run.NowPoints);
		Assert.True(Playing("se_coin"));
		a.transform.position = new Vector3(-3.5f, 0, 0);
		Engine.Run(1f);
		Assert.Equal(120ul, run.NowPoints);

		// Down to 2 hearts, a heart pickup from the base ground at -12.5 restores one; a second
		// pickup leaves the count at 3.
		run.ChangeHp(-1);
		for (int i = 0; i < 2; i++)
		{
			run.HeartObj.SetActive(true);
			run.BaseGroundObj.transform.position = new Vector3(-12.5f, 0, 0);
			Engine.Run(0.5f);
			Assert.False(run.HeartObj.activeSelf);
			Assert.Equal(3, run.HpViewObjs.Count(h => h.activeSelf));
		}
	}

	[Fact]
	public void TheStopButtonPausesAndATapOnTheDialogResumes()
	{
		Play();
		// Stop sets PAUSE and timeScale 0, so the ground stays still for a second and the pause
		// dialog opens; a tap resumes at timeScale 1.
		Host.Program.Run("click StopButton");
		Assert.Equal(EN_GAME_STATUS.PAUSE, run.Status);
		Assert.Equal(0f, Time.timeScale);
		float x = run.BaseGroundObj.transform.position.x;
		Engine.Run(1f);
		Assert.Equal(x, run.BaseGroundObj.transform.position.x);
		Assert.NotNull(GameObject.Find("/UI Root/Camera/PauseDialog(Clone)"));
		Host.Program.Run("tap");
		Assert.Equal(EN_GAME_STATUS.RUN, run.Status);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("PauseDialog(Clone)"));
	}

	[Fact]
	public void TheLastLifeEndsTheRunAndSavesItsResults()
	{
		// Runs twice: with TutorialSt 0 the character dies by a fall, and with -1 by a shot; the
		// saved results differ by that flag.
		foreach (int tutorial in new[] { 0, -1 })
		{
			Start();
			Play(d => { d.TutorialSt = tutorial; d.MaxPoint = tutorial == 0 ? 5ul : 1000000ul; d.Point = 7; d.ZenmenKoukokuCt = 4; d.MovieKoukokuCt = 0; d.ReviewCt = 1; d.PlayCt = 12; },
				g => { g.DebugFlg = true; g.Deb_Hp = 1; });
			Engine.Run(1f);
			// a fall, or a shot that leaves the character where it is, dying
			if (tutorial == 0) run.BaseGroundObj.SetActive(false);
			else Shoot(Chara.transform.position + new Vector3(1, 0.6f, 0));
			// After the shot, the dead character plays anime_Die and a tap does not move it.
			Until(() => run.Status == EN_GAME_STATUS.GAMEOVER);
			if (tutorial != 0)
			{
				Engine.Step();
				Assert.Equal("anime_Die", Anime);
				float y = Chara.transform.position.y;
				Host.Program.Run("tap");
				Assert.Equal(y, Chara.transform.position.y);
			}
			// The run's points and cleared stage 0 are handed over, and the pool stops moving
			// after game over.
			ulong points = run.NowPoints;
			Assert.Equal(points, PlayerDataManagerScript.Instance.KonkaiPoint);
			Assert.Equal(0, PlayerDataManagerScript.Instance.KonkaiClearStageNo);
			Vector3[] ground = run.MultiPooler.transform.Cast<Transform>().Select(t => t.position).ToArray();
			Engine.Run(1f);
			Assert.Equal(ground, run.MultiPooler.transform.Cast<Transform>().Select(t => t.position));

			// A new start reads the save. MaxPoint rises to the run's points only over the lower
			// 5, and Point adds them to 7. TutorialSt 0 becomes 1. Only the run after the tutorial
			// counts a play and lowers ZenmenKoukokuCt and ReviewCt by one.
			Start();
			Scene("Managers", Host.TitleScene.BuildManagers);
			GameDataClass d = PlayerDataManagerScript.Instance.GameData;
			Assert.Equal(tutorial == 0 ? points : 1000000ul, d.MaxPoint);
			Assert.Equal(7m + points, d.Point);
			Assert.Equal(tutorial == 0 ? 1 : -1, d.TutorialSt);
			Assert.Equal(tutorial == 0 ? new[] { 4, 0, 1 } : new[] { 3, 0, 0 }, new[] { d.ZenmenKoukokuCt, d.MovieKoukokuCt, d.ReviewCt });
			Assert.Equal(tutorial == 0 ? 12ul : 13ul, d.PlayCt);
		}
	}

	[Fact]
	public void ThePoolLaysPiecesAfterTheLastAndTakesBackWhatLeavesTheScreen()
	{
		Play(debug: g => { g.DebugFlg = true; g.Deb_Hp = 5; });
		List<GameObject> pool = run.MultiPooler.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
		// ReactivateOnSpawn objects are switched off first so the spawn can be seen turning them
		// back on.
		foreach (ReactivateOnSpawn r in Under<ReactivateOnSpawn>(run.MultiPooler)) r.gameObject.SetActive(false);
		Until(() => pool.Any(g => g.activeSelf));
		GameObject first = pool.First(g => g.activeSelf);
		Assert.Contains(first.name, Stage.StageDatas[0].GroundBase.Select(g => g.name));
		// The first piece taken from the pool is one of stage 0's base pieces, laid 40 right of
		// the base ground, with its items either all on or all off.
		Assert.Equal(run.BaseGroundObj.transform.position.x + 40, first.transform.position.x, 3);
		GroundPatternScript gp = first.GetComponent<GroundPatternScript>();
		Assert.Single(gp.ItemObj.Select(i => i.activeSelf).Distinct());
		Assert.All(Under<ReactivateOnSpawn>(first.transform), r => Assert.True(r.gameObject.activeSelf));

		// The base ground at -56 and a pool piece at -30 are each switched off once they are off
		// screen.
		run.BaseGroundObj.transform.position = new Vector3(-56, 0, 0);
		Engine.Step();
		Assert.False(run.BaseGroundObj.activeSelf);
		Engine.Step();
		first.transform.position = new Vector3(-30, 0, 0);
		Engine.Step();
		Assert.False(first.activeSelf);
	}

	[Fact]
	public void TheReadmeSessionPlaysFromTheTitleThroughAStageChangeToAGameOver()
	{
		// Types the same commands a session would: start from the title, then 19 taps 1.2 s apart,
		// which reach MainScene.
		Engine.LoadScene("TitleScene");
		var story = new List<string> { "wait 2", "click StartButton", "wait 1" };
		for (int i = 0; i < 19; i++) story.AddRange(new[] { "tap", "wait 1.2" });
		story.ForEach(Host.Program.Run);
		Assert.Equal("MainScene", Engine.ActiveScene);
		run = RunGameManager.Instance;
		var seen = new List<string>();
		// Each command records the stage, status and warning; the distinct states must come in the
		// listed order, ending in GAMEOVER on stage 1.
		foreach (string c in new[] { "wait 1", "screen", "tap", "wait 4", "screen", "wait 3", "screen", "wait 3", "click StopButton", "screen", "tap", "wait 8", "screen" })
		{
			Host.Program.Run(c);
			seen.Add(run.StageNo + " " + run.Status + (run.WarrningObj.activeSelf ? " warning" : ""));
		}
		Assert.Equal(new[] { "0 RUN", "0 RUN warning", "1 RUN", "1 PAUSE", "1 GAMEOVER" }, seen.Distinct());
		// The result scene follows within 4 s, and TutorialSt is saved as 1.
		Engine.Run(4f);
		Assert.Equal("ResultScene", Engine.ActiveScene);
		Assert.Equal(1, PlayerDataManagerScript.Instance.GameData.TutorialSt);
	}
}
