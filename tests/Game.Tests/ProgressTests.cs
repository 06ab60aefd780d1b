/*
 * Saves a few PlayerInfo values through PlayerPrefs into a temporary file and checks that they are
 * read back from that file after Reload drops the in-memory copy, as a restart would.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void PlayerInfoSurvivesARestart()
    {
        EngineHost.Reset();
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("GAME_PREFS_FILE", file);
        try
        {
            PlayerPrefs.Reload();
            PlayerInfo.Instance.CurrentCoins = 1234;
            PlayerInfo.Instance.MagnetLevel = 3;
            PlayerInfo.Instance.MusicVolumeLevel = 0.25f;
            PlayerInfo.Instance.Save();

            PlayerPrefs.Reload();

            Assert.Equal(1234, PlayerInfo.Instance.CurrentCoins);
            Assert.Equal(3, PlayerInfo.Instance.MagnetLevel);
            Assert.Equal(0.25f, PlayerInfo.Instance.MusicVolumeLevel);
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            // Clearing the variable and reloading keeps later tests from reading or writing this
            // file.
            Environment.SetEnvironmentVariable("GAME_PREFS_FILE", null);
            File.Delete(file);
            PlayerPrefs.Reload();
        }
    }
}
