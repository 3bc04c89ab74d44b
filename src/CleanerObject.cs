/*
 * Draggable cleaning tool. Take makes it follow the pointer with its collider off. Leave glides it
 * back over about one second to where it stood at Start. Clean fades its sprite 0.1 brighter per
 * channel and plays a sound.
 */
using UnityEngine;

public class CleanerObject : MonoBehaviour {

	bool isTaken;
	bool dropped;

	SpriteRenderer spriteRenderer;

	float cleaningRatio;

	Color startColor;
	Color endColor;

	bool colorLerp;
	float colorTimer;
	float lerpTimer;

	public TutorialManager tutorialManager;

	Vector3 endPos;
	Vector3 startPos;

	public GameObject soundManager;

	void Start () {
		spriteRenderer = transform.GetComponent<SpriteRenderer> ();
		cleaningRatio = 0.1f;
		endPos = transform.position;
	}

	void FixedUpdate () {

		if (colorLerp) {
			// The fade and the return glide below each have a timer that runs from 0 to 1, taking
			// about 1 s.
			colorTimer += Time.deltaTime;
			spriteRenderer.color = Color.Lerp (startColor, endColor, colorTimer);
			if (colorTimer >= 1.0f) {
				colorTimer = 0;
				colorLerp = false;
			}
		}

		if (isTaken)
		{
			transform.position = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
		}
		else if(dropped) 
		{
			lerpTimer += Time.deltaTime;
			transform.position = Vector3.Lerp (startPos, endPos, lerpTimer);
			if (lerpTimer >= 1.0f) {
				lerpTimer = 0;
				dropped = false;
					transform.position = endPos;
			}
		}
	}

	public void Clean()
	{
		startColor = spriteRenderer.color;

		// Red is read before this call's fade runs, so tutorial 1 appears on the first clean after
		// red has reached 1.
		endColor = new Color (spriteRenderer.color.r + cleaningRatio, spriteRenderer.color.g + cleaningRatio, spriteRenderer.color.b + cleaningRatio, 1.0f);

		colorLerp = true;

		soundManager.GetComponentInChildren<SoundManager> ().PlaySound (1);

		if (spriteRenderer.color.r >= 1.0f) {
			tutorialManager.ShowTutorial (1);
		}

	}
		
	public void Take()
	{
		isTaken = true;
		lerpTimer = 0;
		transform.GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void Leave()
	{
		isTaken = false;
		dropped = true;
		// The glide starts from wherever Leave is called, so it should follow Take.
		startPos = transform.position;
		transform.GetComponent<BoxCollider2D> ().enabled = true;
	}

}
