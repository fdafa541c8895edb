/*
 * Waits four seconds after start, then loads scene build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour
{    
    void Start()
    {
        Invoke("LoadMenu", 4f);
    }

    void LoadMenu()
    {
        Application.LoadLevel(1);
    }
}
