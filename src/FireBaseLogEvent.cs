/*
 * Keeps its GameObject across scene loads and exposes static wrappers that forward event names and
 * an optional float or string parameter to FirebaseAnalytics.LogEvent.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;

public class FireBaseLogEvent : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		 // Carries this object into every later scene.
		 DontDestroyOnLoad (gameObject);

	}
	
    public static void LogEventFloatParameter(string eventName, string parameterName, float floatValue)
    {
        FirebaseAnalytics.LogEvent(eventName, parameterName, floatValue);
    }

    public static void LogEventStringParameter(string eventName, string parameterName, string stringValue)
    {
        FirebaseAnalytics.LogEvent(eventName, parameterName, stringValue);
    }

    public static void LogEventNoParameter(string eventName)
    {
        FirebaseAnalytics.LogEvent(eventName);
    }
}
