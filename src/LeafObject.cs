using UnityEngine;
/// <summary>
/// After Cut, the object falls 3 units while fading out over 1 s, then snaps back to lastPos with
/// alpha left at 0 until Activate.
/// </summary>
public class LeafObject : MonoBehaviour
{
    BoxCollider2D collider;
    Vector3 lastPos;
    bool cut;
    SpriteRenderer renderer;
    Color color;
    float timer;

    // Use this for initialization
    void Start()
    {
        // Cached here, so Cut or Activate called before Start finds no collider.
        collider = transform.GetComponent<BoxCollider2D>();
        renderer = transform.GetComponent<SpriteRenderer>();
        color = renderer.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (cut)
        {
            timer += Time.deltaTime;
            renderer.color = Color.Lerp(new Color(color.r, color.g, color.b, 1), new Color(color.r, color.g, color.b, 0), timer);
            transform.position = new Vector3(lastPos.x, lastPos.y - timer * 3.0f, lastPos.z);
            if (timer >= 1)
            {
                renderer.color = new Color(color.r, color.g, color.b, 0);
                transform.position = lastPos;
                cut = false;
                timer = 0;
            }
        }
    }

    public void Cut()
    {
        collider.enabled = false;
        cut = true;
    }

    public void Activate(Vector3 pos)
    {
        collider.enabled = true;
        renderer.color = color;
        lastPos = pos;
    }
}
