/*
 * Plays the dancing minigame with simulated swipes and checks the first arrow's hint, scoring,
 * misses and an arrow's done state. There are four sets of four arrows, one set per move (1 right,
 * 2 down, 3 left, 4 up), starting at x 10 or more and y 11 to 14. The window lies between
 * ActiveLeft at x -5 and ActiveRight at x -2. Swipe turns a move number into a press, drags and a
 * release around the origin. InWindow finds the arrow to answer from positions alone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DancingTests
{
	/// <summary>
	/// Indexed by move: 1 right, 2 down, 3 left, 4 up. Entry 0 is the origin.
	/// </summary>
	static readonly Vector3 [] swipes = { Vector3.zero, new Vector3 (1, 0, 0), new Vector3 (0, -1, 0), new Vector3 (-1, 0, 0), new Vector3 (0, 1, 0) };

	/// <summary>A swipe whose first frame drifts sideways by drift units.</summary>
	static void Swipe (int move, float drift = 0)
	{
		EngineHost.Press (Vector3.zero);
		EngineHost.Frame ();
		// Before the full swipe, the first drag leans toward the next move round, move % 4 + 1.
		// For move 4 (up) with drift 0.1 that is (0.1, 0, 0); with no drift it stays at the
		// origin.
		EngineHost.Drag (swipes [move % 4 + 1] * drift);
		EngineHost.Frame ();
		EngineHost.Drag (swipes [move]);
		EngineHost.Frame ();
		EngineHost.Release (swipes [move]);
		EngineHost.Frame ();
	}

	[Fact]
	public void SwipesMatchingTheArrowInTheWindowScore ()
	{
		Scenery.NewScene ("Dancing");
		PlayerPrefs.DeleteAll ();
		Random.InitState (5);
		GameObject sound = Scenery.Make ("Sound");
		AudioSource music = Scenery.Make ("Music", 0, 0, sound.transform).AddComponent<AudioSource> ();
		music.gameObject.AddComponent<MusicManager> ().musics = Scenery.Clips ("Music", 2);
		DancingManager manager = Scenery.Make ("DancingManager").AddComponent<DancingManager> ();
		manager.soundManager = sound;
		manager.mostRight = Scenery.Make ("MostRight", 8, 3).transform;
		manager.scoreText = Scenery.Make ("Score").AddComponent<Text> ();
		manager.DancerAnimator = Scenery.Make ("Dancer").AddComponent<Animator> ();
		manager.cat = Scenery.Make ("Cat");
		manager.cat.AddComponent<SpriteRenderer> ();
		manager.catFirstPos = Resources.Load<Sprite> ("cat/0");
		(manager.right, manager.down, manager.left, manager.up) = (Scenery.Make ("RightButton", 2, -4).transform,
			Scenery.Make ("DownButton", 0, -4).transform, Scenery.Make ("LeftButton", -2, -4).transform, Scenery.Make ("UpButton", 4, -4).transform);
		Transform window = Scenery.Make ("Window", -3.5f, 3).transform;
		manager.tutorialManager = Scenery.Tutorial (Scenery.Make ("Tutorials"),
			Scenery.Hint ("danceTut0", TutorialTypes.TutorialType.Drag, window, Scenery.Make ("DragTarget").transform));
		Transform activeRight = Scenery.Make ("ActiveRight", -2, 3).transform, activeLeft = Scenery.Make ("ActiveLeft", -5, 3).transform;
		Transform mostLeft = Scenery.Make ("MostLeft", -8, 3).transform;
		string [] tags = { "Right", "Down", "Left", "Up" };
		// Right, Down, Left and Up get index 0, 3, 1 and 2. These are their places in the array
		// {right, left, up, down} read below, so the index picks each arrow's own button.
		int [] indices = { 0, 3, 1, 2 };
		Transform [] parents = new Transform [4];
		for (int move = 1; move <= 4; move++) {
			parents [move - 1] = Scenery.Make (tags [move - 1] + "Arrows", 0, 10).transform;
			for (int i = 0; i < 4; i++) {
				// Arrow i of move m starts at (10 + i, 10 + m).
				GameObject o = Scenery.Make (tags [move - 1] + i, 10 + i, 10 + move, parents [move - 1]);
				o.tag = tags [move - 1];
				o.AddComponent<SpriteRenderer> ();
				ArrowObject arrow = o.AddComponent<ArrowObject> ();
				(arrow.move, arrow.index, arrow.activeRight, arrow.activeLeft, arrow.mostLeft) = (move, indices [move - 1], activeRight, activeLeft, mostLeft);
				(arrow.manager, arrow.dm, arrow.tm) = (manager, manager, manager.tutorialManager);
				(arrow.inputBoxArrow, arrow.finishedMove, arrow.normalSprite) = (Resources.Load<Sprite> ("box"), Resources.Load<Sprite> ("done"), Resources.Load<Sprite> ("arrow"));
			}
		}
		(manager.rightParent, manager.downParent, manager.leftParent, manager.upParent) = (parents [0], parents [1], parents [2], parents [3]);
		ArrowObject [] arrows = parents.SelectMany (p => Enumerable.Range (0, 4).Select (i => p.GetChild (i).GetComponent<ArrowObject> ())).ToArray ();
		// The latest arrow to enter the window sets the move expected.
		ArrowObject InWindow () => arrows.Where (a => a.transform.position.x < -2 && a.transform.position.x > -5).OrderBy (a => -a.transform.position.x).FirstOrDefault ();

		EngineHost.Frame ();
		Assert.Equal ("Music/0", music.clip.name);
		// Runs frames, at most 1000, until the game pauses with timeScale 0.
		for (int i = 0; i < 1000 && Time.timeScale > 0; i++) EngineHost.Frame ();
		ArrowObject first = InWindow ();
		Assert.Equal ("box", first.GetComponent<SpriteRenderer> ().sprite.name);
		// While paused, the arrow in the window shows the box sprite and stays still for a second.
		// The hint is up, and its drag target lines up with the matching button.
		float x = first.transform.position.x;
		EngineHost.Run (1);
		Assert.Equal (x, first.transform.position.x);
		Assert.True (manager.tutorialManager.TutorialPanel.activeSelf);
		Transform button = new [] { manager.right, manager.left, manager.up, manager.down } [first.index];
		Assert.Equal (button.position.x, manager.tutorialManager.tutorials [0].DragTarget.position.x);

		// The right swipe scores 10, plays Dance, unpauses, stores danceTut as 1 and closes the
		// hint.
		Swipe (first.move);
		Assert.Equal ("10", manager.scoreText.text);
		Assert.Equal ("Dance", manager.DancerAnimator.triggers.Last ());
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("danceTut"));
		Assert.False (manager.tutorialManager.TutorialPanel.activeSelf);

		// The next move round never equals the move, so this swipe misses: the score drops to 0,
		// Stop plays and the cat's sprite resets. A second miss leaves the score at 0.
		Swipe (first.move % 4 + 1);
		Assert.Equal ("0", manager.scoreText.text);
		Assert.Equal ("Stop", manager.DancerAnimator.triggers.Last ());
		Assert.Equal ("cat/0", manager.cat.GetComponent<SpriteRenderer> ().sprite.name);
		Swipe (first.move % 4 + 1);
		Assert.Equal ("0", manager.scoreText.text);

		// Waits for another arrow to reach the window. No second pause comes, and a swipe with 0.1
		// of sideways drift on its first frame still scores.
		for (int i = 0; i < 1000 && (InWindow () == null || InWindow () == first); i++) EngineHost.Frame ();
		Assert.True (Time.timeScale > 0);
		ArrowObject last = InWindow ();
		Swipe (last.move, 0.1f);
		Assert.Equal ("10", manager.scoreText.text);

		// SetDone leaves the arrow fully opaque after 1.1 s.
		last.SetDone ();
		EngineHost.Run (1.1f);
		Assert.Equal (1, last.GetComponent<SpriteRenderer> ().color.a);
	}
}
