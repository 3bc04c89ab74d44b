using UnityEngine;

/// <summary>
/// Holds a single public flag and no behaviour.
/// </summary>
public class ToolFlag : MonoBehaviour
{

    public bool avalaible;  ///if tool can be taken
}
