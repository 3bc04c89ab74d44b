/*
 * Checks the ways the game changes scene: the LoadingScreen fill, the menu button components, each
 * game manager's BackToMenu, and the pause and quit handlers that reset stored PlayerPrefs. Each
 * case starts from a fresh Scenery scene and reads the active build index after EngineHost
 * advances time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LoadingScreenFillsOverTwoSecondsThenLoadsItsScene ()
	{
		Scenery.NewScene ("Loading");
		LoadingScreen loading = Scenery.Loading ();
		EngineHost.Frame ();
		loading.Load (3);
		Assert.True (loading.gameObject.activeSelf);
		Assert.Equal (10000, loading.GetComponentInParent<Canvas> ().sortingOrder);
		// At 1.02 s the fill is about half, the text reads "%50" and the cursor is near x 0. At
		// 1.98 s no scene is loaded yet (build index -1), and by 2.06 s scene 3 is.
		EngineHost.Run (1.02f);
		Assert.Equal (0.5f, loading.filledImage.fillAmount, 1);
		Assert.Equal ("%50", loading.text.text);
		Assert.InRange (loading.loadingCursor.GetComponent<RectTransform> ().anchoredPosition.x, -10, 10);
		EngineHost.Run (0.96f);
		Assert.Equal (-1, SceneManager.GetActiveScene ().buildIndex);
		EngineHost.Run (0.08f);
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes ()
	{
		// Each pair holds a button call and the build index it must load.
		foreach ((System.Action<GameObject> press, int scene) in new (System.Action<GameObject>, int) [] {
			(o => o.GetComponent<BackToMainMenu> ().ToMainMenuForCleaningScenes (), 1),
			(o => o.GetComponent<BackToMainMenu> ().ToMainMenuForPetCaring (), 0),
			(o => o.GetComponent<BackToMainMenu> ().ToMainMenuForPetDancing (), 0),
			(o => o.GetComponent<deneme> ().open (4), 4) }) {
			Scenery.NewScene ("Menu");
			GameObject buttons = Scenery.Make ("Buttons");
			buttons.AddComponent<BackToMainMenu> ();
			buttons.AddComponent<deneme> ();
			// Runs one frame before pressing, so the components have started.
			EngineHost.Frame ();
			press (buttons);
			EngineHost.Frame ();
			Assert.Equal (scene, SceneManager.GetActiveScene ().buildIndex);
		}
	}

	[Fact]
	public void EachGameBackToMenuStoresItsLastGameAndLoadsTheMenu ()
	{
		// Each manager stores its own lastgame number. CookingManager takes its loading canvas as
		// a GameObject, the others as the LoadingScreen.
		Check<CookingManager> (1, (m, l) => m.loadingCanvas = l.gameObject, m => m.BackToMenu ());
		Check<Hold> (1, (m, l) => m.loadingCanvas = l, m => m.BackToMenu ());
		Check<GardeningManager> (5, (m, l) => m.loadingCanvas = l, m => m.BackToMenu ());
		Check<ToolManager> (5, (m, l) => m.loadingCanvas = l, m => m.BackToMenu ());
		Check<DogHouseManager> (6, (m, l) => m.loadingCanvas = l, m => m.BackToMenu ());
		Check<BrickBrakerManager> (7, (m, l) => m.loadingCanvas = l, m => m.BackToMenu ());
		// DancingManager also needs a tutorialManager wired before BackToMenu.
		Check<DancingManager> (7, (m, l) => { m.loadingCanvas = l; m.tutorialManager = Scenery.Tutorial (m.gameObject); }, m => m.BackToMenu ());
	}

	static void Check<T> (int lastgame, System.Action<T, LoadingScreen> wire, System.Action<T> back) where T : MonoBehaviour, new()
	{
		Scenery.NewScene ("Game");
		T manager = Scenery.Make ("Manager").AddComponent<T> ();
		// A disabled component gets no Start or Update from Unity, so only BackToMenu acts on the
		// scene.
		manager.enabled = false;
		wire (manager, Scenery.Loading ());
		back (manager);
		Assert.Equal (lastgame, PlayerPrefs.GetInt ("lastgame"));
		// 2.1 s is enough for the two-second fill, after which menu scene 1 must be active.
		EngineHost.Run (2.1f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void PauseAndQuitForgetTheLastGameAndCharacter ()
	{
		Scenery.NewScene ("Pause");
		GameObject o = Scenery.Make ("Managers");
		MonoBehaviour [] managers = { o.AddComponent<CookingManager> (), o.AddComponent<Hold> (), o.AddComponent<GardeningManager> (),
			o.AddComponent<ToolManager> (), o.AddComponent<DogHouseManager> (), o.AddComponent<BrickBrakerManager> (), o.AddComponent<DancingManager> () };
		foreach (MonoBehaviour m in managers) m.enabled = false;
		// Only one manager is enabled for each broadcast, so each manager on its own must reset
		// both lastgame and karakter to -1.
		foreach (MonoBehaviour m in managers) {
			m.enabled = true;
			PlayerPrefs.SetInt ("lastgame", 3);
			PlayerPrefs.SetInt ("karakter", 2);
			EngineHost.Broadcast ("OnApplicationPause", true);
			Assert.Equal (-1, PlayerPrefs.GetInt ("lastgame"));
			Assert.Equal (-1, PlayerPrefs.GetInt ("karakter"));
			m.enabled = false;
		}
		// BaloonScript is added alongside the now disabled managers, and the quit broadcast must
		// reset lastgame.
		o.AddComponent<BaloonScript> ();
		PlayerPrefs.SetInt ("lastgame", 3);
		EngineHost.Broadcast ("OnApplicationQuit");
		Assert.Equal (-1, PlayerPrefs.GetInt ("lastgame"));
	}
}
