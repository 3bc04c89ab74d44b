/*
 * Spins the object about its local z axis while mixing is on. StartMixing and StopMixing switch
 * the flag that FixedUpdate checks.
 */
using UnityEngine;

public class BowlObject : MonoBehaviour
{
    private bool isMixing=false;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate ()
    {
        if (isMixing)
        {
            // Adds 10 degrees per second, so a 0.02 s fixed step adds 0.2 degrees.
            this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z + Time.deltaTime * 10);
        }
    }

    public void StartMixing()
    {
        isMixing = true;
    }
    public void StopMixing()
    {
        isMixing = false;
    }
}
