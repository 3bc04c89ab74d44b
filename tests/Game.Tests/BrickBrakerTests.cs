/*
 * Plays the bubble-shooter minigame with simulated drags on the platform and checks aiming,
 * clearing and game over; a second test checks BaloonScript's chain check on its own. Build parks
 * 20 balls of each of four colours at y 30. After a frame, the balls between y 1 and 10 form the
 * grid, and the one with a Rigidbody2D at the spawn point is the loaded shot. Turn and ShootAt
 * rely on the gun turning in proportion to the drag each frame. The tests read outcomes straight
 * from ball positions, PlayerPrefs and the active scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BrickBrakerTests
{
	BrickBrakerManager manager;
	BaloonScript [] balls;
	static readonly Vector3 plat = new Vector3 (0, -6, 0), spawn = new Vector3 (0, -4, 0);

	void Build ()
	{
		Scenery.NewScene ("BubbleShooter");
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (11);
		manager = Scenery.Make ("BrickBrakerManager").AddComponent<BrickBrakerManager> ();
		manager.loadingCanvas = Scenery.Loading ();
		manager.pivot = Scenery.Make ("Pivot", -6, 4).transform;
		manager.spawnPos = Scenery.Make ("Spawn", spawn.x, spawn.y).transform;
		manager.gun = Scenery.Make ("Gun", 0, -4).transform;
		// The gun starts at 90 degrees, the same angle ShootAt's Atan2 gives for a target straight
		// above the spawn point.
		manager.gun.eulerAngles = new Vector3 (0, 0, 90);
		Scenery.Piece ("plat", plat.x, plat.y).GetComponent<BoxCollider2D> ().size = new Vector2 (4, 1);
		Transform [] parents = new Transform [4];
		StaticBallType.BallColor [] colours = { StaticBallType.BallColor.Red, StaticBallType.BallColor.Blue, StaticBallType.BallColor.Yellow, StaticBallType.BallColor.Black };
		for (int c = 0; c < 4; c++) {
			// Each colour's parent and its balls start at y 30, at x -30, -20, -10 or 0.
			parents [c] = Scenery.Make (colours [c] + "Balls", -30 + 10 * c, 30).transform;
			for (int i = 0; i < 20; i++) {
				GameObject ball = Scenery.Make (colours [c] + "Ball" + i, -30 + 10 * c, 30, parents [c]);
				ball.AddComponent<CircleCollider2D> ();
				ball.layer = LayerMask.NameToLayer ("ball");
				ball.AddComponent<BaloonScript> ().ballColor = colours [c];
			}
		}
		(manager.redBaloonParent, manager.blueBaloonParent, manager.yellowBaloonParent, manager.blackBaloonParent) = (parents [0], parents [1], parents [2], parents [3]);
		balls = parents.SelectMany (p => Enumerable.Range (0, p.childCount).Select (i => p.GetChild (i).GetComponent<BaloonScript> ())).ToArray ();
	}

	/// <summary>
	/// Single throws unless exactly one ball fits, so reading this also checks that only one shot
	/// is loaded.
	/// </summary>
	BaloonScript Current => balls.Single (b => b.GetComponent<Rigidbody2D> () && Vector3.Distance (b.transform.position, spawn) < 0.01f);
	BaloonScript [] Layout => balls.Where (b => b.transform.position.y > 1 && b.transform.position.y < 10).ToArray ();
	/// <summary>
	/// A ball above y 29 is back at the parking height of 30.
	/// </summary>
	static bool Out (BaloonScript b) => b.transform.position.y > 29;
	bool Near (Vector3 point, StaticBallType.BallColor colour, BaloonScript except = null) =>
		Layout.Any (o => o != except && o.ballColor == colour && Vector3.Distance (o.transform.position, point) < 1.2f);
	/// <summary>Where a ball shot from the spawn point comes to touch b.</summary>
	static Vector3 Landing (BaloonScript b) => b.transform.position - (b.transform.position - spawn) * (1 / Vector3.Distance (b.transform.position, spawn));

	/// <summary>Presses the platform and holds a drag of dx world units for the given frames.</summary>
	static void Turn (float dx, int frames)
	{
		// The platform is still pressed when Turn returns. The release in ShootAt is what fires.
		EngineHost.Press (plat);
		EngineHost.Frame ();
		EngineHost.Drag (plat + new Vector3 (dx, 0, 0));
		for (int i = 0; i < frames; i++) EngineHost.Frame ();
		EngineHost.Drag (plat);
		EngineHost.Frame ();
	}

	/// <summary>Turns the gun from its angle toward the target (0.03 degrees a pixel a frame, 108 pixels a unit) and fires.</summary>
	void ShootAt (BaloonScript target)
	{
		// Finds the angle from the spawn point to the target in degrees, then the drag that closes
		// the gap in 10 frames at 0.03 × 108 = 3.24 degrees per unit per frame. From 135 to a
		// target straight above, dx = 45 / 32.4 ≈ 1.39, and a positive dx lowers the angle.
		Vector3 d = target.transform.position - spawn;
		double angle = Math.Atan2 (d.y, d.x) * 180 / Math.PI;
		Turn ((float)(manager.gun.eulerAngles.z - angle) / (0.03f * 108 * 10), 10);
		// The aim must be within half a degree before the release fires the shot, which then gets
		// 0.6 s to travel.
		Assert.Equal (angle, manager.gun.eulerAngles.z, 0.5);
		EngineHost.Release (plat);
		EngineHost.Run (0.6f);
	}

	[Fact]
	public void ShotsAimedByDragClearGroupsOfThreeAndACrowdedSpawnEndsTheGame ()
	{
		Build ();
		EngineHost.Frame ();
		// The first frame deals 34 balls into three rows, at y 4, 3 and 2, holding 11, 12 and 11.
		Assert.Equal (34, Layout.Length);
		Assert.Equal (new [] { 11, 12, 11 }, new [] { 4, 3, 2 }.Select (y => Layout.Count (b => Math.Abs (b.transform.position.y - y) < 0.01f)));

		// At that rate, 2 units held for 15 frames would turn 97.2 degrees and -2 units for 20
		// frames 129.6. The asserts therefore show the gun stopping at 35 and at 135.
		Turn (2, 15);
		Assert.Equal (35, manager.gun.eulerAngles.z, 3);
		Turn (-2, 20);
		Assert.Equal (135, manager.gun.eulerAngles.z, 3);

		BaloonScript ball = Current;
		// Picks a bottom-row ball near the middle, of the loaded colour, with one same-coloured
		// neighbour, so the shot makes a group of three. other is that neighbour.
		BaloonScript pair = Layout.First (b => b.transform.position.y < 2.5f && Math.Abs (b.transform.position.x) <= 3 && b.ballColor == ball.ballColor && Near (b.transform.position, ball.ballColor, b));
		BaloonScript other = Layout.Single (b => b != pair && b.ballColor == ball.ballColor && Vector3.Distance (b.transform.position, pair.transform.position) < 1.2f);
		ShootAt (pair);
		Assert.True (Out (ball) && Out (pair) && Out (other));
		EngineHost.Run (0.5f);

		ball = Current;
		// Picks a ball of another colour whose landing spot has no loaded-colour ball within 1.2,
		// so the shot sticks without clearing. Landing(b) is b moved one unit back toward the
		// spawn point: b at (0, 3) gives (0, 3) - (0, 7) / 7 = (0, 2).
		BaloonScript wall = Layout.First (b => b.transform.position.y < 2.5f && Math.Abs (b.transform.position.x) <= 3 && b.ballColor != ball.ballColor && !Near (Landing (b), ball.ballColor));
		ShootAt (wall);
		Assert.False (Out (ball));
		// The stuck ball rests one unit from the ball it hit and has lost its Rigidbody2D.
		Assert.Equal (1, Vector3.Distance (ball.transform.position, wall.transform.position), 0.01);
		Assert.Null (ball.GetComponent<Rigidbody2D> ());

		// Two grid balls moved 1.1 units to either side of the spawn point crowd it. Within 1.5 s
		// lastgame holds 7, and 2.1 s later build index 1 is active.
		Layout [0].transform.position = spawn + new Vector3 (-1.1f, 0, 0);
		Layout [1].transform.position = spawn + new Vector3 (1.1f, 0, 0);
		EngineHost.Run (1.5f);
		Assert.Equal (7, PlayerPrefs.GetInt ("lastgame"));
		EngineHost.Run (2.1f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void CheckListsTheLastBallOfAChain ()
	{
		// No Build here: three balls one unit apart on the ball layer, all left with the default
		// colour. Check called on the first must reach and list the third.
		Scenery.NewScene ("BubbleShooter");
		manager = Scenery.Make ("BrickBrakerManager").AddComponent<BrickBrakerManager> ();
		balls = new BaloonScript [3];
		for (int i = 0; i < 3; i++) {
			GameObject ball = Scenery.Make ("Ball" + i, i, 0);
			ball.AddComponent<CircleCollider2D> ();
			ball.layer = LayerMask.NameToLayer ("ball");
			(balls [i] = ball.AddComponent<BaloonScript> ()).man = manager;
		}
		balls [0].Check ();
		Assert.Contains (balls [2].gameObject, manager.list);
	}
}
