/*
 * Drives one-time on-screen hints. Each TutorialFragment stores a target, an optional drag target,
 * a message, a radius and a PlayerPrefs key: the key reads 1 (its default) until the hint is
 * passed, then 0, so a passed hint never shows again. TutorialManager shows one fragment at a
 * time, with currentTutorial at -1 meaning none. It places an indicator on the target and, for
 * Drag or Mix fragments, runs a coroutine that moves the indicator on unscaled real time.
 * PassTutorial stops the coroutine, hides the panel and indicator, marks the fragment passed and
 * restores timeScale to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//This scripts controls Tutorials in editor! 
//To Reset Player Preferences use isTesting boolean in tutorial managers

[System.Serializable]
public class TutorialFragment
{
    [Tooltip("Target To Highlight")]
    public Transform Target;
    [Tooltip("Where To Lerp")]
    public Transform DragTarget;
    [Tooltip("Message To Print On Screen")]
    public string Message;
    [Tooltip("Path of tutorial on PlayerPrefs")]
    public string LocalPath;
    [Tooltip("Radius of Circular Tutorial")]
    public float Radius;

    public TutorialTypes.TutorialType tutorialType;

    public bool IsActive()
    {
        // A missing key returns the default 1, so a fragment that has never been passed counts as
        // active.
        if (PlayerPrefs.GetInt(LocalPath, 1) == 1)
        {
            return true;
        }

        else
        {
            return false;
        }
    }

    public string GetMessage()
    {
        return Message;
    }

    public Vector3 GetTargetPos()
    {
        return Target.position;
    }

    public bool ShouldDrag()
    {
        if (DragTarget == null)
        {
            return false;
        }

        else
        {
            return true;
        }
    }

    public Vector3 GetDragTargetPos()
    {
        return DragTarget.position;
    }

    public bool ShouldLerp()
    {
        // Only Drag and Mix fragments animate; Click keeps the indicator still on the target, and
        // Text shows no indicator.
        if (tutorialType == TutorialTypes.TutorialType.Drag || tutorialType == TutorialTypes.TutorialType.Mix)
        {
            return true;
        }

        return false;
    }

    public void PassTutorial()
    {
        // Writing 0 makes IsActive false on all later runs until the key is deleted.
        PlayerPrefs.SetInt(LocalPath, 0);
    }

    public void SetTarget(Transform target)
    {
        Target = target;
    }

    public string GetPath()
    {
        return LocalPath;
    }

    public TutorialTypes.TutorialType GetTutorialType()
    {
        return tutorialType;
    }

    public float GetRadius()
    {
        return Radius;
    }
}

public class TutorialManager : MonoBehaviour
{
    [Header("Number of tutorial needed in scene..")]
    [HideInInspector]
    public System.Collections.Generic.List<TutorialFragment> tutorials;
    [Space(10)]
    [Tooltip("The indicator to highlight the tutorial object")]
    public GameObject tutorialIndicator;
    [Space(10)]
    public GameObject TutorialPanel;
    public Text TutorialText;
    [Tooltip("The time it takes to lerp as seconds")]
    public float lerpingTime;

    private bool shouldShowTutorial;
    private IEnumerator lerpRoutine;
    private float lerpCounter;

    public Vector3 lerpPosStart;
    public Vector3 lerpPosEnd;

    private int currentTutorial;
    private float StartTime;

    [Tooltip("To reset player preferences!")]
    [HideInInspector]
    public bool isTesting;

    void Awake()
    {
        if (isTesting)
        {
            //Reset Tutorials To See It Again..
            for (int i = 0; i < tutorials.Count; i++)
            {
                // Deleting the key makes IsActive fall back to its default of 1, so every hint
                // shows again.
                PlayerPrefs.DeleteKey(tutorials[i].GetPath());
            }
        }

        // -1 marks that no tutorial is showing; ShowTutorial and PassTutorial both test for it.
        currentTutorial = -1;
    }

    void Start()
    {
        // Guards against a list that was never set, so AddNewTutorial and indexing have a list to
        // use.
        if (tutorials == null)
        {
            tutorials = new System.Collections.Generic.List<TutorialFragment>();
        }

        StartTime = Time.realtimeSinceStartup;
    }

    /*
    Enumerator to Lerp the tutorial Arrow
    */
    IEnumerator TimeIndependentLerp()
    {
        while (shouldShowTutorial)
        {
            if (tutorials[currentTutorial].GetTutorialType() == TutorialTypes.TutorialType.Drag)
            {
                // realtimeSinceStartup makes the motion ignore Time.timeScale. Vector3.Lerp clamps
                // its fraction at 1, so with lerpingTime 2 the indicator is halfway at 1 s,
                // arrives at 2 s, waits, and restarts at 3 s.
                tutorialIndicator.transform.position = Vector3.Lerp(lerpPosStart, lerpPosEnd, (Time.realtimeSinceStartup - StartTime) / lerpingTime);
            }

            else if (tutorials[currentTutorial].GetTutorialType() == TutorialTypes.TutorialType.Mix)
            {
                // The step angle in degrees is the elapsed fraction of the cycle, so the per-frame
                // turn grows from 0 to about 1.5 degrees per frame over a 3 s cycle when
                // lerpingTime is 2. Resetting eulerAngles afterwards keeps the indicator upright
                // while it orbits.
                tutorialIndicator.transform.RotateAround(tutorials[currentTutorial].GetTargetPos(), Vector3.forward, (Time.realtimeSinceStartup - StartTime) / lerpingTime);
                tutorialIndicator.transform.eulerAngles = Vector3.zero;
            }

            // Resets the timing one second after the end of each cycle. StartTime is not reset
            // when a tutorial is shown, so the first cycle can begin partway through or restart on
            // its first frame.
            if (Time.realtimeSinceStartup - StartTime >= lerpingTime + 1)
            {
                StartTime = Time.realtimeSinceStartup;
            }

            // Yields one frame per loop pass.
            yield return 0;
        }
    }

    /*
    Shows tutorial with given index. Index can be checked from TutorialManager Shown in Editor
    */
    public void ShowTutorial(int index)
    {

        if (tutorials[index].IsActive())
        {
            // A request made while another tutorial is showing is ignored rather than queued.
            if (currentTutorial == -1)
            {
                currentTutorial = index;

                if (TutorialPanel)
                {
                    TutorialPanel.SetActive(true);
                }

                if (TutorialText)
                {
                    TutorialText.text = tutorials[index].GetMessage();
                }

                if (tutorials[index].GetTutorialType() != TutorialTypes.TutorialType.Text)
                {
                    lerpPosStart = tutorials[index].GetTargetPos();
                    tutorialIndicator.SetActive(true);
                    tutorialIndicator.transform.position = lerpPosStart;
                    // Text fragments skip this branch, so shouldShowTutorial keeps its previous
                    // value, which is false at startup and after each pass.
                    shouldShowTutorial = tutorials[index].ShouldLerp();
                }

                if (shouldShowTutorial)
                {
                    if (tutorials[index].GetTutorialType() == TutorialTypes.TutorialType.Drag)
                    {
                        if (tutorials[index].ShouldDrag())
                        {
                            lerpPosEnd = tutorials[index].GetDragTargetPos();
                        }

                        else
                        {
                            // Without a drag target, lerpPosEnd keeps whatever value it had from
                            // the Inspector or an earlier tutorial.
                            Debug.LogError("You should add drag target to your Drag type tutorial in tutorial manager in scene!");
                        }
                    }

                    else if (tutorials[index].GetTutorialType() == TutorialTypes.TutorialType.Mix)
                    {
                        // Mix starts the indicator Radius units above the target; the coroutine
                        // then orbits it around the target.
                        tutorialIndicator.transform.position = tutorials[index].GetTargetPos() + Vector3.up * tutorials[index].GetRadius();
                    }

                    // The routine is stored so PassTutorial can stop this exact instance.
                    StartCoroutine(lerpRoutine = TimeIndependentLerp());
                }
            }

        }
    }

    public void ShowTutorial(int index, Transform trans)
    {
        // Replaces the stored target permanently, which lets a hint point at an object chosen at
        // run time.
        tutorials[index].SetTarget(trans);
        ShowTutorial(index);
    }

    public void PassTutorial()
    {
        if (currentTutorial != -1)
        {
            // Clearing this and the StopCoroutine below end the running TimeIndependentLerp loop.
            shouldShowTutorial = false;
            // Passing also restarts the timing base for the next tutorial's animation.
            StartTime = Time.realtimeSinceStartup;

            StopCoroutine(lerpRoutine);

            lerpCounter = 0;

            if (TutorialPanel)
            {
                TutorialPanel.SetActive(false);
            }

            tutorials[currentTutorial].PassTutorial();
            currentTutorial = -1;

            tutorialIndicator.SetActive(false);

            Time.timeScale = 1.0f;
        }
    }


    public void AddNewTutorial()
    {
        tutorials.Add(new TutorialFragment());
    }

    public bool IsTutorialActive()
    {
        if (currentTutorial == -1)
        {
            return false;
        }

        return true;
    }
}
