/*
 * Loads the scene whose build index is passed to open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deneme : MonoBehaviour
{
    public void open(int x)
    {
        SceneManager.LoadScene(x);  
    }
}
