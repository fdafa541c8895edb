// The start: a console host doing Unity's part. It registers the game's scenes, loads scene 0 and
// runs the typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Simulated seconds per frame, so `wait 1` runs Round(1 / 0.02) = 50 frames.
    /// </summary>
    const float step = 0.02f;

    public static void Main()
    {
        Scenes.Register();
        // Scene 0 is built here, but its scripts first get Awake and Start in the first frame that
        // a command runs.
        SceneManager.LoadScene(0);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                // A blank line, show and prefs return early, so they run no frame and move no game
                // time.
                case null:
                    return;
                case "wait":
                    // The count is rounded, so `wait 0.5` runs 25 frames; zero or a negative time
                    // runs none, and `return` skips the extra frame below.
                    for (int i = (int)MathF.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / step); i > 0; i--) SceneManager.Frame(step);
                    return;
                case "show":
                    foreach (var o in SceneManager.objects.Where(o => o.transform.parent == null && o.activeSelf)) Show(o.transform, "");
                    return;
                case "prefs":
                    foreach (var p in PlayerPrefs.ints) Console.WriteLine(p.Key + " = " + p.Value);
                    return;
                case "key":
                    // GetKeyDown sees the key during the frame run at the end of this method, and
                    // Frame then clears it, so a press lasts exactly one frame.
                    Input.pressed = Enum.Parse<KeyCode>(words[1]);
                    break;
                case "arrive":
                    // This fails with a caught NullReferenceException until a vehicle, and with it
                    // its tagged body, is active.
                    var body = GameObject.FindGameObjectWithTag("Trucks").GetComponent<Collider>();
                    Object.FindObjectOfType<missionComplete>().gameObject.SendMessage("OnTriggerEnter", body);
                    break;
                default:
                    Press(words);
                    break;
            }
        }
        catch (Exception e)
        {
            // Press calls the script through reflection, which wraps the script's exception;
            // printing the inner one shows the script's own error.
            e = e.InnerException ?? e;
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        SceneManager.Frame(step);
    }

    // A button press: the public method on the active component of that script type.
    static void Press(string[] words)
    {
        // `MainMenu.OnClick 2` splits at the last dot into the type MainMenu and the method
        // OnClick; with no dot or only a leading dot, no type is looked up.
        int dot = words[0].LastIndexOf('.');
        var type = dot > 0 ? typeof(MainMenu).Assembly.GetType(words[0][..dot]) : null;
        // Only components on active objects are found, so a script under a hidden panel cannot be
        // pressed.
        var target = type == null ? null : Object.FindObjectOfType(type);
        var method = target?.GetType().GetMethod(words[0][(dot + 1)..]);
        if (method == null) throw new ArgumentException("no active script with the public method " + words[0]);
        method.Invoke(target, words.Length > 1 ? new object[] { int.Parse(words[1]) } : null);
    }

    static void Show(Transform t, string indent)
    {
        var o = t.gameObject;
        var text = o.GetComponent<Text>();
        var button = o.GetComponent<Button>();
        Console.WriteLine(indent + o.name + (text ? " \"" + text.text + "\"" : "") + (button ? button.interactable ? " [enabled]" : " [disabled]" : "")
            + (o.GetComponent<Camera>() || o.CompareTag("Player") ? " at " + t.position : ""));
        foreach (Transform c in t)
        {
            if (c.gameObject.activeSelf) Show(c, indent + "  ");
        }
    }
}
