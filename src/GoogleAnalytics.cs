/*
 * Sets up Android analytics tracking through `SA_Singleton<AndroidGoogleAnalytics>` and sends one
 * "played" event.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {

        // Runs in `Awake`, so tracker ID, log level and advertising-ID collection are set before
        // `Start` sends the event.
        SA_Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SetTrackerID("UA-XXXXXXXX-X");
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SetLogLevel(GPLogLevel.VERBOSE);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.EnableAdvertisingIdCollection(true);


    }

    void Start()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("events started", "played","AnimalDance");
    }
}
