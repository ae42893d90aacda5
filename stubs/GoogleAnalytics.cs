// Stand-in for the GoogleAnalytics wrapper: it becomes the instance when it wakes and writes each
// screen's name to the log instead of sending it.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake () { instance = this; }

	public void LogScreen (string title) { Debug.Log ("Analytics screen: " + title); }
}
