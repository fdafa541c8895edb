/*
 * Drives the main menu panels. Play swaps the main panel for level selection, and the back buttons
 * restore earlier panels. Escape opens a quit prompt whose Yes quits the application and whose No
 * closes it. Start shows a banner and an interstitial ad, and the video button shows an ad before
 * crediting coins.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject MainPanal;
    public GameObject SelectLevel;
    public GameObject menuCanvas;
    public GameObject selectTruckCanvas;
    public GameObject QuitPanal;

    int coins;

    // Use this for initialization
    void Start ()
    {

        coins = PlayerPrefs.GetInt("PlayerScore");

        AdsManager.ShowBanner();
        AdsManager.ShowAdmobInterstitial();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitPanal.gameObject.SetActive(true);
        }
    }

    public void PressPlayBtn()
    {
        MainPanal.gameObject.SetActive(false);
        SelectLevel.gameObject.SetActive(true);
    }

    public void PressBackBtn()
    {
        MainPanal.gameObject.SetActive(true);
        SelectLevel.gameObject.SetActive(false);
    }

    public void PressBackfrmTruckSelect()
    {
        // Returning from truck selection lands on level selection rather than the main panel, with
        // the menu canvas shown again.
        menuCanvas.gameObject.SetActive(true);
        MainPanal.gameObject.SetActive(false);
        selectTruckCanvas.gameObject.SetActive(false);
        SelectLevel.gameObject.SetActive(true);
    }

    public void PressYesBtn()
    {
        Application.Quit();
    }

    public void PressNoBtn()
    {
        QuitPanal.gameObject.SetActive(false);
    }

    public void PressMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void PressWatchVideoBtn()
    {
        AdsManager.ShowUnityAd();
        // The reward adds 350 to the coins stored now, so purchases and earlier rewards are kept.
        PlayerPrefs.SetInt("PlayerScore", PlayerPrefs.GetInt("PlayerScore") + 350);
    }
}
