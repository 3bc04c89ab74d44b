/*
 * Lets the player drag a spray tool with the mouse and sprays it whenever it is brought near a
 * sponge. When released, the tool glides back over about one second to the spot where it began the
 * scene. Take and Leave, called from elsewhere, switch between these two modes through isTaken and
 * dropped.
 */
using UnityEngine;

public class CleaningObject : MonoBehaviour
{
    bool isTaken, dropped;

    Vector3 endPos, startPos;
    float lerpTimer;

    public Animator spreyAnimation;
    public GameObject cleaningObject, cleanSponge;
    bool shouldSpray;
    public GameObject soundManager;

    Color startColor, endColor;

    public SpriteRenderer sprey;

    public TutorialManager tm;
    void Start()
    {
        endPos = transform.position;
    }

    void FixedUpdate()
    {
        if (isTaken)
        {
            tm.ShowTutorial(2);
            // Coming within 0.6 units of the sponge sprays once; moving away again arms the next spray.
            if (Vector3.Distance(cleaningObject.transform.position, cleanSponge.transform.position) <= 0.6f)
            {
                if (shouldSpray)
                {
                    spreyAnimation.SetTrigger("Spray");
                    soundManager.GetComponentInChildren<SoundManager>().PlaySound(0);
                    cleaningObject.transform.eulerAngles = new Vector3(cleaningObject.transform.eulerAngles.x, cleaningObject.transform.eulerAngles.y, 40);
                    shouldSpray = false;

                }
                

            }
            else
            {
                shouldSpray = true;
            }
            // Converting to Vector2 drops z, so the tool sits at z = 0 under the cursor.
            transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                            Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            
        }
        else if (dropped)
        {
            lerpTimer += Time.deltaTime;
            // In FixedUpdate, deltaTime is the fixed step, so at 0.02 the return takes 50 steps.
            transform.position = Vector3.Lerp(startPos, endPos, lerpTimer);

            if (lerpTimer >= 1)
            {
                lerpTimer = 0f;
                dropped = false;
                // Snaps exactly onto the rest spot after the final step.
                transform.position = endPos;
                startColor = sprey.color;
                endColor = new Color(sprey.color.r, sprey.color.g, sprey.color.b, 0f);

                sprey.color = endColor;
            }
        }
    }

    public void Take()
    {
        isTaken = true;
        // Restarting the timer means a later Leave begins a fresh one-second return, even if a
        // previous one was cut short.
        lerpTimer = 0f;
        transform.GetComponent<BoxCollider2D>().enabled = false;
    }

    public void Leave()
    {
        isTaken = false;
        dropped = true;
        // The return starts from wherever the tool was let go.
        startPos = transform.position;
        transform.GetComponent<BoxCollider2D>().enabled = true;
        
    }
}
