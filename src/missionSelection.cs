/*
 * Switches between a scrollable mission list and a briefing panel, then loads the chosen mission.
 * missionSelected records the mission number, and AcceptSelectedMission later uses that same
 * number as the scene build index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class missionSelection : MonoBehaviour
{
    private int selectedMission;
    public GameObject MissionBriefingPanel;
 public GameObject MissionScrollPanel;
    public Text loadingText;
    public AudioClip levelSelectSound, clickSound;
    AudioSource audio;

    public List<GameObject> missionBriefings = new List<GameObject>();


    void Start()
    {
       loadingText.gameObject.SetActive(false);       
        // The AudioSource is fetched here, and every button handler below plays its clips through
        // it.
        audio = GetComponent<AudioSource>();
    }
    
    public void missionSelected(int i)
    {
        startSound();
        selectedMission = i;
        MissionScrollPanel.SetActive(false);
        MissionBriefingPanel.SetActive(true);

        for (int m = 0; m < missionBriefings.Count; m++)
        {
            missionBriefings[m].SetActive(false);
        }
        // Mission numbers start at 1: mission 1 shows briefing 0 and, once accepted, loads scene
        // index 1.
        missionBriefings[(i - 1)].SetActive(true);
    }
    void startSound()
    {
        audio.PlayOneShot(levelSelectSound);
    }

    public void Back_to_MissionSelection()
    {
        audio.PlayOneShot(clickSound);
        MissionScrollPanel.SetActive(true);
        MissionBriefingPanel.SetActive(false);

        // Every briefing is hidden, so reopening the list shows none of them.
        for (int m = 0; m < missionBriefings.Count; m++)
        {
            missionBriefings[m].SetActive(false);
        }
    }

    public void AcceptSelectedMission()
    {
        audio.PlayOneShot(clickSound);
        loadingText.gameObject.SetActive(true);
        Application.LoadLevel(selectedMission);        
    }
}
