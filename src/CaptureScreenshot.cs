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

}
