/*
 * Covers the result screen that ends a level: winning by outlasting level 0, the saved maximum
 * level, and the Next, Restart and Back buttons with what each resets or loads. Shown and Digits
 * read the result canvas clone by path. Each test enters a level with Play.Level and reaches the
 * screen through the game's own end, a direct JF_ResultUIManager.ShowResult call, or SubPlayerHP
 * emptying the player's health.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden part counts as not shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find("JF_ResultCanvas(Clone)/" + name) != null; }

    static string Digits()
    {
        string digits = "";
        // The six digit images are read left to right, each sprite name giving its digit after its
        // first three characters, so a score of 250 reads "000250".
        for (int i = 0; i < 6; i++) digits += Play.Find<Image>("JF_ResultCanvas(Clone)/Score/Score" + i).sprite.name.Substring(3);
        return digits;
    }

    [Fact]
    public void WaitingOutLevel0WinsItCountsUpTheScoreAndUnlocksLevel1()
    {
        JF_GameCtrl game = Play.Level(0);
        // GAME_START turning false marks the end of the level, and 25 s is long enough for level 0
        // to run out.
        Assert.True(Play.Until(() => !JF_GameData.GAME_START, 25));
        Assert.True(Shown("Win"));
        Assert.False(Shown("Fail"));
        Assert.True(Shown("NextBtn"));
        Assert.Equal(250, game.m_wScore);
        Assert.Equal(1, PlayerPrefs.GetInt("JF_MaxLevel"));
        // Two seconds lets the score count up to its final digits.
        Play.Wait(2);
        Assert.Equal("000250", Digits());

        // A hit after the win does not turn it into a loss.
        float hp = game.m_dwPlayerHp;
        // Once the win is shown, SubPlayerHP leaves the player's HP as it was.
        game.SubPlayerHP(1000);
        Assert.Equal(hp, game.m_dwPlayerHp);
        Assert.True(Shown("Win"));
        Assert.False(Shown("Fail"));
    }

    [Fact]
    public void TheSavedMaxLevelOnlyRisesAndWinningLevel11OffersNoNext()
    {
        Play.Level(3);
        // Winning while SELECT_LEVEL is 1 leaves the saved 3 unchanged.
        JF_GameData.SELECT_LEVEL = 1;
        JF_ResultUIManager.Instance.ShowResult(true, 0);
        Assert.True(Shown("NextBtn"));
        Assert.Equal(3, PlayerPrefs.GetInt("JF_MaxLevel"));

        // Winning level 11 keeps 11 as the saved maximum and shows no Next button.
        Play.Level(11);
        JF_ResultUIManager.Instance.ShowResult(true, 0);
        Assert.True(Shown("Win"));
        Assert.False(Shown("NextBtn"));
        Assert.Equal(11, PlayerPrefs.GetInt("JF_MaxLevel"));
    }

    [Fact]
    public void NextStartsTheFollowingLevelOnItsMapWithItsHp()
    {
        JF_GameCtrl game = Play.Level(0);
        // Waiting for wave 1 puts the level part-way through, so Next must reset the score, the
        // wave and the craft.
        Assert.True(Play.Until(() => game.m_wWave == 1, 12));
        JF_ResultUIManager.Instance.ShowResult(true, game.m_wScore);
        Assert.True(Play.Click("NextBtn"));
        Assert.Equal(1, JF_GameData.SELECT_LEVEL);
        Assert.True(JF_GameData.GAME_START);
        Assert.Null(GameObject.Find("JF_ResultCanvas(Clone)"));
        Assert.Equal(JF_MapType.star, JF_GameData.m_eMayType);
        Assert.Equal(6, Play.All<Transform>().Count(t => t.name == "Mod_Mars0(Clone)"));
        Assert.Equal(0, game.m_wScore);
        Assert.Equal(0, game.m_wWave);
        // The three craft of level 0 come back as level 1's first wave, at level 1's HP.
        Assert.Equal(new[] { 36, 48, 60 }, Play.All<JF_MonsterCtrl>().OrderBy(m => m.name).Select(m => (int)System.Math.Round(m.m_dwHp)));
        Assert.Equal(new Vector3(0, 99, 35), Play.Find<Transform>("monster0(Clone)").position);
        Assert.Equal(3, game.m_cRadarCtrl.m_dicPoint.Count);
    }

    [Fact]
    public void RestartReplaysTheSameLevelWithFullHpNoScoreAndTheFirstBullet()
    {
        JF_GameCtrl game = Play.Level(1);
        // Waiting until the bullet kind changes gives Restart a changed value to reset.
        Assert.True(Play.Until(() => game.m_eBulletCate != PlayerBulletCate.bRedPoint, 10));
        Assert.NotEqual(0, game.m_wScore);
        // Taking the player's whole HP forces the fail screen, and a loss leaves the saved maximum
        // at 1.
        game.SubPlayerHP(game.m_dwPlayerHp);
        Assert.True(Shown("Fail"));
        Assert.Equal(1, PlayerPrefs.GetInt("JF_MaxLevel"));

        Assert.True(Play.Click("RestartBtn"));
        Assert.Null(GameObject.Find("JF_ResultCanvas(Clone)"));
        Assert.Equal(1, JF_GameData.SELECT_LEVEL);
        Assert.True(JF_GameData.GAME_START);
        // After Restart the level begins again with 100 HP, no score and no prop counter, the
        // red-point bullet, an attack of 10 and a red emission on the player.
        Assert.Equal(100, game.m_dwPlayerHp);
        Assert.Equal(0, game.m_wScore);
        Assert.Equal(0, JF_GameData.BornPropTempValue);
        Assert.Equal(PlayerBulletCate.bRedPoint, game.m_eBulletCate);
        Assert.Equal(10, game.m_dwAttack);
        Assert.Contains("_Emission=RGBA(0.900, 0.000, 0.000, 1.000)", Play.Show("Player"));
        Assert.Equal(new[] { 36, 48, 60 }, Play.All<JF_MonsterCtrl>().OrderBy(m => m.name).Select(m => (int)System.Math.Round(m.m_dwHp)));
        Assert.Equal(new Vector3(0, 99, 35), Play.Find<Transform>("monster0(Clone)").position);
        Assert.Equal(3, game.m_cRadarCtrl.m_dicPoint.Count);
    }

    [Fact]
    public void RestartAfterLosingToTheBossPutsItsBarAway()
    {
        JF_GameCtrl game = Play.Level(1);
        // Hiding every craft and calling SubMonsterNum twice moves through two waves to the boss.
        for (int wave = 0; wave < 2; wave++)
        {
            foreach (JF_MonsterCtrl craft in Play.All<JF_MonsterCtrl>()) craft.gameObject.SetActive(false);
            game.SubMonsterNum();
        }
        Play.Wait(0.1f);
        Assert.NotNull(GameObject.Find("GameCanvas/BossHp"));
        game.SubPlayerHP(game.m_dwPlayerHp);
        Assert.True(Play.Click("RestartBtn"));
        // After Restart the bar's path no longer finds an active object.
        Assert.Null(GameObject.Find("GameCanvas/BossHp"));
    }

    [Fact]
    public void BackGoesThroughTheLoadingSceneToTheLobbyAndALevelCanBePlayedAgain()
    {
        Play.Level(0);
        JF_ResultUIManager.Instance.ShowResult(false, 0);
        Assert.True(Play.Click("BackBtn"));
        // One frame reaches the loading scene, and 0.1 s more reaches the lobby.
        EngineHost.Step();
        Assert.Equal("ScenesLoading", SceneManager.GetActiveScene().name);
        Play.Wait(0.1f);
        Assert.Equal("Lobby_JF", SceneManager.GetActiveScene().name);

        Assert.True(Play.Click("Level0"));
        Play.Wait(0.1f);
        JF_GameCtrl game = Play.Find<JF_GameCtrl>("GameCtrl");
        Assert.True(JF_GameData.GAME_START);
        // In a freshly started level, 100 damage is enough to bring up the fail screen.
        game.SubPlayerHP(100);
        Assert.True(Shown("Fail"));
    }
}
