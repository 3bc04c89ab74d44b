/*
 * Holds the world position and Euler rotation that ToolManager tweens a placed tool to.
 */
using UnityEngine;

public class toolTargetScript : MonoBehaviour {

    public Transform targetPosition;
    public Vector3 targetRotation;

}
