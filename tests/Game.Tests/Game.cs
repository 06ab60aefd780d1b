using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game as a player starts it: the example's scene, run to the main menu, and taps through its shell.
static class Game
{
    // A new start: a fresh world and no progress, the scene loaded and run until the main menu.
    public static void Start()
    {
        // The prefs are wiped after the engine reset and before the scene loads, so whatever the
        // scene reads at start is a fresh player's, never an earlier test's.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Scene.Load();
        // The shell's own output goes to TextWriter.Null; only its boot to the main menu matters
        // here.
        new Shell(TextWriter.Null).Boot();
    }

    // The first object of the scene with that name.
    public static GameObject Find(string name)
    {
        // First throws InvalidOperationException when no object has that name, so a renamed object
        // fails the test here.
        return EngineHost.SceneObjects().First(g => g.name == name);
    }

    // A new start of the program: the example as its own process, with the commands on its input,
    // the settings in its environment; what it printed, which must hold no error.
    public static string RunExample(string commands, params string[] settings)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        // Settings are name, value pairs; an odd last name without a value is ignored.
        for (int i = 0; i + 1 < settings.Length; i += 2) start.Environment[settings[i]] = settings[i + 1];
        using (Process program = Process.Start(start))
        {
            // Closing input ends the commands. The output is read to its end before WaitForExit,
            // so a full output pipe cannot leave the program waiting on the test.
            program.StandardInput.Write(commands);
            program.StandardInput.Close();
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            Assert.Equal(0, program.ExitCode);
            Assert.DoesNotContain("  Error: ", output);
            Assert.DoesNotContain("  Exception: ", output);
            return output;
        }
    }

    // Progress as a new start reads it from the file the program saves to (written first when a value is given).
    public static int SavedInt(string file, string key, int? set = null)
    {
        // The prefs point at the file only while it is read or written, then go back to the
        // default store and reload, so later tests never write into it.
        System.Environment.SetEnvironmentVariable("GAME_PREFS_FILE", file);
        PlayerPrefs.Reload();
        if (set.HasValue) { PlayerPrefs.SetInt(key, set.Value); PlayerPrefs.Save(); }
        // A key the file does not hold gives -100, which no test expects.
        int value = PlayerPrefs.GetInt(key, -100);
        System.Environment.SetEnvironmentVariable("GAME_PREFS_FILE", null);
        PlayerPrefs.Reload();
        return value;
    }

    // A tap on a button that takes one now, then a moment for the game to answer.
    public static void Click(string name)
    {
        Assert.True(Shell.Click(name), "no button " + name + " takes a tap");
        // A tenth of a second is enough for the tapped screen to open or close.
        EngineHost.Run(0.1f);
    }
}
