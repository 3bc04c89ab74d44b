using UnityEngine;

/// <summary>
/// A tool that moves itself. It follows the pointer while taken, slides back over one second when
/// left, and shrinks, spins and destroys itself when dropped.
/// </summary>
public class ToolObject : MonoBehaviour {

    public int toolNo;                                      ///Type of this tool

    bool isTaken;
    bool left;                                              ///Complete lerping when point has left the area
    bool dropped;

    Vector3 endPos;                                         ///This points starte position
    Vector3 startPos;

    Vector3 startSize;                                      ///These are stored for lerping
    Vector3 endSize;                                        ///       Animations
    float lerpTimer;                                        ///This will be reset to zero

    public int GetToolNo()                                  ///Return the tool number
    {
        return toolNo;
    }

    // Use this for initialization
    void Start () {
        endPos = transform.position;
        startSize = transform.localScale;
        // The dropped size is a tenth of the start size, e.g. a scale of 2 shrinks to 0.2.
        endSize = new Vector3(startSize.x / 10, startSize.y / 10, startSize.z / 10);
    }
	
	void FixedUpdate () {
        if (isTaken)                                     ///And if user has taken tool
        {                                                   ///We will follow users input
            transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
        else if (left)
        {
            lerpTimer = lerpTimer + Time.deltaTime;
            // lerpTimer counts seconds, so the slide back takes about one second. Lerp clamps t to
            // 1.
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
            lerpTimer = lerpTimer + Time.deltaTime;
            transform.localScale = Vector3.Lerp(startSize, endSize, lerpTimer);
            // The added angle grows with the timer (timer × 360 degrees each step), so the spin
            // speeds up until the object is destroyed.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + (lerpTimer * 360));

            if (lerpTimer >= 1)
            {
                lerpTimer = 0;
                dropped = false;
                Destroy(gameObject);
            }
        }
	}

    public int Take()          ///when user taken this tool
    {
        isTaken = true;
        left = false;
        lerpTimer = 0;
        // The collider comes back in Leave but never after Drop.
        transform.GetComponent<CircleCollider2D>().enabled = false;
        return GetToolNo();
    }

    public void Leave()        ///when user put it back
    {                               ///we lerp it back to its environment
        isTaken = false;            ///and make the tool available
        left = true;
        // Captured at release so the slide starts where the pointer let go.
        startPos = transform.position;
        transform.GetComponent<CircleCollider2D>().enabled = true;
    }

    public void Drop()         ///if this tool has entered at tank
    {                               ///we lerp it into tank
        isTaken = false;
        dropped = true;
    }
}
