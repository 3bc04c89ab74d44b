/*
 * Fades the sprite's alpha down by cleaningRatio over about one second on each Clean call, then
 * plays sound 1.
 */
using UnityEngine;

public class DirtyObjectScript : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    [Range(0.01f, 1.0f)]
    [SerializeField] float cleaningRatio;

    Color startColor;
    Color endColor;

    bool colorLerp;
    float lerpTimer;

    public GameObject soundManager;
    
    void Start()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        // Overrides the inspector value, so an opaque sprite reaches zero alpha after ten cleans.
        cleaningRatio = 0.1f;
    }

    void FixedUpdate()
    {
        if (colorLerp)
        {
            lerpTimer += Time.deltaTime;
            spriteRenderer.color = Color.Lerp(startColor, endColor, lerpTimer);
            if (lerpTimer >= 1)
            {
                lerpTimer = 0f;
                colorLerp = false;
                soundManager.GetComponentInChildren<SoundManager>().PlaySound(1);
            }
        }
    }

    public void Clean()
    {
        float alpha = spriteRenderer.color.a;
        // lerpTimer is not reset here, so a Clean during a running fade continues partway along
        // the new one.
        startColor = spriteRenderer.color;
        endColor = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha - cleaningRatio);
        colorLerp = true;
    }    
}
