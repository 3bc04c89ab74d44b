using UnityEngine;

//This file is created for custom tooltip on inspector
//it will show a drop down list rather than enumerator

public static class TutorialTypes
{

    /// <summary>
    /// Returns one name per type below lenght_sentinel, in declaration order, for the inspector
    /// dropdown.
    /// </summary>
    public static string[] GetEnum()
    {
        string[] names = new string[(int)TutorialType.lenght_sentinel];

        for (int i = 0; i < (int)TutorialType.lenght_sentinel; i++)
        {
            names[i] = ((TutorialType)i).ToString();
        }

        return names;
    }

    public enum TutorialType
    {
        // Default has A custom type sentinel. Make sure you have such a type.
        Click,
        Drag,
        Mix,
        Text,
        /// <summary>
        /// Must stay last, because its value is the count of real types (4).
        /// </summary>
        lenght_sentinel
    }

}
