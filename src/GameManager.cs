/*
 * Runs the in-level countdown and the pause and end-of-mission flow. Start schedules
 * FindPlayerAndShowHud three seconds later, finds the motorcycle controller and ActivateTrain, and
 * chooses the traffic and time limit from whichever LevelN object exists. Update counts down while
 * stopTimer is true and freezes the player's rigidbody when time runs out. The pause, resume,
 * retry and menu buttons toggle panels, the timer flag and the player's kinematic state, and show
 * or hide ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public bool stopTimer = true;

    public GameObject pausepanal;

    public GameObject missionCompletePanal;

    Rigidbody PlayerTruck;

    public Text timer;

    float minutes = 0;
    float seconds = 0;
    float miliseconds = 0;

    public GameObject missionFail;
    Rigidbody Trucks;
    public GameObject loadingTxt;

    RMCRealisticMotorcycleController rcc;
    public GameObject[] Trafic2;
    public GameObject[] Traffic3;
    public GameObject[] Traffic4;
    public GameObject[] Traffic5;
    public GameObject trafficCarM1;
    public Transform cycles;
    public Canvas mainCanvas;

    public GameObject cameraChildA1;
    public GameObject cameraChildA2;
    public GameObject cameraChildB1;
    public GameObject cameraChildB2;
    public GameObject cameraChildC1;
    public GameObject cameraChildC2;

    ActivateTrain activateTrain;

    // Use this for initialization
    void Start ()
	{
        // PlayerTruck is assigned only in FindPlayerAndShowHud, 3 seconds after Start. The timeout
        // and the pause and resume buttons rely on that having run.
        Invoke("FindPlayerAndShowHud", 3);

        rcc = FindObjectOfType<RMCRealisticMotorcycleController>();
        activateTrain = FindObjectOfType<ActivateTrain>();

        if (GameObject.Find("Level1"))
        {
            trafficCarM1.gameObject.SetActive (true);
			minutes = 2;
        }
        // These checks are independent, so if several LevelN objects exist, the last match sets
        // minutes. Each minutes value is assigned inside its loop, so an empty traffic array
        // leaves the earlier value.
        if (GameObject.Find("Level2"))
        {
            foreach (var item in Trafic2)
            {
                item.active = true;
                minutes = 2;
            }
        }

        if (GameObject.Find("Level3"))
        {
            foreach (var item in Traffic3)
            {
                item.active = true;
                minutes = 3;
            }
        }

        if (GameObject.Find("Level4"))
        {
            foreach (var item in Traffic4)
            {
                item.active = true;
                minutes = 4;
            }
        }

        if (GameObject.Find("Level5"))
        {
            foreach (var item in Traffic5)
            {
                item.active = true;
                minutes = 4;
            }
        }
    }


    // Update is called once per frame
    void Update ()
	{
        if(stopTimer)
        {
            // miliseconds runs from 100 down to 0 at 100 units per second, so each refill marks
            // one second. With minutes 2 and seconds 0, the first frame borrows a minute and shows
            // 1:59. The mission fails when the count reaches 0:0.
            if (miliseconds <= 0)
            {
                if (seconds <= 0)
                {
                    minutes -= 1;
                    seconds = 59;
                }
                else if (seconds >= 0)
                {
                    seconds -= 1;
                }
                miliseconds = 100;
            }

            miliseconds -= Time.deltaTime * 100;
            timer.text = string.Format("{0}:{1}:{2}", minutes, seconds, (int)miliseconds);
            // If minutes starts at 0, for example when no LevelN object was found, the first
            // borrow makes it -1 and this branch shows the failure panel.
            if (minutes < 0)
            {
                missionFail.gameObject.SetActive(true);
                PlayerTruck.isKinematic = true;
                AdsManager.ShowAdmobInterstitial();
            }

            if (minutes == 0 && seconds == 0)
            {
                missionFail.gameObject.SetActive(true);
                PlayerTruck.isKinematic = true;
                stopTimer = false;
                AdsManager.ShowBanner();
                AdsManager.ShowHeyzapInterstitial();
            }

            // The completion flag is cleared right after it stops the timer, so it is acted on
            // once.
            if (missionComplete.mComplete)
            {
                stopTimer = false;
                missionComplete.mComplete = false;
            }
        }
    }

    void FindPlayerAndShowHud()
    {
        PlayerTruck = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        mainCanvas.gameObject.SetActive(true);

        // Each of the first three trains has its own pair of camera children. For the active
        // train, those children are unparented, which keeps their world position while the train
        // moves on without them. Level1Trains needs at least three entries.
        if(activateTrain.Level1Trains[0].activeInHierarchy)
        {
            cameraChildA1.transform.parent = null;
            cameraChildA2.transform.parent = null;
        }

        if (activateTrain.Level1Trains[1].activeInHierarchy)
        {
            cameraChildB1.transform.parent = null;
            cameraChildB2.transform.parent = null;
        }

        if (activateTrain.Level1Trains[2].activeInHierarchy)
        {
            cameraChildC1.transform.parent = null;
            cameraChildC2.transform.parent = null;
        }
    }

    public void PressPauseBtn()
    {
        pausepanal.gameObject.SetActive(true);
        // A kinematic body is no longer moved by physics, and clearing stopTimer freezes the
        // countdown until resume.
        PlayerTruck.isKinematic = true;
        stopTimer = false;
        AdsManager.ShowUnityAd();
        AdsManager.ShowBanner();
    }

    public void PressResumeBtn()
    {
        pausepanal.gameObject.SetActive(false);
        PlayerTruck.isKinematic = false;
        stopTimer = true;
        AdsManager.HideBanner();
    }

    public void PressMainMenuBtn()
    {
        loadingTxt.gameObject.SetActive(true);
        Application.LoadLevel(1);
        AdsManager.ShowAdmobInterstitial();
    }

    public void PressRetryBtn()
    {
        loadingTxt.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
        AdsManager.HideBanner();
    }

    public void PressControlsSwitch()
    {
        rcc.PressSwitchControls();
    }
}
