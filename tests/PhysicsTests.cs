/*
 * Checks single-object behaviours of the run in hand-built scenes: snapping onto layered ground, a
 * block that falls, lands and then scrolls, shots removed at a tagged trigger, parallax clones and
 * texture scrolling, and the saved high score. Each test builds its objects inside Scene, then
 * advances time with Engine.Step or Engine.Run and asserts positions or state. RunManager supplies
 * the disabled managers that the moving parts look up.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

public class PhysicsTests : World
{
	/// <summary>
	/// Makes a named object on the given layer with a box collider of the given size centred at
	/// pos; for example, a size of (4, 1) at y 6 spans y 5.5 to 6.5.
	/// </summary>
	static GameObject Box(string name, string layer, Vector3 pos, Vector2 size)
	{
		var go = new GameObject(name);
		go.layer = LayerMask.NameToLayer(layer);
		go.transform.position = pos;
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	/// <summary>The run's manager, asleep: the movers ask it whether the stage scrolls.</summary>
	static void RunManager()
	{
		var sc = new GameObject("StageController").AddComponent<StageControllerScript>();
		sc.StageDatas = new StageDataClass[0];
		sc.enabled = false;
		new GameObject("RunGameManager").AddComponent<RunGameManager>().enabled = false;
	}

	[Fact]
	public void RepositionOnStartSnapsUnderGroundLayersOnly()
	{
		// Both boxes lie above the coin at the origin, and for each of the three layers the nearer
		// one wins. The expected (1, 7, 0) is Near's position (1, 6) plus the offset (0, 1), not a
		// point on the coin's own x.
		foreach (string layer in new[] { "Ground", "BlockLayer", "TamaYukaLayer" })
		{
			RepositionOnStart2D r = null;
			Scene("Snap", () =>
			{
				Box("Far", "Ground", new Vector3(0, 15), new Vector2(4, 1));
				Box("Near", layer, new Vector3(1, 6), new Vector2(4, 1));
				r = new GameObject("Coin").AddComponent<RepositionOnStart2D>();
				r.PositionOffset = new Vector3(0, 1, 0);
			});
			Assert.Equal(new Vector3(1, 7, 0), r.transform.position);
		}

		// A Ground box at y 21 is out of reach, and a box at y 5 on Default has the wrong layer,
		// so in both cases the coin stays at the origin.
		foreach (Vector3 above in new[] { new Vector3(0, 21), new Vector3(0, 5) })
		{
			RepositionOnStart2D r = null;
			Scene("Stay", () =>
			{
				Box("Wall", above.y > 20 ? "Ground" : "Default", above, new Vector2(4, 1));
				r = new GameObject("Coin").AddComponent<RepositionOnStart2D>();
			});
			Assert.Equal(Vector3.zero, r.transform.position);
		}
	}

	[Fact]
	public void TekiBlockFallsLandsAndThenMoves()
	{
		Scene("Run", () =>
		{
			RunManager();
			Box("Ground", "Ground", Vector3.zero, new Vector2(40, 1));
		});
		// Set after the scene is built, since RunGameManager.Instance comes from it; the RUN
		// status is what lets the mover scroll.
		RunGameManager.Instance.SetStatus(EN_GAME_STATUS.RUN);

		GameObject prefab = Engine.Prefab("TekiBlock");
		prefab.AddComponent<Rigidbody2D>();
		prefab.AddComponent<BoxCollider2D>();
		prefab.AddComponent<TekiBlockScript>().MaskLayer = 1 << LayerMask.NameToLayer("Ground");
		MovingObject mover = prefab.AddComponent<MovingObject>();
		mover.Speed = 10;
		// Disabled on the prefab so each copy starts still; the loop below checks it stays off
		// while the block is in the air.
		mover.enabled = false;

		var block = Object.Instantiate(prefab, new Vector3(0, 5), Quaternion.identity);
		mover = block.GetComponent<MovingObject>();
		// The 1×1 block rests with its centre at 1 on the ground's top at 0.5, so while it is
		// above 1.75 it is still falling.
		while (block.transform.position.y > 1.75f)
		{
			Assert.False(mover.enabled);
			Engine.Step();
		}
		Engine.Run(1f);
		Assert.True(mover.enabled);
		Assert.Equal(1f, block.transform.position.y, 3);
		float x = block.transform.position.x;
		Engine.Run(1f);
		// Speed 10 moves the landed block 1 unit left per second here, while y holds at 1.
		Assert.Equal(x - 1f, block.transform.position.x, 2);
		Assert.Equal(1f, block.transform.position.y, 3);
	}

	[Fact]
	public void EnemyShotIsRemovedWhenItMeetsTheOffScreenTrigger()
	{
		TekiTamaScript shot = null, ghost = null;
		Scene("Shots", () =>
		{
			Box("Edge", "Default", new Vector3(-3, 0), new Vector2(1, 10)).tag = "TamaDestroyTag";
			shot = new GameObject("Shot").AddComponent<TekiTamaScript>();
			ghost = new GameObject("Ghost").AddComponent<TekiTamaScript>();
			foreach (TekiTamaScript t in new[] { shot, ghost })
			{
				var c = t.gameObject.AddComponent<CircleCollider2D>();
				c.radius = 0.25f;
				c.isTrigger = true;
				t.SetTamaData(Vector3.left, 2f);
			}
			// Ghost moves the same way with its collider off, which shows that removal needs the
			// trigger contact and not a lifetime.
			ghost.GetComponent<CircleCollider2D>().enabled = false;
		});
		// Moving left at 2 per second with radius 0.25, the shot's edge is at -2.25 after 1 s,
		// short of Edge's right side at -2.5. By 1.3 s its edge is at -2.85 and the two overlap.
		Engine.Run(1f);
		// Assert.True on a Unity object is false once that object has been destroyed.
		Assert.True(shot);
		Engine.Run(0.3f);
		Assert.False(shot);
		Assert.True(ghost);
	}

	[Fact]
	public void ParallaxLaysItsCloneOneWidthRight()
	{
		Scene("Hills", () =>
		{
			RunManager();
			var hills = new GameObject("Hills");
			hills.AddComponent<SpriteRenderer>().sprite = Sprite.Create("hills", 200, 100);
			hills.AddComponent<Parallax>();
			hills.transform.localScale = new Vector3(2, 1, 1);
			Box("Rocks", "Default", new Vector3(0, -3), new Vector2(3, 1)).AddComponent<Parallax>();
		});
		// One step lets each Parallax make its clone. Hills, at x scale 2, gets its clone at 4.
		// Rocks has no renderer and goes by its 3-wide collider, so its clone lands at 3.
		Engine.Step();
		Assert.Equal(new Vector3(4, 0, 0), GameObject.Find("Hills(Clone)").transform.position);
		Assert.Equal(new Vector3(3, -3, 0), GameObject.Find("Rocks(Clone)").transform.position);
	}

	[Fact]
	public void ParallaxOffsetScrollsAndWraps()
	{
		ParallaxOffset p = null;
		Scene("Sky", () =>
		{
			p = new GameObject("Sky").AddComponent<ParallaxOffset>();
			p.Speed = 150;
			p.gameObject.AddComponent<Renderer>().material.mainTextureOffset = new Vector2(0, 0.25f);
		});
		Material m = p.GetComponent<Renderer>().material;
		// Speed 150 adds 0.5 to the x offset per second. After a further 1.2 s the total of 1.1
		// wraps to 0.1, and y keeps its 0.25.
		Engine.Run(1f);
		Assert.Equal(0.5f, m.mainTextureOffset.x, 3);
		Engine.Run(1.2f);
		Assert.Equal(0.1f, m.mainTextureOffset.x, 3);
		Assert.Equal(0.25f, m.mainTextureOffset.y);

		// With a LevelManager of Speed 2, the same Speed 150 moves the offset 1 per second, so 0.5
		// s gives 0.5.
		Scene("Level", () =>
		{
			new GameObject("LevelManager").AddComponent<LevelManager>().Speed = 2;
			p = new GameObject("Sky").AddComponent<ParallaxOffset>();
			p.Speed = 150;
			p.gameObject.AddComponent<Renderer>();
		});
		Engine.Run(0.5f);
		Assert.Equal(0.5f, p.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void ResetHighScoreForgetsTheSavedScore()
	{
		// Start between the checks begins anew, so the score is read back from storage each time;
		// after ResetHighScore it reads 0.
		Assert.True(SingleHighScoreManager.SaveNewHighScore(120));
		Start();
		Assert.Equal(120f, SingleHighScoreManager.GetHighScore());
		SingleHighScoreManager.ResetHighScore();
		Start();
		Assert.Equal(0f, SingleHighScoreManager.GetHighScore());
	}
}
