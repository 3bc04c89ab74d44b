/*
 * Moves a draggable object in one of three flag-driven modes. While taken, it follows the pointer.
 * After Leave, it lerps back over 1 s to the position it had at Start. After Drop, it shrinks to a
 * tenth of its scale while spinning 360 degrees per second for 1 s.
 */
using UnityEngine;

public class GardeningObject : MonoBehaviour
{
    bool isTaken;
    bool left;
    bool dropped;
    Vector3 endPos;
    Vector3 startPos;
    Vector3 startScale;
    Vector3 endScale;
    float lerpTimer;
    public TutorialManager tutorialManager;
    // Use this for initialization
    void Start()
    {
        endPos = transform.position;
        startScale = transform.localScale;
        // Each axis is divided by 10; a scale of (1, 1, 1) shrinks to (0.1, 0.1, 0.1).
        endScale = new Vector3(startScale.x / 10, startScale.y /10, startScale.z / 10);
    }

    // Update is called once per frame
    void Update()
    {
        if (isTaken)
        {
            transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
        else if (left)
        {
            lerpTimer += Time.deltaTime;

            // lerpTimer is used directly as the fraction, so the return takes 1 s; at lerpTimer
            // 0.5 the object is halfway home.
            transform.position = Vector3.Lerp(startPos, endPos, lerpTimer);
            if (lerpTimer >= 1)
            {
                lerpTimer = 0;
                left = false;
                transform.position = endPos;
            }
        }
        else if (dropped)
        {
            lerpTimer += Time.deltaTime;

            transform.localScale = Vector3.Lerp(startScale, endScale, lerpTimer);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + Time.deltaTime * 360);
            if (lerpTimer >= 1)
            {
                lerpTimer = 0;
                dropped = false;
                // Only an object named "Seed" triggers tutorial step 2, and a later Leave then
                // returns it to where it was dropped.
                if (gameObject.name == "Seed")
                {
                    tutorialManager.ShowTutorial(2);
                    left = false;

                    endPos = transform.position;
                    startPos = transform.position;
                }
            }
        }



    }

    public void Take()
    {
        isTaken = true;
        left = false;
        lerpTimer = 0;
        // The collider stays off while dragging; Leave turns it back on, but Drop does not.
        transform.GetComponent<BoxCollider2D>().enabled = false;
    }

    public void Leave()
    {
        isTaken = false;
        left = true;
        startPos = transform.position;
        transform.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void Drop()
    {
        isTaken = false;
        dropped = true;
    }
}
