/*
 * Ends a level when an object tagged Trucks enters this trigger. It shows the complete panel,
 * freezes the player's rigidbody, adds a reward to the saved score and may unlock the next level.
 * FindPlayer runs two seconds after Start to fetch the Player-tagged Rigidbody that the trigger
 * freezes.
 */
using UnityEngine;

public class missionComplete : MonoBehaviour
{
    public GameObject moiisionCompletePanal;
    Rigidbody playerTruck;
    public static bool mComplete = false;
    public int level;
    public GameObject[] Levels;

    void Start()
    {        
        Invoke("FindPlayer", 2.0f);
    }

    void FindPlayer()
    {
        playerTruck = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Trucks"))
        {
            mComplete = true;
            moiisionCompletePanal.gameObject.SetActive(true);
            // A kinematic body is no longer moved by physics, which holds the truck in place.
            playerTruck.isKinematic = true;
            level = PlayerPrefs.GetInt("levelNo");
            int lastUnlockedLevel = PlayerPrefs.GetInt("levelNew");
            int getScore = PlayerPrefs.GetInt("PlayerScore");

            // The reward depends on which Levels object is active. Each branch adds to the score
            // read above, so if several were active the last write would win; for example, 1000
            // with Levels[1] active saves 1200.
            if (Levels[0].activeInHierarchy)
            {
                print("yes");
                PlayerPrefs.SetInt("PlayerScore", getScore + 100);
            }
            if (Levels[1].activeInHierarchy)
            {
                PlayerPrefs.SetInt("PlayerScore", getScore + 200);
            }
            if (Levels[2].activeInHierarchy)
            {
                PlayerPrefs.SetInt("PlayerScore", getScore + 250);
            }
            if (Levels[3].activeInHierarchy)
            {
                PlayerPrefs.SetInt("PlayerScore", getScore + 350);
            }
            if (Levels[4].activeInHierarchy)
            {
                PlayerPrefs.SetInt("PlayerScore", getScore + 500);
            }

            // The test does not depend on i, so only the first pass matters. Finishing the newest
            // unlocked level (levelNo 2, levelNew 2) saves levelNew 3, while an older level leaves
            // it unchanged.
            for (int i = 0; i <= level; i++)
            {
                if (PlayerPrefs.GetInt("levelNo") >= lastUnlockedLevel)
                {
                    level++;
                    PlayerPrefs.SetInt("levelNew", level);
                    break;
                }
            }
            
                AdsManager.ShowBanner();            
                AdsManager.ShowUnityAd();
        }
       
    }
}
