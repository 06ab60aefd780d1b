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
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Scene.Load();
        new Shell(TextWriter.Null).Boot();
    }

    // The first object of the scene with that name.
    public static GameObject Find(string name)
    {
        return EngineHost.SceneObjects().First(g => g.name == name);
    }

    // A tap on a button that takes one now, then a moment for the game to answer.
    public static void Click(string name)
    {
        Assert.True(Shell.Click(name), "no button " + name + " takes a tap");
        EngineHost.Run(0.1f);
    }
}
