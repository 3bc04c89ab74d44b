/*
 * Runs a drag-to-clean minigame: a click picks up any non-Dirty 2D object, which then follows the
 * pointer, and dragging a Cleaner-tagged object over Dirty sprites fades and then destroys them.
 * RayCheck's states hang on three flags: pickup sets objectPickedUp and objectOnMove,
 * objectOnReset stays set while iTween carries the object home, and the iTween completion
 * callbacks clear them so the next pickup can start. Dropping a CleaningObject on a Cleaner resets
 * cleanerIndex and runs Spray, which whitens the cleaner sprite. When dirtCleaned reaches
 * numberOfDirt, tebrikler is shown and the scene at loadSceneIndex loads two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hold : MonoBehaviour
{
    public LoadingScreen loadingCanvas;
    bool isTaken = false;
    int handItem;
    /// <summary>
    /// Minimum pointer travel in screen pixels, since Input.mousePosition is in pixels, between two
    /// counted scrub steps.
    /// </summary>
    float moveThreshold = 5f;
    Vector3 fp;//First finger position
    Vector3 lp;
    GameObject objectToClean;
    public ParticleSystem particleEffect;
    public GameObject soundManager;
    public GameObject cleaner;
    Vector3 objectStartPos;
    GameObject currentObject;
    bool objectOnMove = false;
    bool objectOnReset = false;
    bool objectPickedUp = false;
    /// <summary>
    /// Per-room counters read by the EndGame methods; a room ends only when its counter is 0.
    /// </summary>
    int dirtyObjectsLeftKitchen = 12;
    int dirtyObjectsLeftBedRoom = 14;
    int dirtyObjectsLeftInBathRoom = 15;
    int dirtyObjectsLeftInLivingRoom = 12;
    /// <summary>
    /// True when the next scrub step should start the scrubbing sound. It is cleared once sound 1
    /// starts, so the sound plays once per scrub, and set again when dirt is removed or the object
    /// goes home.
    /// </summary>
    bool dirtFlag = true;
    /// <summary>
    /// Grows by 0.0012 per scrub step and sets how much is taken off the dirt's alpha and the
    /// cleaner's colour on that step. It carries over between dirt sprites and goes back to 0 only
    /// when a CleaningObject is dropped on a Cleaner. With cleanerTH at 0.08 it allows 67 steps (0
    /// through 0.0792) before the cleaner is sent home.
    /// </summary>
    float cleanerIndex = 0;
    float cleanerTH = 0.08f;
    public TutorialManager tm;
    public GameObject su;
    public int loadSceneIndex;
    public int dirtCleaned=0;
    public int numberOfDirt;
    public GoogleAnalyticsV3 googleAnalytics;
    public GameObject tebrikler;
    public Canvas maincanvas;
    void Start()
    {
        tm.ShowTutorial(0);
        // Replaces any assigned googleAnalytics with the component on the object named GAv3, then
        // logs the current level name as a screen view.
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
    }
    public void BackToMenu()
    {
        PlayerPrefs.SetInt("lastgame", 1);
        loadingCanvas.GetComponent<LoadingScreen>().Load(1);
    }
    // Update is called once per frame
    void Update()
    {
        // Input is read only at 10% game speed or more, so a timeScale of 0 stops pickups and
        // scrubbing. A held object still follows the pointer below.
        if (Time.timeScale >= 0.1f)
        {
            RayCheck();
            
        }
        if (objectOnMove)
        {
            // Assigning a Vector2 sets z to 0, so the dragged object sits on the z = 0 plane under
            // the pointer.
            currentObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }

        // All four checks run every frame; each acts only in its own scene, matched by name.
        KitchenEndGame();
        LivingRoomEndGame();
        BedRoomEndGame();
        BathroomEndGame();

    }

    void KitchenEndGame()
    {
        if (SceneManager.GetActiveScene().name == "CleaningSceneKitchen")
        {
            if (dirtyObjectsLeftKitchen == 0)
            {
                SceneManager.LoadScene(1);
                soundManager.GetComponentInChildren<OtherSounds>().PlaySound(0);
            }
        }
        
    }
    void LivingRoomEndGame()
    {
        if (SceneManager.GetActiveScene().name == "CleaningSceneLivingRoom")
        {
            if (dirtyObjectsLeftInLivingRoom == 0)
            {
                soundManager.GetComponentInChildren<OtherSounds>().PlaySound(0);
                SceneManager.LoadScene(1);

            }
        }
        

    }


    void BedRoomEndGame()
    {
        if (SceneManager.GetActiveScene().name == "CleaningSceneBedRoom")
        {
            if (dirtyObjectsLeftBedRoom == 0)
            {
                soundManager.GetComponentInChildren<OtherSounds>().PlaySound(0);
                SceneManager.LoadScene(1);

            }
        }
        

    }

    void BathroomEndGame()
    {
        if (SceneManager.GetActiveScene().name == "CleaningScene")
        {
            if (dirtyObjectsLeftInBathRoom == 0)
            {
                soundManager.GetComponentInChildren<OtherSounds>().PlaySound(0);
                SceneManager.LoadScene(1);
            }
        }
        
    }

    void RayCheck()
    {
        if (Input.GetMouseButtonDown(0) && !objectOnMove && !objectOnReset && !objectPickedUp)
        {

            Vector2 screenWorldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            // A zero-direction 2D raycast tests only the collider under the pointer's world point.
            RaycastHit2D hit = Physics2D.Raycast(screenWorldPos, Vector2.zero);

            // RaycastHit2D converts to false when nothing is hit. Dirty objects can't be picked
            // up.
            if (hit != false && hit.collider != null && hit.collider.gameObject.tag != "Dirty")
            {
                tm.PassTutorial();
                objectPickedUp = true;
                objectOnMove = true;
                currentObject = hit.collider.gameObject;
                objectStartPos = currentObject.transform.position;
                // With the held object's collider off, later raycasts find what lies beneath it,
                // such as Dirty sprites. Sorting order 1000 draws it above them.
                currentObject.GetComponent<BoxCollider2D>().enabled = false;
                currentObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                      
            }


        }
        else if (Input.GetMouseButton(0) && objectOnMove && !objectOnReset)
        {
            Vector2 screenWorldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(screenWorldPos, Vector2.zero);
            
            // Scrubbing needs the held object tagged Cleaner and the pointer over a Dirty
            // collider; holding it anywhere else does nothing.
            if (hit != false && hit.collider != null && hit.collider.tag == "Dirty" && currentObject.gameObject.tag == "Cleaner")
            {
                tm.PassTutorial();
                lp = Input.mousePosition;
                GameObject cleanedObject = hit.collider.gameObject;

                // A step counts only after the pointer has moved moveThreshold pixels from fp. fp
                // is then moved to the current position, so at most one step counts per frame.
                if (Mathf.Abs(Vector3.Distance(fp, lp)) >= moveThreshold)
                {
                    if (dirtFlag==true)
                    {
                        dirtFlag = false;
                        soundManager.GetComponentInChildren<SoundManager>().PlaySound(1);
                    }
                    
                    fp = Input.mousePosition;
                    lp = fp;
                    if (cleanerIndex <= cleanerTH)
                    {
                        Debug.Log(cleanerIndex);
                        // RGB is forced to white and alpha drops by the current cleanerIndex, so
                        // losses grow. From alpha 1 with cleanerIndex at 0, steps take 0, 0.0012,
                        // 0.0024 and so on; after 35 steps 0.714 is gone, leaving 0.286, under the
                        // 0.3 cut-off.
                        cleanedObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, cleanedObject.GetComponent<SpriteRenderer>().color.a - cleanerIndex);
                        // Darkens the held cleaner's RGB by a sixth of cleanerIndex per step while
                        // keeping it opaque.
                        currentObject.GetComponent<SpriteRenderer>().color = new Color(currentObject.GetComponent<SpriteRenderer>().color.r - cleanerIndex/6f,
                         currentObject.GetComponent<SpriteRenderer>().color.g - (cleanerIndex / 6f), currentObject.GetComponent<SpriteRenderer>().color.b - (cleanerIndex / 6f),1f);
                        cleanerIndex += 0.0012f;

                        // Below 0.3 alpha the dirt counts as cleaned: it is hidden, the particle
                        // effect plays at its spot, sound 2 plays, it is destroyed, and
                        // dirtCleaned rises before CheckDone.
                        if (cleanedObject.GetComponent<SpriteRenderer>().color.a < 0.3f)
                        {
                            dirtFlag = true;


                            cleanedObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                            particleEffect.transform.position = cleanedObject.transform.position;
                            particleEffect.Play();
                            soundManager.GetComponentInChildren<SoundManager>().PlaySound(2);
                            Destroy(cleanedObject);

                            dirtCleaned++;

                            CheckDone();

                            
                        }
                    }
                    else
                    {
                        // Past cleanerTH the cleaner is used up: the scrubbing sound stops and
                        // iTween carries it back to where it was picked up. objectPickedUp stays
                        // true until PlayTut runs on arrival.
                        dirtFlag = true;
                        soundManager.GetComponentInChildren<SoundManager>().StopSound();
                        objectOnMove = false;
                        objectOnReset = true;
                        iTween.RotateTo(currentObject, Vector3.zero, 4f);
                        // oncomplete names the callback as a string, so PlayTut must keep this
                        // exact name.
                        iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPos.x, "y", objectStartPos.y, "z", objectStartPos.z, "time", 2, "oncomplete", "PlayTut", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear, "speed", 10));
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && objectOnMove && !objectOnReset)
        {

            // Release checks what lies under the pointer when the button goes up.
            Vector2 screenWorldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            RaycastHit2D hit = Physics2D.Raycast(screenWorldPos, Vector2.zero);

            
            if (hit != false && hit.collider != null)
            {
                // A CleaningObject dropped on a Cleaner snaps to that Cleaner's first child and
                // turns to its angles over 4 seconds. Any other drop sends the object home.
                if (hit.collider.gameObject.tag == "Cleaner" && currentObject.tag == "CleaningObject")
                {

                    objectOnMove = false;
                    currentObject.transform.position = hit.collider.gameObject.transform.GetChild(0).position;
                    iTween.RotateTo(currentObject, hit.collider.gameObject.transform.GetChild(0).eulerAngles, 4f);
                    StartCoroutine(Spray());
                    cleanerIndex = 0;

                }
                else
                {

                    ResetCurrentObjectPosition();


                }
            }
            else
            {

                ResetCurrentObjectPosition();

            }
        }
    }
    /// <summary>
    /// Completion callback after a used-up cleaner returns home. It restores sorting order and
    /// collider and clears the flags, as ActivateColliderOfCurrentObject does, so a new pickup can
    /// start.
    /// </summary>
    private void PlayTut()
    {

        tm.ShowTutorial(2);
        currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        objectOnReset = false;
        currentObject.GetComponent<BoxCollider2D>().enabled = true;
        objectPickedUp = false;
        iTween.ShakeRotation(su, iTween.Hash("x", 0, "y", 0, "z", 10));
        
    }
    /// <summary>
    /// Sets objectOnReset, which blocks pickups and scrubbing until the object reaches
    /// objectStartPos. The callback ActivateColliderOfCurrentObject is also passed by name as a
    /// string.
    /// </summary>
    private void ResetCurrentObjectPosition()
    {
        dirtFlag = true;
        soundManager.GetComponentInChildren<SoundManager>().StopSound();
        objectOnMove = false;
        objectOnReset = true;
        iTween.RotateTo(currentObject, Vector3.zero, 4f);
        iTween.MoveTo(currentObject, iTween.Hash("x", objectStartPos.x, "y", objectStartPos.y, "z", objectStartPos.z, "time", 2, "oncomplete", "ActivateColliderOfCurrentObject", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear,"speed",10f));

    }
    /// <summary>
    /// Undoes the pickup changes: normal sorting order, collider back on, objectPickedUp cleared.
    /// </summary>
    private void ActivateColliderOfCurrentObject()
    {
        currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        objectOnReset = false;
        currentObject.GetComponent<BoxCollider2D>().enabled = true;
        objectPickedUp = false;
    }
    void OnApplicationPause()
    {
        
        // Stores -1 for both lastgame and karakter when Unity sends OnApplicationPause.
        PlayerPrefs.SetInt("lastgame", -1);
        PlayerPrefs.SetInt("karakter", -1);

        Debug.Log("lastgame " + PlayerPrefs.GetInt("lastgame")); 
        Debug.Log("karakter " + PlayerPrefs.GetInt("karakter"));
    }
    /// <summary>
    /// objectPickedUp stays true throughout, so no new pickup can start until the object is back
    /// home and its collider is re-enabled.
    /// </summary>
    IEnumerator Spray()
    {

        currentObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        currentObject.transform.GetChild(0).gameObject.SetActive(false);

        // Resets the cleaner sprite to opaque white, undoing the darkening from scrubbing.
        cleaner.GetComponent<SpriteRenderer>().gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

        ResetCurrentObjectPosition();
    }
    void CheckDone()
    {
        // An equality test, so this block runs on the cleaning that brings dirtCleaned exactly to
        // numberOfDirt.
        if (dirtCleaned == numberOfDirt)
        {
            //tebrikler panel
            currentObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
            objectOnMove = false;
            ResetCurrentObjectPosition();
            PlayerPrefs.SetInt("lastgame", 1);
            if (loadSceneIndex == 0)
            {
                PlayerPrefs.SetInt("lastgame", 1);
            }
            // Puts maincanvas in front before tebrikler is shown.
            maincanvas.sortingOrder = 10000;
            tebrikler.SetActive(true);
            StartCoroutine(Delay());
        
        }
    }
    IEnumerator Delay()
    {
        // After 2 seconds, hides tebrikler and loads loadSceneIndex through the loading screen.
        yield return new WaitForSeconds(2f);
        tebrikler.SetActive(false);
        loadingCanvas.GetComponent<LoadingScreen>().Load(loadSceneIndex);
    }

}
