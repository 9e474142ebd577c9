/*
 * Reads commands from the console one line at a time and turns each into input state, slider
 * values or direct calls on the scene's controllers, then advances the engine by a fixed number of
 * frames. The Host builds one SolarScene when it is constructed and keeps it for every later
 * command. Main stops when standard input ends. Run catches the FormatException that Number throws
 * for a missing or unreadable number, prints its message and carries on. Only click and drag reach
 * the check at the end, which prints a panel's texts when the open panel differs from the one open
 * before the command.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's host: builds the scene, runs its frames and turns typed commands into mouse and
/// UI input. Each command runs its own frames, then one more so that what it made can start.
/// </summary>
public class Host {
    /// <summary>
    /// Seconds per frame, handed to every frame as Time.deltaTime.
    /// </summary>
    public const float FrameTime = 0.02f;
    public readonly SolarScene Scene = new SolarScene();
    private readonly TextWriter _output;

    public Host(TextWriter output) {
        _output = output;
        // One frame at once, so every behaviour of the new scene has had Start before the first
        // command runs.
        Frames(1);
    }

    public static void Main() {
        var host = new Host(System.Console.Out);
        System.Console.WriteLine("Commands: frames N, click X Y, drag DX DY, scroll D, slider V, focus, satellite, alter F, set NAME VALUE, show");
        string line;
        while ((line = System.Console.ReadLine()) != null) {
            host.Run(line);
        }
    }

    public void Run(string line) {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Taken before the command, so a panel that was already open is not printed again
        // afterwards.
        MonoBehaviour panelBefore = OpenPanel();
        try {
            switch (words.FirstOrDefault()) {
                // A blank or all-space line splits into no words, so FirstOrDefault gives null and
                // nothing happens.
                case null:
                    return;
                case "frames":
                    // The count is truncated toward zero: "frames 2.9" runs 2 frames, and zero or
                    // a negative count runs none.
                    Frames((int)Number(words, 1));
                    return;
                case "click":
                    Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0f);
                    // The release lasts one frame, since each frame's end clears it; the second
                    // frame gives Start to behaviours made during the first, which that frame's
                    // list did not hold.
                    Input.leftButtonReleased = true;
                    Frames(2);
                    break;
                case "drag":
                    // "drag 5 -3" gives one frame with the button held and Mouse X 5, Mouse Y -3,
                    // then one frame with the release and both axes back at 0, then one more.
                    Input.mouseX = Number(words, 1);
                    Input.mouseY = Number(words, 2);
                    Input.leftButtonHeld = true;
                    Frames(1);
                    Input.leftButtonReleased = true;
                    Frames(2);
                    break;
                case "scroll":
                    Input.scrollWheel = Number(words, 1);
                    Frames(2);
                    return;
                case "slider":
                    Scene.TimeScaleSlider.value = Number(words, 1);
                    Scene.GameController.SetTimeScale();
                    Frames(1);
                    return;
                case "focus":
                    // Both panels answer focus, only the body panel makes a satellite and only the
                    // construction panel alters an orbit; a null action makes Press report a
                    // missing button.
                    Press(p => p.ChangeFocusBody(), c => c.ChangeFocusBody());
                    return;
                case "satellite":
                    Press(p => p.CreateSatelite(), null);
                    return;
                case "alter":
                    // Parsed before Press, so a bad factor is reported as a format error before
                    // any panel is touched.
                    float factor = Number(words, 1);
                    Press(null, c => c.AlterOrbit(factor));
                    return;
                case "set":
                    // The name must match a public instance property of GameControllerScript
                    // exactly, case included; a missing or unknown name prints the list and
                    // changes nothing.
                    PropertyInfo setting = typeof(GameControllerScript).GetProperty(words.ElementAtOrDefault(1) ?? "");
                    if (setting == null) {
                        _output.WriteLine("Settings: TimeScale, SolarCenterScale, SolarDistanceScale, MoonDistanceScale, PlanetNormalization");
                        return;
                    }
                    setting.SetValue(Scene.GameController, Number(words, 2));
                    Frames(1);
                    return;
                case "show":
                    Show();
                    return;
                default:
                    _output.WriteLine("Unknown command " + words[0]);
                    return;
            }
        } catch (System.FormatException e) {
            _output.WriteLine(e.Message);
            return;
        }
        // Reached only by click and drag, the two cases that end with break.
        MonoBehaviour panel = OpenPanel();
        if (panel != null && panel != panelBefore) {
            _output.WriteLine("Panel: " + PanelTexts(panel));
        }
    }

    private void Frames(int count) {
        for (int i = 0; i < count; i++) {
            EngineLoop.Frame(FrameTime);
        }
    }

    private static float Number(string[] words, int index) {
        // Invariant culture reads "0.5" the same under any system locale, and NumberStyles.Float
        // also takes exponents such as "1e3".
        if (index < words.Length && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
            return value;
        }
        // "click 100" has no word in place 2, so it reports "'click 100' needs a number in place
        // 2".
        throw new System.FormatException("'" + string.Join(" ", words) + "' needs a number in place " + index);
    }

    /// <summary>
    /// A body panel wins when both kinds are open; the cast gives the ?? operator one type for both
    /// sides.
    /// </summary>
    private static MonoBehaviour OpenPanel() =>
        (MonoBehaviour)Object.FindObjectOfType<BodyInfoPlanelController>() ?? Object.FindObjectOfType<ConstructionInfoPlanelController>();

    /// <summary>A button of the open panel; a null action is a button that panel lacks.</summary>
    private void Press(System.Action<BodyInfoPlanelController> onBodyPanel, System.Action<ConstructionInfoPlanelController> onConstructionPanel) {
        MonoBehaviour panel = OpenPanel();
        // A panel gets only the action for its own type; a body panel with a null body action
        // falls through to the missing-button message rather than trying the other action.
        if (panel is BodyInfoPlanelController bodyPanel && onBodyPanel != null) {
            onBodyPanel(bodyPanel);
        } else if (panel is ConstructionInfoPlanelController constructionPanel && onConstructionPanel != null) {
            onConstructionPanel(constructionPanel);
        } else {
            _output.WriteLine(panel == null ? "No panel is open" : "The open panel has no such button");
            return;
        }
        Frames(1);
    }

    /// <summary>
    /// Reads the four Text components through their private field names and joins their texts with
    /// " | " in name, diameter, mass, semi-major axis order.
    /// </summary>
    private static string PanelTexts(MonoBehaviour panel) => string.Join(" | ",
        SolarScene.PanelTextFields.Select(t => ((Text)SolarScene.Get(panel, t)).text));

    /// <summary>The screen in words.</summary>
    private void Show() {
        foreach (HeavenlyBodyController body in Object.FindObjectsOfType<HeavenlyBodyController>()) {
            ShowBody(body.name, body._bodyMeshScale);
        }
        foreach (ConstructableController construction in Object.FindObjectsOfType<ConstructableController>()) {
            ShowBody(construction.name, construction._bodyMesh);
        }
        _output.WriteLine("Camera: on " + Scene.CameraRig._cameraTarget.name + ", zoom " + Scene.CameraRig.transform.localScale.z.ToString("F2", CultureInfo.InvariantCulture));
        _output.WriteLine("Time scale: " + Scene.GameController.TimeScale.ToString(CultureInfo.InvariantCulture));
        MonoBehaviour panel = OpenPanel();
        _output.WriteLine("Panel: " + (panel == null ? "none" : PanelTexts(panel)));
        _output.WriteLine("Stars: " + ((Transform)SolarScene.Get(Scene.StarBackground, "_starsContainer")).childCount);
    }

    private void ShowBody(string name, Transform mesh) {
        Vector3 screen = Camera.main.WorldToScreenPoint(mesh.position);
        // A point counts as shown only with positive depth, in front of the camera, and inside the
        // screen; on an 800 by 600 screen, (400, 300, 10) is the centre.
        bool onScreen = screen.z > 0f && screen.x >= 0f && screen.x < Screen.width && screen.y >= 0f && screen.y < Screen.height;
        // The scale printed is the mesh's local z scale, to four significant digits.
        _output.WriteLine(name + ": " + (onScreen ? $"screen {screen.x:F0} {screen.y:F0}" : "off screen")
                          + ", position " + mesh.position + ", scale " + mesh.localScale.z.ToString("G4", CultureInfo.InvariantCulture));
    }
}
