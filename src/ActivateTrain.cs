/*
 * Sets up a level scene from values stored in PlayerPrefs and moves on to later levels by
 * reloading the same scene. Awake turns on the train at the stored index and the level object at
 * the stored level index. It also turns on one of two camera animation groups, picked at random.
 * The button handlers write the next level index and reload, so the next Awake reads the new
 * value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivateTrain : MonoBehaviour
{
    public List<GameObject> Level1Trains;
    public List<GameObject> levelNo;
    public int level;
    private int randomNum;
    public GameObject[] cameraAnim1;
    public GameObject[] cameraAnim2;
    public GameObject notEnoughMoney;
    public GameObject loadingImg;
    private int score;

    // Use this for initialization

    void Awake ()
	{
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1 and exactly one of
        // the branches below runs.
        randomNum = Random.Range(0, 2);
        // GetInt returns 0 for a missing key, so a first run uses the first train, the first level
        // and zero coins.
        int selected = PlayerPrefs.GetInt("selectedTrain");
        level = PlayerPrefs.GetInt("levelNo");
        score = PlayerPrefs.GetInt("PlayerScore");
        Level1Trains[selected].SetActive(true);
        levelNo[level].SetActive(true);
        if (randomNum ==0)
        {
            foreach (var item in cameraAnim1)
            {
                item.active = true;
            }
        }
        else if (randomNum ==1)
        {
            foreach (var item in cameraAnim2)
            {
                item.active = true;
            }
        }
    }

    public void PressNxtBtn()
    {
        // Stores the next level (the first again after the last) and reloads the same scene, so
        // Awake picks up the new number.
        PlayerPrefs.SetInt("levelNo", (level + 1) % levelNo.Count);
        loadingImg.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
        AdsManager.HideBanner();
    }

    public void PressSkipMissionbtn()
    {
        // Skipping costs 500 coins. With 700 coins read in Awake, the score becomes 200 and the
        // next level loads. Below 500, only the warning panel shows, and PressCrossBtn closes it
        // again.
        if(PlayerPrefs.GetInt("PlayerScore")>= 500)
        {
            loadingImg.gameObject.SetActive(true);
            PlayerPrefs.SetInt("levelNo", (level + 1) % levelNo.Count);
            PlayerPrefs.SetInt("PlayerScore", score - 500);
            Application.LoadLevel(Application.loadedLevel);
            AdsManager.HideBanner();
        }
        else
        {
            notEnoughMoney.gameObject.SetActive(true);
        }

    }

    public void PressCrossBtn()
    {
        notEnoughMoney.gameObject.SetActive(false);
    }
}
