using UnityEngine;
using System.IO;

public class CaptureScreenshot : MonoBehaviour
{
    // Types of quality of Screenshot
    public enum SCQuality { LOW = 1, MEDIUM = 2, GOOD = 3, HIGH = 4, FANTASTIC = 5 };

    // Quality of Screenshot 
    public SCQuality quality = SCQuality.LOW;

    // File Path
    public string path = string.Empty;

    // File Name
    public string fileName = "Screenshot";

    // Number of File to be Created
    int fileNo;

    void Update()
    {
        // F12 saves the screen at the chosen quality; the number goes on so no earlier shot is overwritten.
        if (Input.GetKeyDown(KeyCode.F12))
        {
            Application.CaptureScreenshot(path + fileName + fileNo + ".png", (int)quality);
            fileNo++;
        }
    }
}
