/*
 * Shows or hides three assigned UI panels. Each public method passes its bool straight to
 * SetActive on one panel, so true shows it and false hides it.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour {

    public GameObject dessertOrMainDishPanel;
    public GameObject dessertPanel;
    public GameObject mainDishPanel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void ChangeDessertOrMainDishPanel(bool status)
    {
        dessertOrMainDishPanel.SetActive(status);
    }
    public void ChangeDessertPanel(bool status)
    {
        dessertPanel.SetActive(status);
    }

    public void ChangeMainDishPanel(bool status)
    {
        mainDishPanel.SetActive(status);
    }

}
