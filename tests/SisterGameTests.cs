using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using G = GameData_OutLow;

public class SisterGameTests
{
    static GameObject Child(string path, GameObject parent)
    {
        foreach (string name in path.Split('/'))
        {
            Transform t = parent.transform.Find(name);
            if (t == null) (t = new GameObject(name).transform).SetParent(parent.transform, false);
            parent = t.gameObject;
        }
        return parent;
    }

    // The sister game's level UI, built inactive then activated as a scene load does.
    static UISlcLevelCtrl Build(int volume = -1)
    {
        Program.Start();
        if (volume >= 0) PlayerPrefs.SetInt("AudioVolume", volume);
        GameObject root = new GameObject("UISelectLevel");
        root.SetActive(false);
        UISlcLevelCtrl ui = root.AddComponent<UISlcLevelCtrl>();
        foreach (string name in "BrokenScreen/Crack AccountScrn/Defaut AccountScrn/Win Star NextLevelBtn QuitGameBtn AgainBtn".Split(' ')) Child("Panel/" + name, root);
        Child("Panel/ShowLevel", root).AddComponent<Image>();
        for (int i = 0; i < 5; i++)
        {
            Child("Panel/AccountScrn/ScoreParent/" + i, root).AddComponent<Image>();
            Child("Integral/JiFens/" + i, root).AddComponent<Image>();
        }
        ui.imgScores = Enumerable.Range(0, 10).Select(i => new Sprite("num" + i)).ToArray();
        ui._audioClip = new[] { "sound_005", "sound_001", "win" }.Select(n => Resources.Load<AudioClip>("Holo_Sound/" + n)).ToArray();
        ui.audioSource = root.AddComponent<AudioSource>();
        ui.audioSource.volume = 0.5f;
        AudioSource music = Child("Music", root).AddComponent<AudioSource>();
        music.enabled = volume < 0;
        typeof(UISlcLevelCtrl).GetField("m_audioBgMusic", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, music);
        ui.m_cPlayerCtrl = new GameObject("Player").AddComponent<PlayerCtrl_OutLow>();
        ui.m_cPlayerCtrl.m_audioWalk = ui.m_cPlayerCtrl.gameObject.AddComponent<AudioSource>();
        new GameObject("Monsters").AddComponent<MonstersController>();
        root.SetActive(true);
        EngineHost.Step();
        return ui;
    }

    // A row of five digit images, "-" for a hidden one.
    static string Digits(string row)
    {
        Transform t = GameObject.Find("UISelectLevel").transform.Find(row);
        return string.Concat(Enumerable.Range(0, 5).Select(i => t.GetChild(i).GetComponent<Image>())
            .Select(i => i.gameObject.activeSelf ? i.sprite.name.Substring(3) : "-"));
    }

    static bool Shown(string name) { return GameObject.Find("UISelectLevel/Panel/" + name) != null; }

    static GameObject Monster()
    {
        GameObject monster = new GameObject("Monster");
        MonstersController.Instance.m_listMonstersCtrl.Add(monster);
        return monster;
    }

    [Fact]
    public void TheScoreShowsFromItsFirstNonZeroDigitAndStopsAt99999()
    {
        UISlcLevelCtrl ui = Build();
        Assert.Equal("----0", Digits("Integral/JiFens"));
        Assert.False(Shown("AccountScrn"));
        ui.ReceiveScoreCg(300);
        ui.ReceiveScoreCg(5);
        Assert.Equal("--305", Digits("Integral/JiFens"));
        ui.ReceiveScoreCg(99800);
        Assert.Equal("99999", Digits("Integral/JiFens"));
    }

    [Theory]
    [InlineData(true, "AccountScrn/Win", "NextLevelBtn", "AccountScrn/Defaut", "QuitGameBtn")]
    [InlineData(false, "AccountScrn/Defaut", "QuitGameBtn", "AccountScrn/Win", "NextLevelBtn")]
    public void TheEndPanelShowsWinOrLoseWithTheScore(bool win, string panel, string button, string otherPanel, string otherButton)
    {
        UISlcLevelCtrl ui = Build();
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
        GameObject monster = Monster();
        AudioSource walk = ui.m_cPlayerCtrl.m_audioWalk;
        walk.clip = ui._audioClip[2];
        walk.Play();
        G.CurGameLevel = 4;
        G.MonsterInitWavesAtLevel[3] = 7;
        G.m_dwPlayerHP = 30;
        G.npcWaves = G.m_currMoveIndex = G.m_wDoorIndex = 2;
        G.m_currGameProcess = eGameProcess.Battle;
        ui.ReceiveScoreCg(305);
        ui.ShowWinOrDefaut(true);
        try
        {
            ui.SetAgainBegin();
            EngineHost.Step();
        }
        finally
        {
            G.MonsterInitWavesAtLevel[3] = 3;
        }
        Assert.False(Shown("AccountScrn") || Shown("AgainBtn") || walk.isPlaying);
        Assert.True(monster == null);
        Assert.Empty(MonstersController.Instance.m_listMonstersCtrl);
        Assert.Equal(3, G.CurGameLevel);
        Assert.Equal(7, G.monsterWaves);
        Assert.Equal(0, G.npcWaves + G.m_currMoveIndex + G.m_wDoorIndex);
        Assert.Equal(eGameProcess.CreateMonster, G.m_currGameProcess);
        Assert.Equal(100f, G.m_dwPlayerHP);
        ui.ReceiveScoreCg(5);
        Assert.Equal("----5", Digits("Integral/JiFens"));
    }

    [Fact]
    public void RetryingAtZeroHpOnlyPauses()
    {
        UISlcLevelCtrl ui = Build();
        GameObject monster = Monster();
        G.CurGameLevel = 4;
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
        EffectController.Instance = new GameObject("Effects").AddComponent<EffectController>();
        MainUICtrl.Instance = new GameObject("MainUI").AddComponent<MainUICtrl>();
        Assert.Same(ui, UISlcLevelCtrl.Getinstance());
        ui.ReBankHall();
        Assert.True(EffectController.Instance is null && MainUICtrl.Instance is null && UISlcLevelCtrl.m_instance is null);
        Assert.Equal("sound_005", ui.audioSource.clip.name);
        EngineHost.Step();
        Assert.Equal("ScenesLoading", SceneManager.GetActiveScene().name);
        Play.Wait(0.1f);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("LobbyCanvas"));
    }
}
