/*
 * Holds one public integer, type, set per object in the Inspector.
 */
using UnityEngine;

public class TypeScript : MonoBehaviour {

	public int type;
}
