/*
 * Fills a progress bar over 2 seconds and then loads a scene. Load activates the object, stores
 * the scene index and raises the parent canvas's sorting order. Update advances the timer, bar,
 * percentage text and cursor, and loads the scene once the fill reaches 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    bool load;
    public float totalWidth;
    public float timer;
    public Image filledImage;
    public Text text;
    public GameObject loadingCursor;
    int sceneIndex;

    // Update is called once per frame
    void Update()
    {
        if (load)
        {
            if (filledImage.fillAmount < 1)
            {
                if (timer < 2)
                {
                    timer += Time.deltaTime;
                }

                filledImage.fillAmount = timer / 2;
                // Truncates to a whole percent shown after a "%" sign: a fill of 0.456 gives
                // "%45".
                text.text = "%" + (int)(filledImage.fillAmount * 100);
                // Moves the cursor from x = -450 to 450 as the timer goes from 0 to 2; at a timer
                // of 1, x is 0.
                loadingCursor.GetComponent<RectTransform>().anchoredPosition = new Vector2((timer / 2) * 900 - 450, 23);
            }
            else
            {
                load = false;
                SceneManager.LoadScene(sceneIndex);
            }

        }
    }

    public void Load(int scene)
    {

        gameObject.SetActive(true);
        sceneIndex = scene;

        GetComponentInParent<Canvas>().sortingOrder = 10000;

        load = true;

    }
}
