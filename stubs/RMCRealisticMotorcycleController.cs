// Replacement for the third-party vehicle controller: only the control scheme switch that the game calls.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public string[] controlSchemes = { "steering buttons", "tilt" };
    public int controlScheme;

    public void PressSwitchControls()
    {
        controlScheme = (controlScheme + 1) % controlSchemes.Length;
        print("Controls: " + controlSchemes[controlScheme]);
    }
}
