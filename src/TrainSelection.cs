/*
 * Drives the train-choosing screen. The arrow buttons step selectionNo through the trains list and
 * show only the current model. isTrainUnlocked then shows either a select button or a locked price
 * with a buy button. A purchase runs PressBuyBtn, then PressYesBtn, which spends the PlayerScore
 * kept in PlayerPrefs and saves "train"+index as owned. Ownership, score and the chosen index all
 * live in PlayerPrefs, and Update re-reads the score every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TrainSelection : MonoBehaviour
{
    /// <summary>
    /// The price of train n sits at index n-1 because train 0 has no entry; for example, train 2
    /// costs 900.
    /// </summary>
    private int[] trainPrices = { 500, 900, 25000, 30000, 15000, 17000, 18000, 20000 };
    private int selectionNo, loadTrainNo, isUnlocked, getPlayerScore; 
    private Vector3 defaultTrainPos;    
    [Space(2f)]public List<GameObject> trains;
    [Space(2f)] public Camera trainSelectCamera;
    public GameObject mainCanvas, levelPanel;
    [Space(2f)] public GameObject nextButton,prevButton,  buyButton, selectButton;
    public Text priceText, cyclePrice, playerScoreText;
    public GameObject Trucks, LockImg;
    public GameObject loadingTxt, areYouSure, notEnoughMoney;

    void Awake()
    {
        // Read here but never used; the value that matters is the one written in
        // selectCurrentCharacter.
        loadTrainNo = PlayerPrefs.GetInt("selectedTrain");
        defaultTrainPos = trains[0].transform.position;
    }

    void Start()
    {
        // Train 0 is marked owned on every start, so the default choice can always be selected.
        PlayerPrefs.SetInt("train0", 1);
        buyButton.SetActive(false);
        LockImg.SetActive(false);
        selectButton.SetActive(true);
        priceText.gameObject.SetActive(false);
        trains[0].SetActive(true);
        selectionNo = 0;
    }

    void Update()
    {
        // Scaling by deltaTime gives a steady 25 degrees per second around the up axis, whatever
        // the frame rate.
        Trucks.transform.Rotate(Vector3.up * 25 * Time.deltaTime);
        // Reading the score each frame keeps the label, and the cached value that PressYesBtn
        // checks, in step with changes saved elsewhere.
        getPlayerScore = PlayerPrefs.GetInt("PlayerScore");
        playerScoreText.text =  getPlayerScore + string.Empty; 
    }

    public void trainsSelection()
    {
        mainCanvas.SetActive(false);
        // A camera with higher depth renders over lower ones, so depth 1 brings the selection view
        // to the front and -2 sends it behind.
        trainSelectCamera.depth = 1;
    }

    public void activateLevelPanel()
    {
        levelPanel.SetActive(true);
        trainSelectCamera.depth = -2;
    }

    public void BackToMainmenu()
    {
        mainCanvas.SetActive(true);
        levelPanel.SetActive(false);
        trainSelectCamera.depth = -2;
    }

    public void nextCharacter()
    {
        // At the last index the counter stays put, but the loop below still hides every other
        // train.
        if (selectionNo < trains.Count -1)
        {
            selectionNo++;
            trains[selectionNo].SetActive(true);
            isTrainUnlocked();
        }
		
        for (int i = 0; i < trains.Count; i++)
        {
            if (i != selectionNo)
            {
                trains[i].SetActive(false);
            }
        }

        // On the last train only the next arrow hides; stepping to a middle train re-shows both
        // arrows.
        if (selectionNo == trains.Count - 1)
        {
            nextButton.SetActive(false);
        }

        else
        {
            nextButton.SetActive(true);
            prevButton.SetActive(true);
        }        
    }

    public void previousCharacter()
    {
        if (selectionNo > 0)
        {
            selectionNo--;
            trains[selectionNo].SetActive(true);
            isTrainUnlocked();
        }
		
        for (int i = 0; i < trains.Count; i++)
        {
            if (i != selectionNo)
            {
                trains[i].SetActive(false);
            }
        }

        if (selectionNo == 0)
        {
            prevButton.SetActive(false);
        }
        else
        {
            prevButton.SetActive(true);
            nextButton.SetActive(true);
        }
    }

    void isTrainUnlocked()
    {        
        // GetInt returns 0 for a key that was never saved, so any train never bought counts as
        // locked.
        isUnlocked = PlayerPrefs.GetInt("train" + selectionNo);  
        if(isUnlocked == 1)
        {
            buyButton.SetActive(false);
            LockImg.SetActive(false);
            priceText.gameObject.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            priceText.gameObject.SetActive(true);
            // This guard keeps train 0, which has no price entry, from reading index -1.
            if(selectionNo > 0)
            {
                priceText.text = trainPrices[selectionNo-1] + string.Empty;
            }            
            buyButton.SetActive(true);
            LockImg.SetActive(true);
            selectButton.SetActive(false);
        }
    }

    public void buyThisTrain()
    {
        
    }

    public void selectCurrentCharacter()
    {
        loadingTxt.gameObject.SetActive(true);
        // The index is stored under selectedTrain, the same key Awake reads.
        PlayerPrefs.SetInt("selectedTrain", selectionNo);
        loadTrainNo = PlayerPrefs.GetInt("selectedTrain");
        // Loads the scene at build index 2.
        Application.LoadLevel(2);
        AdsManager.HideBanner();
    }

    public void PressBuyBtn()
    {
        cyclePrice.text = trainPrices[(selectionNo-1)] + " ";
        areYouSure.gameObject.SetActive(true);
    }

    public void PressYesBtn()
    {
        // Compares against the score cached by Update; for example, 1000 points buying train 2
        // (900) leaves 100.
        if (getPlayerScore >= trainPrices[(selectionNo - 1)])
        {
            getPlayerScore = (getPlayerScore - trainPrices[(selectionNo - 1)]);
            playerScoreText.text =  getPlayerScore + string.Empty;
            PlayerPrefs.SetInt("PlayerScore", getPlayerScore);            
            buyButton.SetActive(false);
            LockImg.SetActive(false);
            priceText.gameObject.SetActive(false);
            selectButton.SetActive(true);
            // Saving the flag makes isTrainUnlocked show this train as owned on later visits.
            PlayerPrefs.SetInt("train" + selectionNo, 1);
        }
        else
        {
            notEnoughMoney.gameObject.SetActive(true);
        }
        // The confirm dialog closes whether or not the purchase went through.
        areYouSure.gameObject.SetActive(false);
    }

    public void PressNoBtn()
    {
        areYouSure.gameObject.SetActive(false);
    }
    public void PressCrossBtn()
    {
        notEnoughMoney.gameObject.SetActive(false);
    }
}
