/*
 * Plays a cleaning room through a Hold component. The sponge rubs four dirt spots away until it
 * runs dry, the spray bottle restores it, and clearing the last spot finishes the room. Rub counts
 * frames of small alternating drags so the number of rubs a spot takes can be asserted. The three
 * tutorial texts are checked as they advance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HoldTests
{
	/// <summary>
	/// Each tool gets a child half a unit right and up, which starts active only for the Cleaner
	/// tag.
	/// </summary>
	static GameObject Tool (string name, string tag, float x)
	{
		GameObject o = Scenery.Piece (name, x, -3);
		o.tag = tag;
		Scenery.Make (name + "Child", x + 0.5f, -2.5f, o.transform).SetActive (tag == "Cleaner");
		return o;
	}

	/// <summary>Rubs back and forth over the spot, one counted rub a frame, while the sponge is held.</summary>
	static int Rub (GameObject spot, int most)
	{
		int rubs = 0;
		// A destroyed spot compares false under Unity's object equality, so the loop ends there.
		// The returned count includes the rub that removed the spot.
		for (; rubs < most && spot; rubs++) {
			// Alternates between 0.2 left and 0.2 right of the spot, so the pointer moves every
			// frame.
			EngineHost.Drag (spot.transform.position + new Vector3 (rubs % 2 == 0 ? 0.2f : -0.2f, 0, 0));
			EngineHost.Frame ();
		}
		return rubs;
	}

	[Fact]
	public void SpongeCleansUntilSpentIsRefilledBySprayAndFinishesTheRoom ()
	{
		Scenery.NewScene ("CleaningSceneTest");
		PlayerPrefs.DeleteAll ();
		AudioSource audio = Scenery.Sounds ().GetComponent<AudioSource> ();
		Hold hold = Scenery.Make ("Hold").AddComponent<Hold> ();
		hold.tm = Scenery.Tutorial (Scenery.Make ("Tutorials"), Scenery.Hint ("tut0", TutorialTypes.TutorialType.Text, null),
			Scenery.Hint ("tut1", TutorialTypes.TutorialType.Text, null), Scenery.Hint ("tut2", TutorialTypes.TutorialType.Text, null));
		hold.soundManager = audio.gameObject;
		hold.particleEffect = Scenery.Make ("Bubbles").AddComponent<ParticleSystem> ();
		hold.loadingCanvas = Scenery.Loading ();
		hold.maincanvas = Scenery.Make ("MainCanvas").AddComponent<Canvas> ();
		hold.tebrikler = Scenery.Make ("Tebrikler");
		hold.tebrikler.SetActive (false);
		hold.loadSceneIndex = 2;
		// Matches the four spots made below.
		hold.numberOfDirt = 4;
		GameObject sponge = hold.cleaner = Tool ("Sponge", "Cleaner", -6);
		GameObject bottle = hold.su = Tool ("Bottle", "CleaningObject", 6);
		GameObject [] spots = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			spots [i] = Scenery.Piece ("Dirt" + i, -4.5f + 3 * i, 2);
			spots [i].tag = "Dirty";
			spots [i].GetComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		}
		SpriteRenderer spongeSprite = sponge.GetComponent<SpriteRenderer> ();
		EngineHost.Frame ();
		Assert.Equal ("tut0", hold.tm.TutorialText.text);
		Assert.True (hold.tm.TutorialPanel.activeSelf);

		// The sponge dropped away from any spot hides the tutorial and is back at x -6 within a
		// second.
		Scenery.DragAndDrop (sponge.transform.position, new Vector3 (0, -3, 0));
		Assert.False (hold.tm.TutorialPanel.activeSelf);
		EngineHost.Run (1);
		Assert.Equal (-6, sponge.transform.position.x, 3);

		EngineHost.Press (sponge.transform.position);
		EngineHost.Frame ();
		Rub (spots [0], 2);
		Assert.Equal ("Sounds/1", audio.clip.name);
		// After two rubs, spot 0's alpha must be 0.9988, within 0.0001.
		Assert.Equal (1 - 0.0012f, spots [0].GetComponent<SpriteRenderer> ().color.a, 0.0001f);
		// Thirty-three more rubs remove spot 0, for 35 in all. That removal plays Sounds/2, starts
		// the bubbles at the spot's x of -4.5 and leaves the sponge darkened.
		Assert.Equal (33, Rub (spots [0], 100));
		Assert.Equal ("Sounds/2", audio.clip.name);
		Assert.True (hold.particleEffect.isPlaying);
		Assert.Equal (-4.5f, hold.particleEffect.transform.position.x, 3);
		Assert.True (spongeSprite.color.r < 0.9f);
		Rub (spots [1], 100);
		Rub (spots [2], 100);
		Assert.False (spots [1] || spots [2]);
		// Spots 1 and 2 are gone, and spot 3 is still only partly faded after seven rubs. After
		// release the sponge returns home, tut2 shows and the bottle tilts.
		Assert.Equal (7, Rub (spots [3], 7));
		Assert.InRange (spots [3].GetComponent<SpriteRenderer> ().color.a, 0.3f, 0.9f);
		EngineHost.Release (sponge.transform.position);
		EngineHost.Run (1.5f);
		Assert.Equal (-6, sponge.transform.position.x, 3);
		Assert.Equal ("tut2", hold.tm.TutorialText.text);
		Assert.NotEqual (0, bottle.transform.eulerAngles.z);
		EngineHost.Run (1);

		// While dropped on the sponge, the bottle hovers half a unit to its right with its child
		// on. After 1.1 s the child is off and the sponge is white again, and two seconds later
		// the bottle is home.
		Scenery.DragAndDrop (bottle.transform.position, sponge.transform.position);
		Assert.Equal (-5.5f, bottle.transform.position.x, 3);
		Assert.True (bottle.transform.GetChild (0).gameObject.activeSelf);
		EngineHost.Run (1.1f);
		Assert.False (bottle.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (Color.white, spongeSprite.color);
		EngineHost.Run (2);
		Assert.Equal (6, bottle.transform.position.x, 3);

		EngineHost.Press (sponge.transform.position);
		EngineHost.Frame ();
		// Clearing the last spot shows tebrikler, raises the canvas sorting order to 10000 and
		// stores lastgame 1. After 4.1 s loadSceneIndex 2 is active.
		Rub (spots [3], 100);
		Assert.False (spots [3]);
		Assert.True (hold.tebrikler.activeSelf);
		Assert.Equal (10000, hold.maincanvas.sortingOrder);
		Assert.Equal (1, PlayerPrefs.GetInt ("lastgame"));
		EngineHost.Run (4.1f);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
	}
}
