/*
 * Drives a gardening scene with four soil slots and four tools through full cycles of dig, seed,
 * water, wait and cut. The manager is kept in a field so Use can poll its busy flags between
 * drags. Random.InitState(1) makes the seed types drawn the same on every run. A capped loop
 * repeats cycles over every slot until PlayerPrefs lastgame reaches 4, and the tebrikler object
 * and the later scene load are then checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GardeningTests
{
	/// <summary>
	/// Shared by the test body and Use, which reads its objectOnReset, obkecyPickedUp and tebrikler
	/// members.
	/// </summary>
	GardeningManager manager;

	/// <summary>
	/// Makes a tool at y -4 with its type number and an Animator. When child is true, it also gets
	/// an inactive Drops child one unit higher, which the bag test expects to turn on during a
	/// drop.
	/// </summary>
	GameObject Tool (int type, float x, bool child)
	{
		GameObject o = Scenery.Piece ("Tool" + type, x, -4);
		o.AddComponent<TypeScript> ().type = type;
		o.AddComponent<Animator> ();
		if (child) Scenery.Make ("Drops", x, -3, o.transform).SetActive (false);
		return o;
	}

	/// <summary>Drags the tool onto the slot and waits until it is home and input is free again.</summary>
	void Use (GameObject tool, SoilSlot slot)
	{
		Scenery.DragAndDrop (tool.transform.position, slot.transform.position);
		// Advances frames while either busy flag is set and stops early once tebrikler shows. The
		// 500-frame cap keeps a flag that never clears from hanging the test.
		for (int i = 0; i < 500 && (manager.objectOnReset || manager.obkecyPickedUp) && !manager.tebrikler.activeSelf; i++) EngineHost.Frame ();
	}

	static string Sprite (SoilSlot slot) => slot.GetComponent<SpriteRenderer> ().sprite.name;

	[Fact]
	public void SlotsAreDugSeededWateredAndCutUntilEveryColourIsDone ()
	{
		Scenery.NewScene ("Gardening");
		PlayerPrefs.DeleteAll ();
		Random.InitState (1);
		AudioSource audio = Scenery.Sounds ().GetComponent<AudioSource> ();
		GameObject o = Scenery.Make ("GardeningManager");
		TutorialManager tm = Scenery.Tutorial (o, Scenery.Hint ("gardenTut", TutorialTypes.TutorialType.Text, null));
		manager = o.AddComponent<GardeningManager> ();
		manager.soundManager = audio.gameObject;
		manager.loadingCanvas = Scenery.Loading ();
		manager.maincanvas = Scenery.Make ("MainCanvas").AddComponent<Canvas> ();
		manager.tebrikler = Scenery.Make ("Tebrikler");
		manager.tebrikler.SetActive (false);
		GameObject [] counts = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			counts [i] = Scenery.Make ("Count" + (i + 1));
			Scenery.Make ("Text", 0, 0, counts [i].transform).AddComponent<Text> ();
			Scenery.Make ("Done", 0, 0, counts [i].transform).SetActive (false);
			// Each slot has a disabled Animator, a widened and raised collider, and a Spot child
			// one unit above it.
			GameObject slot = Scenery.Piece (i.ToString (), -4.5f + 3 * i, 0);
			slot.AddComponent<Animator> ().enabled = false;
			slot.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.2f, 0.25f);
			slot.GetComponent<BoxCollider2D> ().size = new Vector2 (2.6f, 1.3f);
			Scenery.Make ("Spot", -4.5f + 3 * i, 1, slot.transform);
			manager.slots.Add (slot.AddComponent<SoilSlot> ());
		}
		(manager.count1GO, manager.count2GO, manager.count3GO, manager.count4GO) = (counts [0], counts [1], counts [2], counts [3]);
		GameObject shovel = manager.kurek = Tool (1, -6, false);
		GameObject bag = manager.tohum = Tool (2, -2, true);
		GameObject can = manager.su = Tool (3, 2, true);
		GameObject scissors = manager.makas = Tool (4, 6, false);
		SoilSlot slot0 = manager.slots [0];
		EngineHost.Frame ();
		Assert.True (tm.TutorialPanel.activeSelf);

		// The shovel dropped on empty ground at (0, 3) hides the tutorial and is back at y -4
		// within a second.
		Scenery.DragAndDrop (shovel.transform.position, new Vector3 (0, 3, 0));
		Assert.False (tm.TutorialPanel.activeSelf);
		EngineHost.Run (1);
		Assert.Equal (-4, shovel.transform.position.y, 3);

		Use (shovel, slot0);
		Assert.Equal ("Toprak/1", Sprite (slot0));
		Assert.Equal ("Sounds/0", audio.clip.name);
		// In the middle of the seeding drop, the bag hovers at y 1 with its Drops child on. After
		// a second the slot shows Toprak/2 and the drops are off again.
		Scenery.DragAndDrop (bag.transform.position, slot0.transform.position);
		Assert.Equal (1, bag.transform.position.y, 3);
		Assert.True (bag.transform.GetChild (0).gameObject.activeSelf);
		EngineHost.Run (1);
		Assert.Equal ("Toprak/2", Sprite (slot0));
		Assert.False (bag.transform.GetChild (0).gameObject.activeSelf);
		Use (bag, slot0);
		// seedType is 1-based, so colour selects the Cicek sprite, the Animators controller and
		// counts[colour - 1] below.
		int colour = slot0.seedType;
		Use (can, slot0);
		Assert.Equal ("Sounds/1", audio.clip.name);
		Assert.Equal ("Cicek/" + colour, Sprite (slot0));
		Assert.Equal ("Animators/" + colour, slot0.GetComponent<Animator> ().runtimeAnimatorController.name);
		Assert.Equal (0.5f, slot0.transform.localScale.x);

		// The shovel on a grown flower plays Sounds/4, and within 0.2 s the scissors are tilted.
		Scenery.DragAndDrop (shovel.transform.position, slot0.transform.position);
		Assert.Equal ("Sounds/4", audio.clip.name);
		EngineHost.Run (0.2f);
		Assert.NotEqual (0, scissors.transform.eulerAngles.z);
		EngineHost.Run (10);
		Use (scissors, slot0);
		Assert.Equal ("play", scissors.GetComponent<Animator> ().triggers [0]);
		// After one cut, the count for this colour reads "1/3". The slot goes back to Toprak/0 at
		// full scale.
		Assert.Equal ("1/3", counts [colour - 1].GetComponentInChildren<Text> ().text);
		Assert.Equal ("Toprak/0", Sprite (slot0));
		Assert.Equal (1, slot0.transform.localScale.x);
		Assert.Equal ("Sounds/5", audio.clip.name);

		// At most 20 rounds, each of which digs, seeds and waters every slot, waits 10 s, then
		// cuts.
		for (int round = 0; round < 20 && PlayerPrefs.GetInt ("lastgame") != 4; round++) {
			foreach (GameObject tool in new [] { shovel, bag, can })
				foreach (SoilSlot slot in manager.slots) Use (tool, slot);
			EngineHost.Run (10);
			// Where is lazy, so its predicate is checked before each slot is cut. Cutting stops as
			// soon as lastgame becomes 4.
			foreach (SoilSlot slot in manager.slots.Where (s => PlayerPrefs.GetInt ("lastgame") != 4)) {
				Use (scissors, slot);
				// Every count's Done child must be active exactly when lastgame is 4.
				Assert.Equal (counts.All (c => c.transform.GetChild (1).gameObject.activeSelf), PlayerPrefs.GetInt ("lastgame") == 4);
			}
		}
		Assert.Equal (4, PlayerPrefs.GetInt ("lastgame"));
		Assert.Equal ("Sounds/2", audio.clip.name);
		Assert.All (counts, c => Assert.True (c.transform.GetChild (1).gameObject.activeSelf));
		Assert.True (manager.tebrikler.activeSelf);
		// Scene 1 must be loaded 5.1 s after the finish.
		EngineHost.Run (5.1f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}
}
