/*
 * Moves one pooled balloon up 0.1 world units per physics step once activated. It goes back to its
 * starting position when it reaches mostTop's height or is exploded.
 */
using UnityEngine;

public class BaloonObject : MonoBehaviour {

	public Transform mostTop;
	Vector3 returnPos;
	Vector3 pos;

	float speed;

	bool isActivated;

	public TutorialManager tutorialManager;

	void Awake(){
		returnPos = transform.position;
		speed = 0.1f;
	}
	
	void FixedUpdate () {

		if (isActivated) {	
			transform.position = new Vector3 (pos.x, transform.position.y + speed, pos.z);
			if(transform.position.y >= mostTop.position.y){
				Deactivate ();
			}
		}
	}

	public void Explode(){
		Deactivate ();
	}

	public void Activate(){
		pos = transform.position;
		isActivated = true;
	}

	void Deactivate(){
		isActivated = false;
		transform.position = returnPos;	
	}

	/// <summary>
	/// Touching a TutorialTrigger shows tutorial 0 for good balloons or 1 for bad ones, anchored at
	/// this balloon.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "TutorialTrigger") {
			if (gameObject.tag == "GoodBaloon") {
				tutorialManager.ShowTutorial (0, transform);
			} else if (gameObject.tag == "BadBaloon") {
				tutorialManager.ShowTutorial (1, transform);
			}
		}
	}
}
