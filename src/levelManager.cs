/*
 * Enables the level buttons and hides their lock images up to the saved unlock index.
 */
using UnityEngine;
using UnityEngine.UI;
public class levelManager : MonoBehaviour
{
    public Button[] levelList;
    public Image[] lockImgs;
    public int lastUnlockedLevel;
    public static int OpenLevels;

    private void Start()
    {
        lastUnlockedLevel = PlayerPrefs.GetInt("levelNew");
        // The bound is inclusive: an unsaved levelNew reads 0 and opens level 0, while levelNew 3
        // opens buttons 0 to 3.
        for (int i = 0; i <= lastUnlockedLevel; i++)
        {
            levelList[i].interactable = true;
            lockImgs[i].gameObject.SetActive(false);
        }
    }
}
