/*
 * Enables or disables the watchVideo button depending on whether the internet can be reached.
 * Start first checks the reported reachability, and only on a local area network does it send a
 * ping. Update then polls that ping each frame and sets the button once the ping answers, fails or
 * runs past the waiting time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckConnection : MonoBehaviour {

    private const bool allowCarrierDataNetwork = false;
    public string pingAddress = "8.8.8.8"; // Google Public DNS server
    private const float waitingTime = 2.0f;
    Ping ping;

    private float pingStartTime;

    public Button watchVideo;

    public void Start()
    {
        bool connectionAvailable = false;
        NetworkReachability reachability = Application.internetReachability;

        switch (reachability)
        {
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                // Because allowCarrierDataNetwork is false, a mobile data connection counts as no
                // connection and no ping is sent.
                connectionAvailable = allowCarrierDataNetwork;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                connectionAvailable = true;
                break;
            default:
                connectionAvailable = false;
                break;
        }

        if (!connectionAvailable)
        {
            // Connection is not available
            InternetIsNotAvailable();
            return;
        }

        // Start ping
        ping = new Ping(pingAddress);
        pingStartTime = Time.time;
    }

    public void Update()
    {
        if (ping != null)
        {
            bool stopCheck = true;
            if (ping.isDone)
            {
                // A negative time counts as no reply.
                if (ping.time >= 0)
                {
                    // Connection is available
                    InternetAvailable();
                }
                else
                {
                    // Connection is not available
                    InternetIsNotAvailable();
                }
            }
            else if (Time.time - pingStartTime < waitingTime)
            {
                // No answer, but maybe we still need to wait
                stopCheck = false;
            }
            else
            {
                // The time has exceeded
                InternetIsNotAvailable();
            }

            // Clearing ping ends the polling. While still inside the two-second wait, stopCheck
            // stays false and the button keeps its current state.
            if (stopCheck)
            {
                ping = null;
            }
        }
    }

    private void InternetIsNotAvailable()
    {
        watchVideo.interactable = false;
    }

    private void InternetAvailable()
    {
        watchVideo.interactable = true;
    }
}
