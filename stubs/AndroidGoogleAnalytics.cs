// Stand-in for the analytics plug-in: its singleton base and the Android Google Analytics tracker.
// No network here: each call logs what would be sent.
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) instance = new T();
			return instance;
		}
	}
}

public enum GPLogLevel
{
	VERBOSE
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking()
	{
		Debug.Log("Analytics: start tracking");
	}

	public void SetTrackerID(string trackingID)
	{
		Debug.Log("Analytics: tracker " + trackingID);
	}

	public void SetLogLevel(GPLogLevel level)
	{
		Debug.Log("Analytics: log level " + level);
	}

	public void EnableAdvertisingIdCollection(bool enabled)
	{
		Debug.Log("Analytics: advertising id collection " + enabled);
	}

	public void SendEvent(string category, string action, string label)
	{
		Debug.Log("Analytics: event " + category + "/" + action + "/" + label);
	}
}
