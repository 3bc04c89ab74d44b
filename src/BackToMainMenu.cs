/*
 * Button handlers load a scene by build index: 1 from the cleaning-scenes handler, 0 from the
 * other two.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMainMenu : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	public void ToMainMenuForCleaningScenes()
	{
		SceneManager.LoadScene (1);
	}

	public void ToMainMenuForPetCaring()
	{
		SceneManager.LoadScene (0);
	}

	public void ToMainMenuForPetDancing()
	{
		SceneManager.LoadScene (0);
	}

}
