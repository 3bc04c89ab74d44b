/*
 * A Unity component that only stores per-object flags and indices as public, Inspector-editable
 * fields; it has no behavior of its own.
 */
using UnityEngine;

public class IngredientPrefs : MonoBehaviour
{
    public int lerpPosIndex = 0;
    public bool shouldLerpPosition = false;
    public bool shouldLerpRotation = false;
    public bool shoudlPlayAnimation = false;
    public int animationType = 0;
}
