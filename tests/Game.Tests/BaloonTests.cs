/*
 * Plays the balloon minigame frame by frame with simulated taps and checks the results. Balloons
 * rise out of the pools under Good and Bad. A hint is shown on a good balloon and later on a bad
 * one, and taps made while a hint is up leave the counter alone. Once each hint is passed, two
 * good pops give a count of 2 and a bad pop sets it to 0. Build must run first: it starts a new
 * scene, clears PlayerPrefs and seeds Random, and the helpers below step EngineHost and read
 * positions from that scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BaloonTests
{
	BaloonManager manager;
	TutorialManager tm;
	AudioSource audio;

	/// <summary>
	/// Wires the manager by hand. The Sounds source becomes a child of the sound object, the
	/// tutorial holds two click hints in order (goodTut, then badTut), and LeftMost and RightMost
	/// sit at y -6.
	/// </summary>
	void Build ()
	{
		Scenery.NewScene ("Baloons");
		PlayerPrefs.DeleteAll ();
		Random.InitState (1);
		GameObject sound = Scenery.Make ("Sound");
		audio = Scenery.Sounds ().GetComponent<AudioSource> ();
		audio.transform.SetParent (sound.transform);
		tm = Scenery.Tutorial (Scenery.Make ("Tutorials"),
			Scenery.Hint ("goodTut", TutorialTypes.TutorialType.Click, null), Scenery.Hint ("badTut", TutorialTypes.TutorialType.Click, null));
		manager = Scenery.Make ("BaloonManager").AddComponent<BaloonManager> ();
		manager.soundManager = sound;
		manager.tutorialManager = tm;
		manager.leftMost = Scenery.Make ("LeftMost", -4, -6).transform;
		manager.rightMost = Scenery.Make ("RightMost", 4, -6).transform;
		manager.baloonCounterText = Scenery.Make ("Counter").AddComponent<Text> ();
		manager.parentObjectGood = Scenery.Make ("Good").transform;
		manager.parentObjectBad = Scenery.Make ("Bad").transform;
		Transform top = Scenery.Make ("MostTop", 0, 6).transform;
		// Children 0 to 4 are good and 5 to 7 are bad. Each starts at x -20 - i, far left of play
		// (Bad7 at x -27), which is what Rising keys on.
		for (int i = 0; i < 8; i++) {
			bool good = i < 5;
			GameObject b = Scenery.Piece ((good ? "Good" : "Bad") + i, -20 - i, 0, good ? manager.parentObjectGood : manager.parentObjectBad);
			b.tag = good ? "GoodBaloon" : "BadBaloon";
			BaloonObject baloon = b.AddComponent<BaloonObject> ();
			baloon.mostTop = top;
			baloon.tutorialManager = tm;
		}
		// A trigger strip 20 wide and 0.5 high, tagged TutorialTrigger, lies across y -2. Its
		// position is set again to give it z 5.
		GameObject trigger = Scenery.Make ("Trigger", 0, -2);
		trigger.transform.position = new Vector3 (0, -2, 5);
		trigger.tag = "TutorialTrigger";
		BoxCollider2D box = trigger.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (20, 0.5f);
		box.isTrigger = true;
	}

	/// <summary>
	/// Pooled balloons sit at x -20 or less, so x above -5 means a balloon is in play. y under 4
	/// leaves out those near MostTop at y 6.
	/// </summary>
	static bool Rising (Transform b) => b.position.x > -5 && b.position.y < 4;

	Transform RunUntilRising (Transform pool)
	{
		for (int i = 0; i < 500; i++) {
			EngineHost.Frame ();
			// Takes the first child of the pool that is in play and above y -2, the trigger
			// strip's height. If none turns up in 500 frames, it throws.
			Transform b = Enumerable.Range (0, pool.childCount).Select (pool.GetChild).FirstOrDefault (c => Rising (c) && c.position.y > -2);
			if (b != null) return b;
		}
		throw new System.Exception ("no balloon rose");
	}

	static void Tap (Transform b)
	{
		EngineHost.Press (b.position);
		EngineHost.Frame ();
		EngineHost.Release (b.position);
		EngineHost.Frame ();
	}

	[Fact]
	public void BaloonsRiseAndPopsCountOnceTheirHintsArePassed ()
	{
		Build ();
		// Waits up to 500 frames for the first hint panel to open.
		for (int i = 0; i < 500 && !tm.TutorialPanel.activeSelf; i++) EngineHost.Frame ();
		Assert.Equal ("goodTut", tm.TutorialText.text);
		Transform first = tm.tutorials [0].Target;
		Assert.Equal ("GoodBaloon", first.tag);
		// The hint indicator lines up with its target balloon to three decimals.
		Assert.Equal (first.position.x, tm.tutorialIndicator.transform.position.x, 3);
		Tap (first);
		// A tap while the hint is up does not count: the counter text stays empty and the balloon
		// keeps rising.
		Assert.Equal ("", manager.baloonCounterText.text);
		Assert.True (Rising (first));
		float top = first.position.y;
		// Follows the balloon until it leaves play (x at -5 or less), keeping its highest y. It
		// must reach within 0.1 of MostTop's 6 and then be back at x -20.
		for (int i = 0; i < 200 && first.position.x > -5; i++) {
			top = System.Math.Max (top, first.position.y);
			EngineHost.Frame ();
		}
		Assert.True (top >= 5.9f);
		Assert.Equal (-20, first.position.x, 3);
		// Pops count only after the hint is passed. Two taps on rising good balloons give "2" and
		// play clip Sounds/0.
		tm.PassTutorial ();

		Tap (RunUntilRising (manager.parentObjectGood));
		Tap (RunUntilRising (manager.parentObjectGood));
		Assert.Equal ("2", manager.baloonCounterText.text);
		Assert.Equal ("Sounds/0", audio.clip.name);

		// Waits up to 1000 more frames for the second hint, which is on a bad balloon.
		for (int i = 0; i < 1000 && !tm.TutorialPanel.activeSelf; i++) EngineHost.Frame ();
		Assert.Equal ("badTut", tm.TutorialText.text);
		Transform bad = tm.tutorials [1].Target;
		// Tapping the bad balloon during its hint leaves the count at 2. Once the hint is passed,
		// the same tap resets the count to 0, plays Sounds/1 and takes the balloon out of play.
		Tap (bad);
		Assert.Equal ("2", manager.baloonCounterText.text);
		tm.PassTutorial ();
		Tap (bad);
		Assert.Equal ("0", manager.baloonCounterText.text);
		Assert.Equal ("Sounds/1", audio.clip.name);
		Assert.False (Rising (bad));
	}
}
