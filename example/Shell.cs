using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does Unity's part for the player: the frame loop and the input, from typed commands, one a line:
// click NAME (click NAME AT for a slider), swipe up|down|left|right, tilt X, key NAME, wait SECONDS, quit. After each it prints
// the labels on screen, the buttons that take a tap, and the log lines since the last command.
public class Shell
{
    readonly TextWriter output;
    int logShown;

    public Shell(TextWriter output) { this.output = output; }

    // The start: runs until the game waits for the player (buttons take a tap and the screen has
    // stayed the same for a second), printing each screen.
    public void Boot()
    {
        string last = null;
        float still = 0;
        for (float t = 0; t < 30 && (still < 1 || !Buttons().Any()); t += EngineHost.FrameTime)
        {
            EngineHost.Frame();
            string now = Screen();
            still = now == last ? still + EngineHost.FrameTime : 0;
            if (now != last) output.WriteLine(last = now);
        }
        PrintLog();
    }

    // Carries out one command; false when the program should end.
    public bool Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "quit":
                return false;
            case "click":
                if (!Click(arg)) output.WriteLine("No button named " + arg + " takes a tap now.");
                EngineHost.Run(0.1f);
                break;
            case "swipe":
                if (!Swipe(arg)) output.WriteLine("swipe up, down, left or right");
                EngineHost.Run(0.1f);
                break;
            case "tilt":
                float x;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) { output.WriteLine("tilt takes a number"); break; }
                EngineHost.SetAcceleration(new Vector3(x, -x, -1));
                EngineHost.Run(0.1f);
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key)) { output.WriteLine("No key " + arg); break; }
                EngineHost.PressKey(key);
                EngineHost.Run(0.1f);
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("wait takes seconds"); break; }
                EngineHost.Run(seconds);
                break;
            default:
                output.WriteLine("Commands: click NAME, swipe up|down|left|right, tilt X, key NAME, wait SECONDS, quit");
                return true;
        }
        output.WriteLine(Screen());
        PrintLog();
        return !Application.quitRequested;
    }

    // A tap: OnClick to the named object, only through its enabled BoxCollider, as NGUI's camera sends it.
    // A tap on a slider at a point along it (0 to 1) moves the slider there.
    public static bool Click(string name)
    {
        string[] words = name.Split(' ');
        GameObject target = Buttons().FirstOrDefault(b => b.name == words[0]);
        if (target == null) return false;
        float at;
        if (words.Length > 1 && target.GetComponent<UISlider>() != null && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out at))
            target.GetComponent<UISlider>().sliderValue = at;
        target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    // A swipe: a touch that begins, moves 30 points a frame for four frames that way, and ends.
    public static bool Swipe(string direction)
    {
        Vector2 step;
        switch (direction)
        {
            case "up": step = new Vector2(0, 30); break;
            case "down": step = new Vector2(0, -30); break;
            case "left": step = new Vector2(-30, 0); break;
            case "right": step = new Vector2(30, 0); break;
            default: return false;
        }
        EngineHost.SetTouches(new Touch(TouchPhase.Began, Vector2.zero));
        EngineHost.Frame();
        for (int i = 0; i < 4; i++)
        {
            EngineHost.SetTouches(new Touch(TouchPhase.Moved, step));
            EngineHost.Frame();
        }
        EngineHost.SetTouches(new Touch(TouchPhase.Ended, step));
        return true;
    }

    // The objects that take a tap now: active, with an enabled BoxCollider, under the UI camera anchor.
    public static IEnumerable<GameObject> Buttons()
    {
        return EngineHost.SceneObjects().Where(g => g.active && g.GetComponent<BoxCollider>() != null
            && g.GetComponent<BoxCollider>().enabled && g.transform.root.gameObject.tag == "UICameraAnchor"
            && g.GetComponents<MonoBehaviour>().Any(m => m is UISlider || m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null));
    }

    // The screens up, the text of the labels on screen, and the buttons that take a tap.
    public static string Screen()
    {
        GameObject anchor = GameObject.FindWithTag("UICameraAnchor");
        IEnumerable<string> screens = anchor == null ? new string[0]
            : anchor.GetComponentsInChildren<Transform>().Where(t => t.parent == anchor.transform).Select(t => t.name.Replace("(Clone)", ""));
        IEnumerable<string> labels = EngineHost.SceneObjects()
            .Select(g => g.GetComponent<UILabel>())
            .Where(l => l != null && l.enabled && l.gameObject.active && !string.IsNullOrEmpty(l.text) && l.color.a > 0)
            .Select(l => (l.name == "Label" ? "" : l.name + ": ") + l.text.Replace("\n", " "));
        return string.Join(", ", screens) + ": [" + string.Join(" | ", labels) + "]\n  buttons: " + string.Join(", ", Buttons().Select(b => b.name).Distinct());
    }

    void PrintLog()
    {
        for (; logShown < EngineHost.Log.Count; logShown++)
            output.WriteLine("  " + string.Join("\n  ", EngineHost.Log[logShown].Split('\n').Take(2)));
    }
}
