/*
 * Saves the chosen level under levelNo, then moves from the main menu to the car selection screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelSelection : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject CarSelection;
    public Canvas MainMenucan;
    public void SelectMission(int i)
    {
       
        // Only values 0 to 7 are stored. Any other value keeps the previously saved levelNo, yet
        // the panels below still switch.
        if (i == 0)
        {
            PlayerPrefs.SetInt("levelNo", 0);
        }
        if (i == 1)
        {
            PlayerPrefs.SetInt("levelNo", 1);
        }
        if (i == 2)
        {
            PlayerPrefs.SetInt("levelNo", 2);
        }
        if (i == 3)
        {
            PlayerPrefs.SetInt("levelNo", 3);
        }
        if (i == 4)
        {
            PlayerPrefs.SetInt("levelNo", 4);
        }
        if (i == 5)
        {
            PlayerPrefs.SetInt("levelNo", 5);
        }
        if (i == 6)
        {
            PlayerPrefs.SetInt("levelNo", 6);
        }
        if (i == 7)
        {
            PlayerPrefs.SetInt("levelNo", 7);
        }

        mainMenu.gameObject.SetActive(false);
        CarSelection.gameObject.SetActive(true);
        MainMenucan.gameObject.SetActive(false);
    }
    public void PressbackToMain()
    {
        // Only the menu is re-shown; CarSelection and the canvas keep their current state.
        mainMenu.gameObject.SetActive(true);
    }
}
