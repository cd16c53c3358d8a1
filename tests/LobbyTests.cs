/*
 * Drives the lobby scene through the Play helpers and checks what a player sees there: the
 * refused-entitlement notice, the start button that gives way to the level list, lock and unlock
 * sprites taken from the saved JF_MaxLevel, the move through the loading scene into the game,
 * language chosen from the UI culture, the gaze-drag log and preferences kept in a file. Every
 * test restarts the program through Play.Lobby or Program.Start, so what carries over between
 * tests is static game data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LobbyOpensBehindTheRefusedEntitlementWithTheStartButtonAndTheSavedLocks()
    {
        // With the defaults, firstVisit is true so the start button is shown, and maxLevel 0
        // writes no preference and skips the scene reload.
        Play.Lobby();
        Assert.False(JF_GameData.isAccredit);
        Assert.Contains("Text \"Your entitlement to this app could not be verified\"", Play.Show("ShowText"));
        // Play.Logs records each message as "type: text", so the expected entry is a Log-type
        // message raised within 1.2 seconds of the lobby opening.
        Assert.Contains("Log: OVRManager: platform global menu opened", Play.Logs(() => Play.Wait(1.2f)));
        Assert.NotNull(GameObject.Find("BeginBtn"));
        Assert.Null(GameObject.Find("LevelList"));

        // Click is true only when Program.Click wrote nothing to its output, which is how a found,
        // active button is told apart from a missing one.
        Assert.True(Play.Click("BeginBtn"));
        Assert.False(GameData.m_bIsShowBeginBtn);
        Assert.Null(GameObject.Find("BeginBtn"));
        // With nothing saved only level 0 is unlocked, and a locked level has no Number child.
        Assert.Contains("sprite=unlock", Play.Show("Level0"));
        Assert.Contains("sprite=lock", Play.Show("Level1"));
        Assert.Null(GameObject.Find("Level1/Number"));

        // The next visit opens the level list at once, with the saved maximum unlocked.
        Play.Lobby(3, false);
        // Play.Lobby(3, false) saves JF_MaxLevel 3 and reloads the lobby. Level3 is unlocked and
        // its number reads 4, one more than its index.
        Assert.Null(GameObject.Find("BeginBtn"));
        Assert.Contains("sprite=unlock", Play.Show("Level3"));
        Assert.Contains("Text \"4\"", Play.Show("Level3/Number"));
        Assert.Contains("sprite=lock", Play.Show("Level4"));
    }

    [Fact]
    public void PickingALevelLoadsTheGameAtThatLevelThroughTheLoadingScene()
    {
        Play.Lobby(2, false);
        Assert.True(Play.Click("Level2"));
        // A single frame is enough to reach the loading scene, and GameData.ScenesName names the
        // scene it will hand over to.
        EngineHost.Step();
        Assert.Equal("ScenesLoading", SceneManager.GetActiveScene().name);
        Assert.Equal("JF_Game", GameData.ScenesName);
        Play.Wait(0.1f);
        Assert.Equal("JF_Game", SceneManager.GetActiveScene().name);
        Assert.Equal(2, JF_GameData.SELECT_LEVEL);
        Assert.True(JF_GameData.GAME_START);
    }

    [Fact]
    public void ALockedLevelOrASecondPickInTheSameFrameIsIgnored()
    {
        Play.Lobby(1, false);
        // SELECT_LEVEL is cleared first so that a pick of the locked Level2 would show up as a
        // change.
        JF_GameData.SELECT_LEVEL = 0;
        Assert.True(Play.Click("Level2"));
        Play.Wait(0.1f);
        Assert.Equal("Lobby_JF", SceneManager.GetActiveScene().name);
        Assert.Equal(0, JF_GameData.SELECT_LEVEL);

        // The two clicks come with no frame between them. Only the first pick counts, so
        // SELECT_LEVEL stays 1 and is not 0.
        Assert.True(Play.Click("Level1"));
        Assert.True(Play.Click("Level0"));
        Assert.Equal(1, JF_GameData.SELECT_LEVEL);
    }

    [Fact]
    public void TheBackButtonDoesNothingWhileTheEntitlementIsRefused()
    {
        Play.Lobby();
        // Waiting past the 1.2 s menu message keeps it out of the capture below, so only the
        // Cancel button could add logs.
        Play.Wait(1.3f);
        Assert.Empty(Play.Logs(() =>
        {
            // A one-second hold and then a 0.2 s tap are both expected to log nothing.
            EngineHost.SetButton("Cancel", true);
            Play.Wait(1f);
            EngineHost.SetButton("Cancel", false);
            Play.Wait(0.1f);
            EngineHost.SetButton("Cancel", true);
            Play.Wait(0.2f);
            EngineHost.SetButton("Cancel", false);
            Play.Wait(0.1f);
        }));
    }

    [Theory]
    [InlineData("zh-CN", "zh", "title_zh", "begin_zh", "未能验证您对本应用的使用权")]
    [InlineData("fr-FR", "en", "title_en", "begin_en", "Your entitlement to this app could not be verified")]
    public void TextAndImagesFollowTheSystemLanguage(string culture, string language, string title, string begin, string notice)
    {
        // The UI culture is process-wide state, so it is put back in finally for the tests that
        // follow.
        CultureInfo before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Play.Lobby();
            Assert.Equal(language, GameData.LANGUAGE);
            Assert.Contains("sprite=" + begin, Play.Show("BeginBtn"));
            Assert.Contains("Text \"" + notice + "\"", Play.Show("ShowText"));
            Play.Click("BeginBtn");
            // The title image is checked 0.04 s after the click, once the level list has been
            // built.
            Play.Wait(0.04f);
            Assert.Contains("sprite=" + title, Play.Show("Title"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public void ALevelButtonLogsHowFarTheGazeMovedBetweenPointerDownAndDrop()
    {
        Play.Lobby(0, false);
        LobbyButton button = Play.Find<LobbyButton>("Level0");
        Program.Command("down Level0", null);
        Program.Command("yaw 10", null);
        List<string> logs = Play.Logs(() => Program.Command("drop Level0", null));

        // The camera sits at the origin looking along +z; the lobby canvas stands 3 units ahead.
        Assert.Equal(new Vector3(0, 0, 3), button.m_StartDrag);
        Assert.Equal(new Vector3(3 * (float)Math.Tan(10 * Mathf.Deg2Rad), 0, 3), button.m_EndDrag);
        // The single log line is the float distance in its default text form.
        Assert.Equal("Log: " + Vector3.Distance(button.m_StartDrag, button.m_EndDrag), logs.Single());
    }

    [Fact]
    public void ProgressIsKeptInThePreferencesFileFromOneStartToTheNext()
    {
        // A unique temporary file keeps this test's preferences apart from any other run.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        try
        {
            GameData.m_bIsShowBeginBtn = false;
            // Starting twice with the same file shows that the 2 written between the starts is
            // read back. Program.Start() with no file then starts with empty preferences, so
            // Level2 is locked again.
            Program.Start("Lobby_JF", file);
            PlayerPrefs.SetInt("JF_MaxLevel", 2);
            Program.Start("Lobby_JF", file);
            Assert.Contains("sprite=unlock", Play.Show("Level2"));
            Program.Start();
            Assert.Contains("sprite=lock", Play.Show("Level2"));
            // The file holds one tab-separated line of name, type and value.
            Assert.Equal("JF_MaxLevel\tint\t2", File.ReadAllText(file).Trim());
        }
        finally
        {
            File.Delete(file);
        }
    }
}
