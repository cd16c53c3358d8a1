/*
 * Plays whole levels through the Play helpers, Program.Yaw and EngineHost.Step, and checks what a
 * player would meet. It covers how the map, terrain chunks and first wave are laid out and scaled
 * by level, how a head turn moves the craft, how kills feed the score, radar and power-up drop
 * counter, how waves end and restart, how enemy fire and rams lose a level, and how tips and
 * power-ups behave. Each test starts its own level with Play.Level, and crafts are reached by
 * their clone names.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Crafts are found by clone name, monster0(Clone) upward; in the level test, sorting them by
    /// name gives ids 1, 2 and 3 in that order.
    /// </summary>
    static JF_MonsterCtrl Craft(int i) { return Play.Find<JF_MonsterCtrl>("monster" + i + "(Clone)"); }

    [Theory]
    [InlineData(2, JF_MapType.city, "Mod_FutureCity", 4, 6)]
    [InlineData(3, JF_MapType.star, "Mod_Mars", 5, 7)]
    public void ALevelStartsOnItsMapWithItsFirstWaveScaledByTheLevel(int level, JF_MapType map, string terrain, int min, int max)
    {
        JF_GameCtrl game = Play.Level(level);
        Assert.Equal(map, JF_GameData.m_eMayType);
        Assert.Equal(new Vector3(0, 99, 5), game.m_trsPlayer.position);

        // Six terrain chunks 100 apart, each scattering its own ornaments over its length.
        Transform[] chunks = Play.All<Transform>().Where(t => t.name == terrain + "0(Clone)").OrderBy(t => t.position.z).ToArray();
        Assert.Equal(new float[] { 0, 100, 200, 300, 400, 500 }, chunks.Select(t => t.position.z));
        int ornaments = 0;
        foreach (Transform chunk in chunks)
        {
            Transform scatter = chunk.Find("OrementCreat");
            Assert.InRange(scatter.childCount, min, max);
            for (int i = 0; i < scatter.childCount; i++)
            {
                Transform o = scatter.GetChild(i);
                Assert.Matches(terrain + "[123]\\(Clone\\)", o.name);
                Assert.InRange(o.position.z, chunk.position.z, chunk.position.z + 100);
                ornaments++;
            }
        }
        // Every transform whose name starts with Mod_ must be a chunk or one of its ornaments, so
        // nothing else in the scene may use that prefix.
        Assert.Equal(6 + ornaments, Play.All<Transform>().Count(t => t.name.StartsWith("Mod_")));

        // Rows 1-3 of the level's wave 0: ids 1, 2, 3 (base HP 30, 40, 50; attack 5, 5, 8; +20 % / +10 % a level).
        JF_MonsterCtrl[] wave = Play.All<JF_MonsterCtrl>().OrderBy(m => m.name).ToArray();
        int[] hp = { 30, 40, 50 }, attack = { 5, 5, 8 };
        Assert.Equal(3, wave.Length);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i + 1, wave[i].m_cMonsterInfo.m_byId);
            // For example, at level 3, id 3 has 50 x 1.6 = 80 HP and 8 x 1.3 = 10.4 attack.
            Assert.Equal(hp[i] * (1 + 0.2f * level), wave[i].m_dwHp, 3);
            Assert.Equal(attack[i] * (1 + 0.1f * level), wave[i].m_dwAttack, 3);
            Assert.Equal(99, wave[i].transform.position.y);
            Vector3 p = wave[i].transform.position * game.m_cRadarCtrl.m_dwScale;
            // A radar dot sits at the craft's world x and z times the radar scale, with world z on
            // the dot's y axis and 0 for its z.
            Assert.Equal(new Vector3(p.x, p.z, 0), game.m_cRadarCtrl.m_dicPoint[wave[i].transform].localPosition);
        }
        Assert.Equal(0, wave[0].transform.position.x);
        Assert.InRange(wave[0].transform.position.z, 34, 35);
        Assert.Equal(3, game.m_cRadarCtrl.m_dicPoint.Count);
        Assert.Equal(3, Play.All<Image>().Count(i => i.name == "RadarPoint(Clone)"));
    }

    [Fact]
    public void TheHeadTurnSteersTheCraftAndABackwardTurnLeavesItWhereItWas()
    {
        Transform player = Play.Level(0).m_trsPlayer;
        Assert.StartsWith("Player (0.00, 99.00, 5.00)" + Environment.NewLine, Play.Show("Player"));
        // Each pair is a head turn in degrees and the craft's x after one step. The x is not added
        // up: 10 gives 2.1, then -10 gives -2.1, 45 gives 4.2 and -60 gives -4.2, while 180, 91
        // and 269, which face backward, keep the last x of 2.1.
        float[,] turns = { { 10, 2.1f }, { -10, -2.1f }, { 45, 4.2f }, { -60, -4.2f }, { 10, 2.1f }, { 180, 2.1f }, { 91, 2.1f }, { 269, 2.1f } };
        for (int i = 0; i < turns.GetLength(0); i++)
        {
            Program.Yaw(turns[i, 0]);
            EngineHost.Step();
            Assert.Equal(new Vector3(turns[i, 1], 99, 5), player.position);
        }
        // show gives where it is and, once banked, how it is turned.
        Assert.Matches(@"^Player \(2\.10, 99\.00, 5\.00\) rot \(0\.00, [0-9.]+, 3[0-9.]+\)", Play.Show("Player"));
    }

    [Fact]
    public void APlayerBulletKillsTheCraftAheadForItsScoreItsRadarDotAndTheDropCounter()
    {
        JF_GameCtrl game = Play.Level(0);
        JF_MonsterCtrl craft = Craft(0), second = Craft(1);
        Transform dot = game.m_cRadarCtrl.m_dicPoint[craft.transform];
        Assert.True(Play.Until(() => !craft.gameObject.activeSelf, 4));
        Assert.Equal(0, craft.m_dwHp);
        Assert.InRange(craft.transform.position.z, 20, 30);
        Assert.Equal(100, game.m_wScore);
        Assert.False(dot.gameObject.activeSelf);
        Assert.Equal(new[] { second.transform, Craft(2).transform }, game.m_cRadarCtrl.m_dicPoint.Keys.OrderBy(t => t.name));
        // The first kill reaches the drop threshold (0): a power-up drops and the threshold rises by 4 to 9.
        Assert.Equal(1, JF_GameData.BornPropTempValue);
        int threshold = JF_GameData.BornPropValue;
        Assert.InRange(threshold, 4, 9);
        Assert.Single(Play.All<PropMove>());

        // The second kill only counts.
        Assert.True(Play.Until(() => !second.gameObject.activeSelf, 4));
        // The second craft is worth 150, taking the score from 100 to 250.
        Assert.Equal(250, game.m_wScore);
        Assert.Equal(2, JF_GameData.BornPropTempValue);
        Assert.Equal(threshold, JF_GameData.BornPropValue);
        Assert.Single(Play.All<PropMove>());
    }

    [Fact]
    public void ACraftFlyingPastIsGoneWithoutScoreAndTheLastOfAWaveBringsTheNextAfresh()
    {
        JF_GameCtrl game = Play.Level(0);
        JF_MonsterCtrl craft = Craft(2);
        Assert.True(Play.Until(() => craft.transform.position.z < -4.9f, 12));
        // The score is already 250, as after two kills in the previous test, and it stays there
        // after craft 2 has passed and the wave has changed, so flying past scores nothing.
        Assert.Equal(0, game.m_wWave);
        Assert.Equal(250, game.m_wScore);
        Assert.True(Play.Until(() => game.m_wWave == 1, 0.1f));
        Assert.Equal(250, game.m_wScore);
        Assert.Equal(2, JF_GameData.BornPropTempValue);

        // Wave 1 reuses the killed craft 1 and the flown-past craft 2, with full HP at their rows.
        Assert.Equal(2, Play.All<JF_MonsterCtrl>().Length);
        Assert.Equal(new Vector3(-2, 99, 36), Craft(1).transform.position);
        Assert.Equal(new Vector3(2, 99, 36), craft.transform.position);
        // Level 0 scales nothing, since 1 + 0.2 x 0 = 1, so these are the base HP of ids 2 and 3.
        Assert.Equal(40, Craft(1).m_dwHp);
        Assert.Equal(50, craft.m_dwHp);
        Assert.Equal(new[] { Craft(1).transform, craft.transform }, game.m_cRadarCtrl.m_dicPoint.Keys.OrderBy(t => t.name));
    }

    [Fact]
    public void EnemyBulletsAndARamCostTheCraftsAttackAndZeroHpLosesTheLevel()
    {
        JF_GameCtrl game = Play.Level(2);
        JF_MonsterCtrl left = Craft(1), right = Craft(2);
        // At level 2 craft 1 hits for 6 and craft 2 for 9.6; one bullet of each lands in the same frame.
        Assert.True(Play.Until(() => game.m_dwPlayerHp < 100, 7));
        // 100 - 6 - 9.6 = 84.4, so both bullets must land before any other damage is taken.
        Assert.Equal(100 - 6 - 9.6f, game.m_dwPlayerHp, 3);

        // Steering into the last craft of wave 0 as it passes rams it.
        Assert.True(Play.Until(() => right.transform.position.z < 7, 2));
        float hp = game.m_dwPlayerHp;
        // A 20 degree turn puts the craft in the path of the passing craft 2; the ram costs that
        // craft's attack of 9.6, and because it was the last of wave 0, wave 1 begins.
        Program.Yaw(20);
        Assert.True(Play.Until(() => game.m_dwPlayerHp < hp, 0.1f));
        Assert.Equal(hp - 9.6f, game.m_dwPlayerHp, 3);
        Assert.Equal(1, game.m_wWave);

        // Wave 1 shoots the player down.
        Assert.True(Play.Until(() => !JF_GameData.GAME_START, 12));
        Assert.Equal(0, game.m_dwPlayerHp);
        Assert.NotNull(GameObject.Find("JF_ResultCanvas(Clone)/Fail"));
        Assert.Null(GameObject.Find("JF_ResultCanvas(Clone)/Win"));
        Assert.Null(GameObject.Find("JF_ResultCanvas(Clone)/NextBtn"));
        // Half a second after the loss the craft has not moved and HP is still 0, so play stays
        // stopped.
        Vector3 at = left.transform.position;
        Play.Wait(0.5f);
        Assert.Equal(at, left.transform.position);
        Assert.Equal(0, game.m_dwPlayerHp);
    }

    [Fact]
    public void ATipRisesFadesAndIsGone()
    {
        Play.Level(0);
        GameObject tip = new GameObject("Tip");
        tip.transform.position = new Vector3(0, 100, 3);
        TextMesh text = tip.AddComponent<TextMesh>();
        tip.AddComponent<TipsSingle>();
        Play.Wait(0.9f);
        // After 0.9 s the tip has risen 0.7 and its alpha lies between opaque and clear; within
        // another 0.5 s the tip is gone.
        Assert.Equal(new Vector3(0, 100.7f, 3), tip.transform.position);
        Assert.InRange(text.color.a, 0.01f, 0.99f);
        Assert.True(Play.Until(() => tip == null, 0.5f));
    }

    [Fact]
    public void APowerUpTouchingThePlayerChangesBulletDamageAndSkin()
    {
        JF_GameCtrl game = Play.Level(1);
        Assert.True(Play.Until(() => Play.All<PropMove>().Length > 0, 4));
        PropMove prop = Play.All<PropMove>()[0];
        Assert.Equal(PlayerBulletCate.bYellowShoot, prop.m_bBulletType);
        // The drop is a yellow-shot power-up while the player still fires red points; once it
        // touches the player and disappears, attack goes from the level's starting 10 to 20.
        Assert.Equal(PlayerBulletCate.bRedPoint, game.m_eBulletCate);
        Assert.True(Play.Until(() => prop == null, 8));
        Assert.Equal(PlayerBulletCate.bYellowShoot, game.m_eBulletCate);
        Assert.Equal(20, game.m_dwAttack);
        Assert.Contains("_Emission=RGBA(1.000, 1.000, 0.000, 1.000)", Play.Show("Player"));
        Play.Wait(0.2f);
        // Within 0.2 s bullets of the new skin appear, cloned from Bullet_bYellowShoot.
        Assert.Contains(Play.All<JF_Bullet>(), b => b.name == "Bullet_bYellowShoot(Clone)");
    }
}
