using System;
using UnityEngine;

// The start: builds the scene, runs it to the main menu and reads commands until quit or end of input.
public static class Program
{
    public static int Main(string[] args)
    {
        EngineHost.EchoLog = false;
        Scene.Load();
        Shell shell = new Shell(Console.Out);
        shell.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && shell.Do(line)) { }
        PlayerPrefs.Save();   // as Unity writes the preferences when the application quits
        return 0;
    }
}
