/*
 * Tests the game's sound manager, game manager and high-score store on the stub engine. The first
 * two tests build a scene, drive frames with Engine.Step and Engine.Run, and check audio sources,
 * the surviving GameManagerScript and the badge shown per lap. The third checks that a saved high
 * score outlasts Start and is replaced only by a higher one. The sound test is one long sequence,
 * so each check depends on the playback state left by the steps before it.
 */
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

public class CoreTests : World
{
	SoundManager BuildSound()
	{
		Scene("Sound", () =>
		{
			var sm = new GameObject("SoundManager").AddComponent<SoundManager>();
			sm.BGM = new[] { Clip("bgm_opening", 10), Clip("bgm_main", 10) };
			sm.SE_System = new[] { Clip("se_piko", 1), Clip("se_coin", 1), Clip("se_powerup", 1), Clip("se_gun", 1), Clip("se_die", 1), Clip("se_bom", 1), Clip("se_warning", 2) };
		});
		return SoundManager.Instance;
	}

	[Fact]
	public void SoundManagerPlaysMusicAndEffects()
	{
		SoundManager sm = BuildSound();
		AudioSource[] src = sm.GetComponents<AudioSource>();
		Assert.Equal(8, src.Length);
		// The test relies on the source order: index 0 loops the music, 1 plays the non-looping
		// music, 2 loops an effect, and the five from index 3 play one-shot effects.
		AudioSource bgm = src[0], seLoop = src[2];
		AudioSource[] se = src.Skip(3).ToArray();

		sm.PlayBGM(EN_BGM_KIND.BGM_OPENING);
		Engine.Run(1f);
		Assert.True(bgm.isPlaying && bgm.loop);
		float t = bgm.time;
		sm.PlayBGM(EN_BGM_KIND.BGM_OPENING);
		// Asking again for the music already playing must not restart it, so its time stays where
		// the first second left it.
		Assert.Equal(t, bgm.time);
		Engine.Run(12f);
		Assert.True(bgm.isPlaying);

		sm.PauseBGM();
		Assert.False(bgm.isPlaying);
		sm.UnPauseBGM();
		Assert.True(bgm.isPlaying);
		Assert.Equal("bgm_opening", bgm.clip.name);
		AudioSource intro = src[1];
		sm.PlayBGM_NON_LOOP(EN_BGM_KIND.BGM_MAIN);
		Engine.Run(11f);
		Assert.False(intro.isPlaying || bgm.isPlaying);
		sm.PlayBGM_NON_LOOP(EN_BGM_KIND.BGM_MAIN);
		Assert.True(intro.isPlaying);

		for (int i = 0; i < 5; i++) sm.PlaySE((EN_SE_SYSTEM)i);
		Assert.All(se, s => Assert.True(s.isPlaying));
		// With all five effect sources busy from the loop above, the extra effect is expected to
		// get no source.
		sm.PlaySE(EN_SE_SYSTEM.SE_BOM);
		Assert.DoesNotContain(se, s => s.clip.name == "se_bom");
		Engine.Run(0.5f);
		sm.PlaySE(EN_SE_SYSTEM.SE_COIN, true);
		Assert.True(se[1].time < 0.1f);
		// After 0.5 s the coin effect on se[1] is replayed from the start, while se[0] keeps its
		// own position.
		Assert.True(se[0].time > 0.4f);
		Engine.Run(0.7f);
		// At 1.2 s the 1-second clip on se[0] has ended, while se[1], restarted at 0.5 s, is only
		// 0.7 s in.
		Assert.False(se[0].isPlaying);
		Assert.True(se[1].isPlaying);

		sm.SoundMute(true);
		Assert.All(src, s => Assert.True(s.mute));
		sm.SoundMute(false);
		Assert.All(src, s => Assert.False(s.mute));

		sm.PlaySE_Loop(EN_SE_SYSTEM.SE_WARRNING);
		float v = seLoop.volume;
		sm.StopSE_Loop();
		for (int i = 1; i <= 4; i++)
		{
			Engine.Step();
			// The loop's volume is expected to halve each frame. With v = 1 it reads 0.5, 0.25,
			// 0.125 and 0.0625, and the source stops on the fifth frame.
			Assert.Equal(v / (1 << i), seLoop.volume, 4);
			Assert.True(seLoop.isPlaying);
		}
		Engine.Step();
		Assert.False(seLoop.isPlaying);
	}

	[Fact]
	public void GameManagerSurvivesSceneReloadAndSetsTheBadge()
	{
		UISprite badge = null;
		Engine.RegisterScene("Title", () =>
		{
			new GameObject("GameManager").AddComponent<GameManagerScript>();
			badge = new GameObject("Badge").AddComponent<UISprite>();
		});
		Engine.LoadScene("Title");
		GameManagerScript gm = GameManagerScript.Instance;
		gm.Deb_Hp = 5;
		Engine.Step();
		// Loading the same scene again builds a second GameManagerScript. The checks below expect
		// only the first to remain, still holding the value set on it.
		Engine.LoadScene("Title");
		Engine.Step();
		GameManagerScript[] all = Engine.LiveObjects().Select(g => g.GetComponent<GameManagerScript>()).Where(c => c != null).ToArray();
		Assert.Single(all);
		Assert.Same(gm, all[0]);
		Assert.Equal(5, GameManagerScript.Instance.Deb_Hp);

		// Laps 0 to 8 hide the badge, while 9 to 17, 18 to 26 and 27 up each show their own
		// sprite. Both ends of each band are checked.
		foreach (var (lap, name) in new[] { (0, null), (8, null), (9, "starge_level_hard"), (17, "starge_level_hard"), (18, "starge_level_expert"), (26, "starge_level_expert"), (27, "starge_level_hell"), (40, "starge_level_hell") })
		{
			gm.SetModeBadgeSprite(badge, lap);
			Assert.Equal(name != null, badge.gameObject.activeSelf);
			if (name != null) Assert.Equal(name, badge.spriteName);
		}
	}

	[Fact]
	public void HighScoreIsKeptAcrossStartsOnlyWhenHigher()
	{
		Assert.True(SingleHighScoreManager.SaveNewHighScore(120f));
		Start();
		Assert.Equal(120f, SingleHighScoreManager.GetHighScore());
		Assert.False(SingleHighScoreManager.SaveNewHighScore(120f));
		Assert.False(SingleHighScoreManager.SaveNewHighScore(80f));
		Start();
		Assert.Equal(120f, SingleHighScoreManager.GetHighScore());
	}
}
