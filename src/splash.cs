using UnityEngine;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour
{    
    void Start()
    {
        // Keeps the splash screen on for four seconds, then loads build index 1.
        Invoke("wait", 4f);
    }

    void wait()
    {
        Application.LoadLevel(1);
    }
}
