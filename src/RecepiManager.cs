/*
 * Declares a serializable holder for a list of integer ingredients and a four-value ball color
 * enum.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct RecepiIngredients
{
	public System.Collections.Generic.List<int> ingredientsList;
};

public static class StaticBallType
{
	public enum BallColor {Red, Yellow, Black, Blue}
}
