/*
 * Tests drive the OutLow level UI (UISlcLevelCtrl) and the shared static game state reached
 * through G, and they check results through the scene's objects. Build starts the scene and
 * returns its controller. Digits and Shown read what the player would see. Several tests write
 * fields on G, so their expected values depend on the state each test sets up before it acts. The
 * last test calls methods through Program's "call" command and compares the printed text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using G = GameData_OutLow;

public class SisterGameTests
{
    // The example's sister-game scene; a saved volume is set before it loads again.
    static UISlcLevelCtrl Build(int volume = -1)
    {
        Program.Start("OutLow");
        // A negative volume skips saving, so the scene loads with whatever volume is already
        // saved. Otherwise the value is saved before the reload so the freshly loaded scene reads
        // it.
        if (volume >= 0)
        {
            PlayerPrefs.SetInt("AudioVolume", volume);
            SceneManager.LoadScene("OutLow");
            Play.Wait(0.04f);
        }
        return Play.Find<UISlcLevelCtrl>("UISelectLevel");
    }

    // A row of five digit images, "-" for a hidden one.
    static string Digits(string row)
    {
        Transform t = GameObject.Find("UISelectLevel").transform.Find(row);
        // Each shown digit is its sprite name minus the first three characters. An inactive image
        // becomes "-", so a score of 305 reads "--305".
        return string.Concat(Enumerable.Range(0, 5).Select(i => t.GetChild(i).GetComponent<Image>())
            .Select(i => i.gameObject.activeSelf ? i.sprite.name.Substring(3) : "-"));
    }

    static bool Shown(string name) { return GameObject.Find("UISelectLevel/Panel/" + name) != null; }

    [Fact]
    public void TheScoreShowsFromItsFirstNonZeroDigitAndStopsAt99999()
    {
        UISlcLevelCtrl ui = Build();
        Assert.Equal("----0", Digits("Integral/JiFens"));
        Assert.False(Shown("AccountScrn"));
        // Scores add up: 300 then 5 give 305.
        ui.ReceiveScoreCg(300);
        ui.ReceiveScoreCg(5);
        Assert.Equal("--305", Digits("Integral/JiFens"));
        // 305 + 99800 = 100105, which is more than five digits can show, so the row is expected to
        // read 99999.
        ui.ReceiveScoreCg(99800);
        Assert.Equal("99999", Digits("Integral/JiFens"));
    }

    [Theory]
    [InlineData(true, "AccountScrn/Win", "NextLevelBtn", "AccountScrn/Defaut", "QuitGameBtn")]
    [InlineData(false, "AccountScrn/Defaut", "QuitGameBtn", "AccountScrn/Win", "NextLevelBtn")]
    public void TheEndPanelShowsWinOrLoseWithTheScore(bool win, string panel, string button, string otherPanel, string otherButton)
    {
        UISlcLevelCtrl ui = Build();
        // The star is made visible first, so the later check that Star is hidden shows the end
        // panel hides it.
        ui.m_trsStar.gameObject.SetActive(true);
        ui.ReceiveScoreCg(305);
        ui.ShowWinOrDefaut(win);
        Assert.True(Shown(panel) && Shown(button) && Shown("AgainBtn"));
        Assert.False(Shown(otherPanel) || Shown(otherButton) || Shown("Star"));
        Assert.Equal("--305", Digits("Panel/AccountScrn/ScoreParent"));
    }

    [Fact]
    public void RetryingWithHpLeftResetsTheLevelAndRestoresThePlayer()
    {
        UISlcLevelCtrl ui = Build();
        GameObject monster = GameObject.Find("Monsters/Monster0");
        AudioSource walk = ui.m_cPlayerCtrl.m_audioWalk;
        // The walk source is set playing so the retry can be shown to stop it.
        walk.clip = ui._audioClip[2];
        walk.Play();
        G.CurGameLevel = 4;
        // The test starts at level 4 and expects level 3 afterwards, with monsterWaves taken from
        // index 3 of the table. Setting that entry to 7 makes the copy visible.
        G.MonsterInitWavesAtLevel[3] = 7;
        G.m_dwPlayerHP = 30;
        G.npcWaves = G.m_currMoveIndex = G.m_wDoorIndex = 2;
        G.m_currGameProcess = eGameProcess.Battle;
        ui.ReceiveScoreCg(305);
        ui.ShowWinOrDefaut(true);
        try
        {
            ui.SetAgainBegin();
            // One engine step lets the retry's destroyed objects go away before they are checked.
            EngineHost.Step();
        }
        finally
        {
            // The table is shared static state, so 3 is written back even if the retry throws.
            G.MonsterInitWavesAtLevel[3] = 3;
        }
        Assert.False(Shown("AccountScrn") || Shown("AgainBtn") || walk.isPlaying);
        // A destroyed Unity object compares equal to null, so this tests that the monster was
        // destroyed.
        Assert.True(monster == null);
        Assert.Empty(MonstersController.Instance.m_listMonstersCtrl);
        Assert.Equal(3, G.CurGameLevel);
        Assert.Equal(7, G.monsterWaves);
        Assert.Equal(0, G.npcWaves + G.m_currMoveIndex + G.m_wDoorIndex);
        Assert.Equal(eGameProcess.CreateMonster, G.m_currGameProcess);
        Assert.Equal(100f, G.m_dwPlayerHP);
        // The retry reset the score, so adding 5 shows only "----5".
        ui.ReceiveScoreCg(5);
        Assert.Equal("----5", Digits("Integral/JiFens"));
    }

    [Fact]
    public void RetryingAtZeroHpOnlyPauses()
    {
        UISlcLevelCtrl ui = Build();
        GameObject monster = GameObject.Find("Monsters/Monster0");
        G.CurGameLevel = 4;
        // With no HP left, the retry is expected only to pause: the panel, monster, level and HP
        // all stay as they were.
        G.m_dwPlayerHP = 0;
        G.isPauseGame = false;
        ui.ShowWinOrDefaut(false);
        ui.SetAgainBegin();
        EngineHost.Step();
        Assert.True(G.isPauseGame && Shown("AccountScrn") && monster != null);
        Assert.Equal(4, G.CurGameLevel);
        Assert.Equal(0f, G.m_dwPlayerHP);
    }

    [Theory]
    [InlineData(12, true)]
    [InlineData(13, false)]
    public void NextLevelPausesUpToLevel12(int level, bool paused)
    {
        UISlcLevelCtrl ui = Build();
        G.CurGameLevel = level;
        G.isPauseGame = false;
        ui.SetNextLevel();
        Assert.Equal(paused, G.isPauseGame);
    }

    [Theory]
    [InlineData(-1, 1f)]
    [InlineData(0, 0f)]
    public void TheLevelUiIsMutedOnlyByASavedVolumeOfZero(int saved, float volume)
    {
        UISlcLevelCtrl ui = Build(saved);
        Assert.Equal(volume, ui.audioSource.volume);
        Assert.Equal(volume == 1f, Play.Find<AudioSource>("UISelectLevel/Music").enabled);
    }

    [Fact]
    public void BackToTheLobbyForgetsTheSceneInstancesAndGoesThroughTheLoadingScene()
    {
        UISlcLevelCtrl ui = Build();
        // Instances are set beforehand so the test can show that ReBankHall clears them.
        EffectController.Instance = new GameObject("Effects").AddComponent<EffectController>();
        MainUICtrl.Instance = new GameObject("MainUI").AddComponent<MainUICtrl>();
        Assert.Same(ui, UISlcLevelCtrl.Getinstance());
        ui.ReBankHall();
        Assert.True(EffectController.Instance is null && MainUICtrl.Instance is null && UISlcLevelCtrl.m_instance is null);
        Assert.Equal("sound_005", ui.audioSource.clip.name);
        // The loading scene is active after one step, and Lobby only after waiting.
        EngineHost.Step();
        Assert.Equal("ScenesLoading", SceneManager.GetActiveScene().name);
        Play.Wait(0.1f);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("LobbyCanvas"));
    }

    static string Call(string line)
    {
        StringWriter output = new StringWriter();
        Program.Command("call " + line, output);
        // Newlines are normalised so the expected strings hold on any platform.
        return output.ToString().Replace(Environment.NewLine, "\n");
    }

    [Fact]
    public void CallRunsAPublicMethodOnAnObjectOrAClassAndPrintsWhatItReturns()
    {
        Build();
        // Methods that return nothing print nothing.
        Assert.Equal("", Call("UISelectLevel ReceiveScoreCg 305") + Call("UISelectLevel ShowWinOrDefaut true") + Call("UISelectLevel SetNextLevel"));
        Assert.Equal("--305", Digits("Panel/AccountScrn/ScoreParent"));
        // After these calls, the UI object's AudioSource plays sound_005 once at volume 1.
        Assert.Contains("AudioSource clip=sound_005 playing=True loop=False volume=1", Play.Show("UISelectLevel"));
        // A returned object prints as its type name followed by some of its fields.
        Assert.Equal("MonsterInfo m_dwWaves=2 m_bType=2\n", Call("CoreStaticDataManager GetNpcInfoByWaves 2"));
        Assert.Equal("WeaponInfo m_dwWeaponID=2\n", Call("CoreStaticDataManager GetWeaponInfoByID 2"));
        Assert.Equal("0.5\n", Call("JF_SoundManager PlaySound win"));
        // "volume 0" is expected to save 0 as AudioVolume.
        Call("Lobby_SoundManager volume 0");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioVolume"));
        // An unknown method, an argument that does not parse, or an unknown target each print "no
        // <method> taking <n> arguments on <target>".
        Assert.Equal("no Nope taking 1 arguments on Lobby_SoundManager\n", Call("Lobby_SoundManager Nope 1"));
        Assert.Equal("no ReceiveScoreCg taking 1 arguments on UISelectLevel\n", Call("UISelectLevel ReceiveScoreCg x"));
        Assert.StartsWith("no X taking 0 arguments on Nope\n", Call("Nope X"));
        // A minus sign reaches int.Parse: the exception is logged and the next call still runs.
        Assert.StartsWith("Exception: System.FormatException", Play.Logs(() => Call("UISelectLevel SetScore -5")).Single());
        // The earlier 305 is still counted, so adding 1 gives --306.
        Assert.Equal("", Call("UISelectLevel ReceiveScoreCg 1"));
        Assert.Equal("--306", Digits("Integral/JiFens"));
    }
}
