// Stand-in for the Google Analytics plug-in, an analytics service that is not rebuilt: it only
// records the screen names that the game logs, and sends nothing anywhere.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public List<string> screens = new List<string> ();

	public void LogScreen (string title) { screens.Add (title); }
}
