/*
 * Keeps the palette's mixed color. SetColor combines an incoming color code with the current one
 * through a small state table, and Update fades the sprite to the resulting color over one second.
 * currentColor is only replaced when the fade ends, so GetColor, which the brush samples, keeps
 * returning the previous color until then. ResetColor returns the palette to white and to the
 * empty state 0.
 */
using UnityEngine;

public class PaletteObject : MonoBehaviour {

    public Color nextColor;
    public Color currentColor;

    /// <summary>
    /// State code: 0 empty, 1–3 single colors, 4–6 two-color mixes, 7 anything further, each mapped
    /// by ConvertIntToColor.
    /// </summary>
    int currentColorInt;

    SpriteRenderer renderer;

    bool shouldChangeColor;
    float lerpTimer; //For timer

    public TutorialManager tutorialManager;

    // Use this for initialization
	void Start () {
        renderer = transform.GetComponent<SpriteRenderer>();

        currentColor = renderer.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(shouldChangeColor)
        {
            lerpTimer += Time.deltaTime;
                
            // The Lerp factor is the elapsed seconds, so the fade takes one second; Color.Lerp
            // clamps the factor at 1.
            renderer.color = Color.Lerp(currentColor, nextColor, lerpTimer);

            if (lerpTimer >= 1)
            {
                lerpTimer = 0;

                renderer.color = nextColor;

                currentColor = nextColor;

                shouldChangeColor = false;
            }
        }
	}

    public void SetColor(int color)
    {
        // Callers pass the code offset by 2, and this subtraction removes it.
        color -= 2;
        // From the empty state, the incoming code becomes the state as is.
        if (currentColorInt == 0)
        {
            currentColorInt = color;
            nextColor = ConvertIntToColor(currentColorInt);
        }
        else if (currentColorInt == 1)
        {
            // Mixing table: 1 with 2 gives 4, 1 with 3 gives 5, and 2 with 3 gives 6. Adding the
            // same code again leaves the state and nextColor unchanged.
            if (color == 2)
            {
                currentColorInt = 4;
                nextColor = ConvertIntToColor(currentColorInt);
            }
            else if (color == 3)
            {
                currentColorInt = 5;
                nextColor = ConvertIntToColor(currentColorInt);
            }
        }
        else if (currentColorInt == 2)
        {
            if (color == 1)
            {
                currentColorInt = 4;
                nextColor = ConvertIntToColor(currentColorInt);
            }
            else if (color == 3)
            {
                currentColorInt = 6;
                nextColor = ConvertIntToColor(currentColorInt);
            }
        }
        else if (currentColorInt == 3)
        {
            if (color == 1)
            {
                currentColorInt = 5;
                nextColor = ConvertIntToColor(currentColorInt);
            }
            else if (color == 2)
            {
                currentColorInt = 6;
                nextColor = ConvertIntToColor(currentColorInt);
            }
        }
        else
        {
            // Any input to a mixed state (4 or more) turns the palette to 7, which is black.
            currentColorInt = 7;
            nextColor = ConvertIntToColor(currentColorInt);
        }

        
        // A fade restarts even when the state did not change.
        shouldChangeColor = true;
    }

    Color ConvertIntToColor(int color)
    {
        // Codes outside 1–7, including 0, give white.
        Color nextColor = Color.white;
        switch(color)
        {
            case 1:
                nextColor = Color.red;
                break;
            case 2:
                nextColor = Color.yellow;
                break;
            case 3:
                nextColor = Color.blue;
                break;
            case 4:
                nextColor = new Color(1,170f/255f,0,1);
                break;
            case 5:
                nextColor = new Color(1, 0, 1, 1);
                break;
            case 6:
                nextColor = Color.green;
                break;
            case 7:
                nextColor = Color.black;
                break;
        }

        return nextColor;
    }

    public void ResetColor()
    {
        renderer.color = Color.white;
        currentColor = renderer.color;
        shouldChangeColor = false;
        lerpTimer = 0;
        // nextColor is set, but shouldChangeColor is false, so no fade toward it starts.
        nextColor = Color.black;
        currentColorInt = 0;
    }

    public Color GetColor()
    {
        return currentColor;
    }

}
