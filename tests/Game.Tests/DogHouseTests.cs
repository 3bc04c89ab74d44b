/*
 * Builds a dog house scene by hand and plays one session through it. Eight parts are dragged onto
 * blueprint outlines, two colour pots are dropped on the palette to mix a colour, the brush
 * carries that colour from the palette to a part, and a part dragged onto another part with the
 * brush parked leaves it white. Each step goes through the Scenery drag helpers and EngineHost
 * frame or time advances. The assertion after each step checks the position, rotation, colour,
 * sound clip or active flag that step should have changed.
 */
using UnityEngine;
using Xunit;

public class DogHouseTests
{
	[Fact]
	public void PartsArePlacedThenPotsMixOrangeAndTheBrushPaintsIt ()
	{
		Scenery.NewScene ("DogHouse");
		PlayerPrefs.DeleteAll ();
		GameObject o = Scenery.Make ("DogHouseManager");
		DogHouseManager manager = o.AddComponent<DogHouseManager> ();
		// A single text hint is wired in, and the first frame is expected to show its panel.
		manager.tutorialManager = Scenery.Tutorial (Scenery.Make ("Tutorials"), Scenery.Hint ("dogTut", TutorialTypes.TutorialType.Text, null));
		SoundManager sounds = manager.soundManager = Scenery.Sounds ();
		manager.loadingCanvas = Scenery.Loading ();
		manager.restartbutton = Scenery.Make ("Restart");
		manager.restartbutton.SetActive (false);
		manager.colorEqu = Scenery.Make ("PaintSet", 12, -2.5f);
		// The palette, brush and both pots are made as children of colorEqu.
		GameObject palette = manager.colorPalet = Scenery.Piece ("Palette", 12, -2.5f, manager.colorEqu.transform);
		palette.AddComponent<PaletteObject> ();
		GameObject brush = manager.brush = Scenery.Piece ("Brush", 13.5f, -1, manager.colorEqu.transform);
		brush.AddComponent<BrushObject> ();
		GameObject [] pots = new GameObject [2];
		for (int i = 0; i < 2; i++) {
			pots [i] = Scenery.Piece ("Pot" + i, 10.5f, -1 - 1.5f * i, manager.colorEqu.transform);
			// The pots carry colour numbers 1 and 2, and each pot's drop target is the palette.
			pots [i].AddComponent<ColorObject> ().color = i + 1;
			pots [i].AddComponent<toolTargetScript> ().targetPosition = palette.transform;
		}
		string [] names = { "Roof", "Door", "Window", "Window", "Wall", "Floor", "Left", "Right" };
		for (int i = 0; i < 8; i++) {
			GameObject blueprint = Scenery.Piece (names [i], -7 + 1.5f * i, 2);
			blueprint.tag = "blueprint";
			// Only the odd indices get a ToolFlag marked avalaible: Door, the second Window, Floor
			// and Right.
			if (i % 2 == 1) blueprint.AddComponent<ToolFlag> ().avalaible = true;
			GameObject part = Scenery.Piece (names [i], -7 + 1.5f * i, -4);
			part.AddComponent<ConstructionItem> ();
			toolTargetScript target = part.AddComponent<toolTargetScript> ();
			// Part 3, the second Window, targets blueprint 2, the first Window, so two parts share
			// one outline. This reads bluePrints[2], which exists only because each blueprint is
			// added at the end of its own pass, before pass 3 runs.
			target.targetPosition = i == 3 ? manager.bluePrints [2].transform : blueprint.transform;
			target.targetRotation = new Vector3 (0, 0, 10);
			manager.parts.Add (part);
			manager.bluePrints.Add (blueprint);
		}
		EngineHost.Frame ();
		Assert.True (manager.tutorialManager.TutorialPanel.activeSelf);

		Vector3 roofHome = manager.parts [0].transform.position;
		// Blueprints are tagged and not draggable, so this drag must leave the Door outline at y
		// 2.
		Scenery.DragAndDrop (manager.bluePrints [1].transform.position, Vector3.zero);
		Assert.Equal (2, manager.bluePrints [1].transform.position.y);
		// The roof is dropped on the Door outline, which is not its target. The first drop hides
		// the tutorial, and two seconds later the roof must be back home.
		Scenery.DragAndDrop (roofHome, manager.bluePrints [1].transform.position);
		Assert.False (manager.tutorialManager.TutorialPanel.activeSelf);
		EngineHost.Run (2);
		Assert.Equal (roofHome.y, manager.parts [0].transform.position.y, 3);

		// Part 2 lands on the second Window outline rather than its own target. The loop below
		// skips index 2, yet every part is later expected at y 2, so this drop has to be accepted.
		// Part 3, dropped on the same outline right after, goes back to y -4.
		Scenery.DragAndDrop (manager.parts [2].transform.position, manager.bluePrints [3].transform.position);
		Scenery.DragAndDrop (manager.parts [3].transform.position, manager.bluePrints [3].transform.position);
		EngineHost.Run (2);
		Assert.Equal (-4, manager.parts [3].transform.position.y, 3);
		foreach (int i in new [] { 0, 1, 3, 4, 5, 6, 7 })
			Scenery.DragAndDrop (manager.parts [i].transform.position, manager.bluePrints [i == 3 ? 2 : i].transform.position);
		// Once all eight parts are placed, Sounds/1 plays, but the restart button is not shown
		// yet.
		Assert.Equal ("Sounds/1", sounds.GetComponent<AudioSource> ().clip.name);
		Assert.False (manager.restartbutton.activeSelf);
		EngineHost.Run (2.1f);
		for (int i = 0; i < 8; i++) Assert.Equal (2, manager.parts [i].transform.position.y, 3);
		// Every part was given a target rotation of 10. Only the roof is expected to keep it, and
		// the door ends at 0.
		Assert.Equal (10, manager.parts [0].transform.eulerAngles.z, 3);
		Assert.Equal (0, manager.parts [1].transform.eulerAngles.z, 3);

		// Waits for the restart button for at most 200 frames, so a button that never appears
		// fails the later asserts instead of hanging.
		for (int i = 0; i < 200 && !manager.restartbutton.activeSelf; i++) EngineHost.Frame ();
		// Straight after the restart button shows, a placed part cannot be dragged. One second
		// later the palette has moved from x 12 to 3.7.
		Scenery.DragAndDrop (manager.parts [0].transform.position, Vector3.zero);
		Assert.Equal (2, manager.parts [0].transform.position.y, 3);
		EngineHost.Run (1);
		Assert.Equal (3.7f, palette.transform.position.x, 3);
		Assert.Equal (-2.5f, palette.transform.position.y, 3);
		// Now the same drag does move the part, to y 0, and within a second it snaps back to its
		// outline at y 2.
		Scenery.DragAndDrop (manager.parts [0].transform.position, Vector3.zero);
		Assert.Equal (0, manager.parts [0].transform.position.y, 3);
		EngineHost.Run (1);
		Assert.Equal (2, manager.parts [0].transform.position.y, 3);

		// Dragging the palette leaves it at x 3.7.
		Scenery.DragAndDrop (palette.transform.position, Vector3.zero);
		Assert.Equal (3.7f, palette.transform.position.x, 3);
		foreach (GameObject pot in pots) {
			// Each pot is dropped one unit up and right of the palette and given 1.5 s to finish.
			// The palette must then hold (1, 170/255, 0, 1), and pot 0 must sit at x 2.2.
			Scenery.DragAndDrop (pot.transform.position, palette.transform.position + new Vector3 (1, 1, 0));
			EngineHost.Run (1.5f);
		}
		Assert.Equal (new Color (1, 170f / 255f, 0, 1), palette.GetComponent<SpriteRenderer> ().color);
		Assert.Equal (2.2f, pots [0].transform.position.x, 3);

		GameObject wall = manager.parts [4];
		// The single frame between press and drag lets the brush be picked up. Holding over the
		// palette for 1.1 s loads the colour, and holding over the wall for 1.1 s paints it. The
		// brush ends at x 5.2.
		EngineHost.Press (brush.transform.position);
		EngineHost.Frame ();
		EngineHost.Drag (palette.transform.position);
		EngineHost.Run (1.1f);
		EngineHost.Drag (wall.transform.position);
		EngineHost.Run (1.1f);
		EngineHost.Release (wall.transform.position);
		EngineHost.Run (1);
		Assert.Equal (new Color (1, 170f / 255f, 0, 1), brush.GetComponent<BrushObject> ().GetColor ());
		Assert.Equal (new Color (1, 170f / 255f, 0, 1), wall.GetComponent<SpriteRenderer> ().color);
		Assert.Equal (5.2f, brush.transform.position.x, 3);

		GameObject holder = Scenery.Piece ("Brush", 8, -4);
		// A holder at (8, -4) becomes the brush's drop target, so the brush can be parked out of
		// the way.
		brush.AddComponent<toolTargetScript> ().targetPosition = holder.transform;
		Scenery.DragAndDrop (brush.transform.position, holder.transform.position);
		EngineHost.Run (2);
		// Drags the roof onto the door with the brush parked. The door must stay white, and the
		// roof must return to its outline.
		EngineHost.Press (manager.parts [0].transform.position);
		EngineHost.Frame ();
		EngineHost.Drag (manager.parts [1].transform.position);
		EngineHost.Run (1.1f);
		EngineHost.Release (manager.parts [1].transform.position);
		EngineHost.Run (2);
		Assert.Equal (Color.white, manager.parts [1].GetComponent<SpriteRenderer> ().color);
		Assert.Equal (2, manager.parts [0].transform.position.y, 3);
	}
}
