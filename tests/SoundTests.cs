/*
 * Tests check the audio sources on the main camera in the lobby and in a level. The first source
 * holds the looping music, and the second is the clipless source used for one-shot sounds. Play
 * helpers load the scenes and click buttons, and the tests check clip names, looping, volume,
 * pitch and the number of sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests
{
    static AudioSource[] Listener() { return Camera.main.GetComponents<AudioSource>(); }

    /// <summary>
    /// Checks that a source is looping, is playing, and has the expected clip and volume.
    /// </summary>
    static void Loop(AudioSource s, string clip, float volume)
    {
        Assert.Equal(clip, s.clip.name);
        Assert.True(s.loop && s.isPlaying);
        Assert.Equal(volume, s.volume);
    }

    [Fact]
    public void TheLobbyAndTheGameLoopTheirMusicAndALostLevelStopsOnlyTheGameMusic()
    {
        Play.Lobby();
        Loop(Listener()[0], "dating", 1);

        JF_GameCtrl game = Play.Level(0);
        AudioSource bgm = Listener()[0];
        Loop(bgm, "BGM", 1);
        // Losing the level is expected to stop the BGM loop, while the one-shot source keeps no
        // clip.
        game.SubPlayerHP(1000);
        Assert.False(bgm.isPlaying);
        AudioSource shot = Listener()[1];
        Assert.Null(shot.clip);
        // Restarting leaves two sources and the same source loops BGM again.
        Assert.True(Play.Click("RestartBtn"));
        Assert.Equal(2, Listener().Length);
        Loop(bgm, "BGM", 1);
    }

    [Fact]
    public void ASavedVolumeOfZeroMutesBothLoops()
    {
        // The volume is saved and the lobby reloaded so the saved 0 is read. The level started
        // from it is then muted too.
        Play.Lobby(0, false);
        PlayerPrefs.SetInt("AudioVolume", 0);
        SceneManager.LoadScene("Lobby_JF");
        Play.Wait(0.04f);
        Loop(Listener()[0], "dating", 0);
        Assert.True(Play.Click("Level0"));
        Play.Wait(0.1f);
        Loop(Listener()[0], "BGM", 0);
    }

    [Fact]
    public void OneShotsShareAClipLessSourceAndTheStopsKeepToTheirOwnSources()
    {
        Play.Lobby();
        AudioSource dating = Listener()[0];
        // PlaySound is expected to return 0.5 and set the shared source's pitch to 2. A later call
        // without a pitch puts it back to 1 and adds no source.
        Assert.Equal(0.5f, JF_SoundManager.PlaySound("win", 2f));
        AudioSource shot = Listener()[1];
        Assert.Null(shot.clip);
        Assert.Equal(2f, shot.pitch);
        JF_SoundManager.PlaySound("lose");
        Assert.Equal(2, Listener().Length);
        Assert.Equal(1f, shot.pitch);

        // Stopping the result sound or BGM leaves the lobby's dating loop playing; only stopping
        // "dating" by name stops it.
        JF_SoundManager.PauseJieSuanSound();
        JF_SoundManager.PauseSound("BGM");
        Assert.True(dating.isPlaying);
        JF_SoundManager.PauseSound("dating");
        Assert.False(dating.isPlaying);
    }

    [Fact]
    public void AMissingClipFallsBackToSound001WithAWarning()
    {
        Play.Lobby();
        AudioSource loop = null;
        // An unknown clip name logs a warning and falls back to sound_001, for both loop and
        // one-shot calls.
        Assert.Contains("Warning: Cont find audio clip!  :nope", Play.Logs(() => loop = JF_SoundManager.PlaySoundForLoop("nope")));
        Assert.Equal("sound_001", loop.clip.name);
        Assert.Contains("Warning: Cont find audio clip!  :nope", Play.Logs(() => Assert.Equal(0.5f, JF_SoundManager.PlaySound("nope"))));
        Assert.Equal("sound_001", Lobby_SoundManager.PlaySoundForLoop("nope").clip.name);
    }

    [Fact]
    public void TheLobbysOneShotsShareAClipLessSourceBesideTheLoopAndTakeTheStoppedOne()
    {
        Play.Lobby();
        Assert.True(Play.Click("BeginBtn"));
        Assert.Equal(2, Listener().Length);
        Lobby_SoundManager.PlaySound("click_UI");
        Assert.Equal(2, Listener().Length);
        // Once the loop source is destroyed, another click sound still leaves two sources on the
        // camera.
        Lobby_SoundManager.DestorySound(Listener()[0]);
        Lobby_SoundManager.PlaySound("click_UI");
        Assert.Equal(2, Listener().Length);
    }
}
