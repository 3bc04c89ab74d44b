/*
 * Runs a two-phase drag-and-drop scene with the mouse. RayCheck picks up a collider under the
 * cursor on press, Update makes it follow the cursor, and release either snaps it to the target
 * named by its toolTargetScript or tweens it back home. The flags toolPickedUp and objectOnReset
 * together decide whether a press or release is acted on. Check counts placements: six in the
 * first tool set swap in the second set, and six more store a result, show the tebrikler object
 * and load scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ToolManager : MonoBehaviour {

    /// <summary>
    /// The object being dragged, or the last one dragged; iTween callbacks and Check act on it
    /// after release.
    /// </summary>
    private GameObject currentToolObject;
    private Vector3 toolStartPosition;
    /// <summary>
    /// objectOnReset stays true while a rejected tool tweens home, which blocks new picks until
    /// ActivateColliderOfCurrentObject clears it.
    /// </summary>
    private bool toolPickedUp;
    private bool objectOnReset;
    public int targetPosition;
    private int numberOfToolsInserted;

    public GameObject toolSet1;
    public GameObject toolSet2;
    public GameObject toolTargets1;
    public GameObject toolTargets2;

    public System.Collections.Generic.List<Transform> toolPositions;
    public System.Collections.Generic.List<Transform> targetPositions;

    public System.Collections.Generic.List<GameObject> toolsSet1;
    public System.Collections.Generic.List<GameObject> toolsSet2;

    public System.Collections.Generic.List<GameObject> targetToolSet1;
    public System.Collections.Generic.List<GameObject> targetToolSet2;

    private bool secondPhase;

    public LoadingScreen loadingCanvas;
    public GameObject soundManager;
    public TutorialManager tm;
    public GoogleAnalyticsV3 googleAnalytics;

    public Canvas maincanvas;
    public GameObject tebrikler;

    /// <summary>
    /// tm must be assigned here before any click, because RayCheck calls tm.PassTutorial on every
    /// free press.
    /// </summary>
    void Start()
    {



        //Google Analytics
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        // Sends the loaded scene's name to the object found by the name "GAv3", which must exist
        // in the scene.
        googleAnalytics.LogScreen(Application.loadedLevelName);
        



        tm = GetComponent<TutorialManager>();
        tm.ShowTutorial(0);

        toolSet1.SetActive(true);
    }

    int GetNumberOfTools()
    {
        return GameObject.FindGameObjectsWithTag("Tool").Length;
    }

    // Update is called once per frame
    void Update()
    {
        RayCheck();

        if (toolPickedUp)
        {
            // Converting to Vector2 drops z, so a dragged tool sits at z = 0 while it follows the
            // cursor.
            currentToolObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }

    }

    void RayCheck()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Runs only when nothing is held or returning. The tutorial is dismissed on any such
            // press, even one that hits nothing.
            if (!toolPickedUp && !objectOnReset)
            {
                tm.PassTutorial();
                Vector2 touchPosition = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                // A zero direction and zero distance make this a point test, returning whatever 2D
                // collider lies under the cursor.
                RaycastHit2D hit = Physics2D.Raycast(touchPosition, Vector2.zero, 0f);

                if (hit != null && hit.collider != null)
                {
                    currentToolObject = hit.transform.gameObject;
                    // Sorting order 1000 draws the held tool above the others, and the collider is
                    // turned off while it moves. After a successful placement nothing turns it
                    // back on, so a placed tool cannot be picked up again.
                    currentToolObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                    currentToolObject.GetComponent<BoxCollider2D>().enabled = false;
                    toolStartPosition = currentToolObject.transform.position;
                    toolPickedUp = true;
                    
                    
                }
            }
        }

        else if (Input.GetMouseButtonUp(0))
        {
            if (toolPickedUp && !objectOnReset)
            {
                // The release counts as a placement when the tool is under one world unit from its
                // target. The tool must carry a toolTargetScript with targetPosition set.
                if (Vector3.Distance(currentToolObject.transform.position, currentToolObject.GetComponent<toolTargetScript>().targetPosition.position) < 1f)
                {
                    numberOfToolsInserted++;

                    toolPickedUp = false;
                    // The move takes 2 seconds and the rotation 1 second. Check waits 4 seconds,
                    // so both tweens have ended before the phase test runs.
                    iTween.MoveTo(currentToolObject, currentToolObject.GetComponent<toolTargetScript>().targetPosition.position, 2);
                    iTween.RotateTo(currentToolObject, currentToolObject.GetComponent<toolTargetScript>().targetRotation, 1);
                    StartCoroutine(Check());

                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(0);
                    
                    
                }
                else
                {
                    toolPickedUp = false;
                    objectOnReset = true;
                    // The oncomplete name must match ActivateColliderOfCurrentObject exactly, and
                    // oncompletetarget sends that callback to this object rather than to the tool.
                    iTween.MoveTo(currentToolObject, iTween.Hash("x", toolStartPosition.x, "y", toolStartPosition.y, "z", toolStartPosition.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject));
                }
                   
            }
        }
    }

    /// <summary>
    /// Called by iTween at the end of the return tween. It restores normal draw order and lets the
    /// tool and the mouse interact again.
    /// </summary>
    void ActivateColliderOfCurrentObject()
    {
        currentToolObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        objectOnReset = false;
        currentToolObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    IEnumerator Check()
    {
        currentToolObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        yield return new WaitForSeconds(4);
        
        
        // Each phase needs exactly six placements. The counter is read after the delay and reset
        // to zero on a match, so the second set starts counting again from zero.
        if (numberOfToolsInserted == 6 && !secondPhase)
        {
            numberOfToolsInserted = 0;
            toolSet1.SetActive(false);
            toolTargets1.SetActive(false);

            toolSet2.SetActive(true);
            toolTargets2.SetActive(true);
            secondPhase = true;

        }

        else if (numberOfToolsInserted == 6 && secondPhase)
        {
            numberOfToolsInserted = 0;
            yield return new WaitForSeconds(1);
            PlayerPrefs.SetInt("lastgame", 6);   //oyuncu oyunu bitirince önceki oyun yandakinin önü oluyor

            StartCoroutine(Delay3());
        }
    }
    public void BackToMenu()
    {
        // Leaving early stores 5 under "lastgame", while finishing the second phase stores 6
        // before the same scene 1 is loaded.
        PlayerPrefs.SetInt("lastgame", 5);  
        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }

    IEnumerator Delay3()
    {
        // Raises the main canvas above other canvases so the congratulation object is visible. It
        // stays up for 3 seconds before scene 1 loads.
        maincanvas.sortingOrder = 1000;
        tebrikler.SetActive(true);
        yield return new WaitForSeconds(3);
        tebrikler.SetActive(false);
        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }
    void OnApplicationPause()
    {
        // playerprfes command are saved immediately when application in suspended. so you can use this method as OnApplicationQuit() for android
        PlayerPrefs.SetInt("lastgame", -1);
        PlayerPrefs.SetInt("karakter", -1);

        Debug.Log("lastgame " + PlayerPrefs.GetInt("lastgame"));
        Debug.Log("karakter " + PlayerPrefs.GetInt("karakter"));
    }

}
