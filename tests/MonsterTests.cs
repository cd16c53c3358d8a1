/*
 * Checks the enemy craft in the game scene: the idle, attack and run cycle and its timing, how
 * forward and pour craft move from their start toward a target, the hold and fans of ids 11 and
 * 12, the boss's three volley styles and the durations they return, the circle-point helper, and
 * the boss health bar with its power-up drops. Levels are reached through Play.Level, and Wave2
 * empties wave 1 before the checks. Bullets are counted frame by frame through Launched, whose
 * static dictionary keeps each enemy bullet's z from its previous call, and Volleys turns those
 * counts into a timeline of launches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test here starts at enemy speed 5
    /// whatever an earlier test left in the static.
    /// </summary>
    public MonsterTests() { JF_GameData.ENEMYMOVE_SPEED = 5; }

    /// <summary>Level `level` with the player's shots harmless and the player hard to kill.</summary>
    static JF_GameCtrl Level(int level)
    {
        // An attack of 0 leaves the craft untouched, and 1e6 HP keeps the player alive through
        // runs of many seconds.
        JF_GameCtrl g = Play.Level(level);
        g.m_dwAttack = 0;
        g.m_dwPlayerHp = 1e6f;
        return g;
    }

    /// <summary>Wave 2 of the level, reached as the game does when wave 1 has gone.</summary>
    static JF_GameCtrl Wave2(int level)
    {
        JF_GameCtrl g = Level(level);
        // The wave index is moved on and every craft deactivated, and the single SubMonsterNum
        // call is then relied on to bring in the next wave.
        g.m_wWave = 1;
        foreach (JF_MonsterCtrl m in Play.All<JF_MonsterCtrl>()) m.gameObject.SetActive(false);
        g.SubMonsterNum();
        return g;
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so this returns null for a craft that is hidden or
    /// gone.
    /// </summary>
    static JF_MonsterCtrl Craft(int type) { return Play.Find<JF_MonsterCtrl>("monster" + type + "(Clone)"); }

    /// <summary>
    /// Maps each enemy bullet seen in flight to its z at the previous Launched call.
    /// </summary>
    static Dictionary<JF_Bullet, float> s_dicFlying = new Dictionary<JF_Bullet, float>();

    /// <summary>Enemy bullets launched since the last call (new in flight, or back up the z axis).</summary>
    static int Launched()
    {
        Dictionary<JF_Bullet, float> now = new Dictionary<JF_Bullet, float>();
        int n = 0;
        foreach (JF_Bullet b in Play.All<JF_Bullet>().Where(b => b.m_bCanMove && b.m_currBulletType == m_eBulletType.Enemy))
        {
            float z = b.transform.position.z, last;
            // Worked example: a bullet last seen at z 12.0 and now at 30.0 counts as a new launch,
            // and so does a bullet not seen before.
            if (!s_dicFlying.TryGetValue(b, out last) || z > last) n++;
            now[b] = z;
        }
        // Replacing the dictionary drops bullets that have stopped flying, so a later launch of
        // one of them is counted.
        s_dicFlying = now;
        return n;
    }

    /// <summary>(time after the start, bullets) of each frame that launched enemy bullets.</summary>
    static List<Vector2> Volleys(float seconds, Action fire = null)
    {
        // This first call primes the dictionary so that bullets already in flight are not counted
        // as part of the volley.
        Launched();
        float t0 = Time.time;
        if (fire != null) fire();
        List<Vector2> volleys = new List<Vector2>();
        while (true)
        {
            int n = Launched();
            // Each entry holds the seconds since t0 in x and the bullets launched that frame in y.
            // Counting happens before the step, so a volley fired by fire() itself is recorded at
            // x = 0.
            if (n > 0) volleys.Add(new Vector2(Time.time - t0, n));
            // The loop ends on the first frame at or past the given duration.
            if (Time.time - t0 >= seconds) return volleys;
            EngineHost.Step();
        }
    }

    static void AssertVolleys(List<Vector2> volleys, float gap, params int[] counts)
    {
        Assert.Equal(counts, volleys.Select(v => (int)v.y));
        // Worked example: with gap 1 and counts 7, 6, 5, 4, volley i must fall between i and i +
        // 0.07 seconds.
        for (int i = 0; i < counts.Length; i++) Assert.InRange(volleys[i].x, i * gap, i * gap + 0.07f);
    }

    [Fact]
    public void ALevel0CraftIdlesAttacksRunsAndAttacksAgainFiringAtThePlayerWhileClosingIn()
    {
        JF_GameCtrl g = Play.Level(0);
        g.m_dwAttack = 0;
        Program.Yaw(10);    // the player steers 2.1 to the right, off the craft's straight line
        JF_MonsterCtrl craft = Craft(0);
        float z = craft.transform.position.z;
        List<JF_MonsterStateBase> states = new List<JF_MonsterStateBase> { craft.m_currState };
        HashSet<JF_Bullet> seen = new HashSet<JF_Bullet>();
        Assert.True(Play.Until(() =>
        {
            // Only changes of state are recorded, so the list reads as the sequence of states
            // visited, and the loop stops at the fourth.
            if (craft.m_currState != states.Last()) states.Add(craft.m_currState);
            foreach (JF_Bullet b in Play.All<JF_Bullet>().Where(b => b.m_bCanMove && b.m_currBulletType == m_eBulletType.Enemy))
            {
                // Each bullet is checked once, when first seen: its direction must be within about
                // 8° of the line to the player (cos 8.1° ≈ 0.99).
                if (seen.Add(b)) Assert.True(Vector3.Dot(b.m_v3Dir, (g.m_trsPlayer.position - b.transform.position).normalized) > 0.99f);
            }
            return states.Count == 4;
        }, 10));

        Assert.Equal(new JF_MonsterStateBase[] { craft.m_cIdleState, craft.m_cAttackState, craft.m_cRunState, craft.m_cAttackState }, states);
        Assert.NotEmpty(seen);
        // With its HP not raised, the player must have taken a hit, and the craft must have closed
        // in by more than 20 units along z.
        Assert.True(g.m_dwPlayerHp < g.m_dwPlayerHpMax);
        Assert.True(craft.transform.position.z < z - 20);
    }

    [Fact]
    public void IdleLasts4_2SecondsAForwardCraftHoldsForItsAttackUntilTheRunFreesItAndARunLastsTheAttackClip()
    {
        Level(0);
        JF_MonsterCtrl forward = Craft(0), pour = Craft(1);
        // The idle state's m_dwTime serves as the start time. The 0.021 upper bound allows for one
        // 0.02 s frame.
        float t0 = forward.m_cIdleState.m_dwTime;
        Assert.True(Play.Until(() => forward.m_currState == forward.m_cAttackState, 5));
        float attack = Time.time;
        Assert.InRange(attack - t0, 4.2f, 4.221f);
        // The forward craft pauses while it attacks, but the pour craft keeps moving.
        Assert.True(forward.m_bIsPauseMove);
        Assert.False(pour.m_bIsPauseMove);
        float z = forward.transform.position.z, pourZ = pour.transform.position.z;

        Assert.True(Play.Until(() => forward.m_currState == forward.m_cRunState, 2));
        float run = Time.time;
        Assert.InRange(run - attack, 1f, 1.021f);
        // The pour craft covered more than 4 units along z during that one second of attack.
        Assert.True(pour.transform.position.z < pourZ - 4);
        // Two seconds into the run the forward craft is still held at the same z, and by 2.2 s it
        // is moving again.
        Play.Wait(2f);
        Assert.True(forward.m_bIsPauseMove);
        Assert.Equal(z, forward.transform.position.z);
        Play.Wait(0.2f);
        Assert.False(forward.m_bIsPauseMove);
        Assert.True(forward.transform.position.z < z);

        Assert.True(Play.Until(() => forward.m_currState == forward.m_cAttackState, 2));
        // The run lasts the attack clip length, and it ends between 1 ms and 21 ms after that
        // because of frame timing.
        Assert.InRange(Time.time - run, forward.m_cMonsterInfo.m_wAttackClip + 0.001f, forward.m_cMonsterInfo.m_wAttackClip + 0.021f);
    }

    [Fact]
    public void AForwardCraftFliesAtMinusZAndPourCraftStart10AsideAndCutAcrossToTheOppositeTargetAtThePlayersHeight()
    {
        JF_GameCtrl g = Level(0);
        Vector3 p = g.m_trsPlayer.position;
        Assert.Equal(p.y, JF_GameData.PLAYERPOSY_VALUE);
        // Rows of level 0 wave 0: id 1 eFoward (0, 35), id 2 eLeftPour (-3, 38), id 3 eRightPour (3, 38).
        JF_MonsterCtrl[] crafts = { Craft(0), Craft(1), Craft(2) };
        // Worked example: the left pour row sits at x −3 but its craft starts at x 7, which is 10
        // units aside, and it heads for x −6.4, 7 units behind the player.
        Vector3[] starts = { new Vector3(0, p.y, 35), new Vector3(7, p.y, 38), new Vector3(-7, p.y, 38) };
        Vector3[] targets = { new Vector3(0, p.y, -5), new Vector3(-6.4f, p.y, p.z - 7), new Vector3(6.4f, p.y, p.z - 7) };
        float[] nearest = { 99, 99, 99 };
        Play.Until(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                Vector3 pos = crafts[i].transform.position;
                Assert.Equal(p.y, pos.y);
                // The cross product of the offset with the unit direction is near zero only when
                // the craft lies on the line from its start to its target.
                Assert.True(Vector3.Cross(pos - starts[i], (targets[i] - starts[i]).normalized).magnitude < 0.001f);
                nearest[i] = Mathf.Min(nearest[i], Vector3.Distance(pos, targets[i]));
            }
            return false;
        }, 8.8f);
        Assert.True(crafts[0].transform.position.z < 10);
        // The pour craft must pass within 0.06 of their targets within 8.8 s.
        Assert.True(nearest[1] < 0.06f);
        Assert.True(nearest[2] < 0.06f);
    }

    [Fact]
    public void Ids11And12IgnoreTheMoveModeHoldBetweenZ15And18AndFireSlowFansOf3_2_2OneSecondApart()
    {
        Wave2(2);
        JF_MonsterCtrl a = Craft(1), b = Craft(2);
        Assert.Equal(new[] { 11, 12 }, new int[] { a.m_cMonsterInfo.m_byId, b.m_cMonsterInfo.m_byId });
        // The move mode is set to eLeftPour, yet the craft's x stays at its row value of −3.
        a.SetMonsterInfo(PlaneMoveMode.eLeftPour);
        Assert.Equal(6, JF_GameData.ENEMY_BULLET_MOVE_SPEED);

        List<Vector2> volleys = Volleys(12);
        Assert.Equal(-3f, a.transform.position.x);
        Assert.InRange(a.transform.position.z, 14.9f, 18f);
        Assert.InRange(b.transform.position.z, 14.9f, 18f);
        // Both craft fire together: 3 + 3, 2 + 2, 2 + 2; then a run of m_wAttackClip (4 s) after the 3.2 s attack.
        Assert.Equal(new[] { 6, 4, 4, 6 }, volleys.Select(v => (int)v.y));
        Assert.InRange(volleys[1].x - volleys[0].x, 1f, 1.03f);
        Assert.InRange(volleys[2].x - volleys[0].x, 2f, 2.05f);
        // Worked example: the fourth volley comes after the 3.2 s attack plus the 4 s clip, which
        // is 7.2 s, with 0.07 s allowed for frames.
        Assert.InRange(volleys[3].x - volleys[0].x, 3.2f + a.m_cMonsterInfo.m_wAttackClip, 7.27f);

        float z = a.transform.position.z;
        JF_Bullet bullet = Play.All<JF_Bullet>().First(x => x.m_bCanMove && x.m_currBulletType == m_eBulletType.Enemy);
        Vector3 from = bullet.transform.position;
        EngineHost.Step();
        // Checked to three decimals: a bullet moves 6 units a second, so 0.12 in a 0.02 s frame.
        Assert.Equal(6 * Time.deltaTime, Vector3.Distance(from, bullet.transform.position), 3);
        Play.Wait(1f);
        // One second later the craft still holds its z.
        Assert.Equal(z, a.transform.position.z);
    }

    [Fact]
    public void BossVolleysReturnTheirDurationStraight2To7FanOf7654AndContinuous3To5PairsHalfASecondApart()
    {
        Wave2(1);
        EngineHost.Step();
        JF_MonsterCtrl boss = Craft(3);
        // The boss is put into its over state before the calls below, and the counts assume that
        // only these explicit BossAttackStyle calls launch bullets.
        boss.ChangeState(boss.m_cOverState);

        HashSet<int> straight = new HashSet<int>();
        // Forty straight volleys each return 0.5, and between them their sizes must cover every
        // count from 2 to 7.
        for (int i = 0; i < 40; i++)
        {
            Launched();
            Assert.Equal(0.5f, boss.BossAttackStyle(BossAttackMode.eStraightHit));
            straight.Add(Launched());
        }
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, straight.OrderBy(n => n));

        float d = 0;
        AssertVolleys(Volleys(4, () => d = boss.BossAttackStyle(BossAttackMode.eDivergenceForm)), 1f, 7, 6, 5, 4);
        Assert.Equal(3.2f, d);

        HashSet<int> continuous = new HashSet<int>();
        // Continuous volleys are fired until pairs of 3, 4 and 5 have all been seen, with at most
        // 20 tries.
        for (int i = 0; i < 20 && continuous.Count < 3; i++)
        {
            List<Vector2> volleys = Volleys(3, () => d = boss.BossAttackStyle(BossAttackMode.eContinueStaightHit));
            int n = volleys.Count;
            AssertVolleys(volleys, 0.5f, Enumerable.Repeat(2, n).ToArray());
            // Worked example: 4 pairs at 0.5 s apart return (4 − 1)·0.5 + 0.1 = 1.6.
            Assert.Equal((n - 1) * 0.5f + 0.1f, d, 4);
            continuous.Add(n);
        }
        Assert.Equal(new[] { 3, 4, 5 }, continuous.OrderBy(n => n));
    }

    [Fact]
    public void APointOnACircleAroundACentreLiesInTheGivenDirection()
    {
        Play.Level(0);
        Vector3 centre = new Vector3(1, 2, 3);
        foreach (Vector3 dir in new[] { Vector3.right, Vector3.forward, new Vector3(-1, 0, 1), new Vector3(1, 0, -1), new Vector3(-1, 0, -1) })
        {
            // Worked example: for (−1, 0, 1) the point is about (1 − 1.414, 2, 3 + 1.414).
            Assert.Equal(0, Vector3.Distance(centre + dir.normalized * 2, JF_UtilTools.Instance.GetCurvePos(centre, 2, dir)), 4);
        }
    }

    [Fact]
    public void TheBossBarShowsFullFallsToHpOverMaxDropsTwoPowerUpsBelow70And40PercentAndHidesOnDeath()
    {
        JF_GameCtrl g = Wave2(1);
        JF_MonsterCtrl boss = Craft(3);
        GameObject bar = g.m_cGameUICtrl.m_objBossHp;
        Image fill = g.m_cGameUICtrl.m_imgBossHp;
        // The bar stays hidden in the frame when wave 2 arrives and appears full one frame later.
        Assert.False(bar.activeSelf);
        EngineHost.Step();
        Assert.True(bar.activeSelf);
        Assert.Equal(1f, fill.fillAmount);

        // It eases only toward its stop points, each within x ±4.5 and z 17–26.5 at the player's height.
        HashSet<Vector3> points = new HashSet<Vector3>();
        Vector3 pos = Vector3.zero, target = Vector3.zero;
        Play.Until(() =>
        {
            Vector3 now = boss.transform.position, t = boss.m_v3TargetPos;
            points.Add(t);
            Assert.InRange(t.x, -4.5f, 4.5f);
            Assert.InRange(t.z, 17f, 26.5f);
            Assert.Equal(JF_GameData.PLAYERPOSY_VALUE, t.y);
            Assert.Equal(JF_GameData.PLAYERPOSY_VALUE, now.y);
            float before = Vector3.Distance(pos, t);
            // While the target is unchanged, each frame must bring the boss closer to it, unless
            // it is already within 0.001.
            Assert.True(t != target || Vector3.Distance(now, t) < before || before < 0.001f);
            pos = now;
            target = t;
            return false;
        }, 25);
        // Within 25 s the boss must pick at least three distinct stop points.
        Assert.True(points.Count >= 3);

        float max = boss.m_dwHp;
        // Each hit takes a tenth of the maximum HP. Worked example: after hit i the HP is max − (i
        // + 1)·max/10 and the fill is that over max, and the first drop comes on the 4th hit (60
        // %) and the second on the 7th (30 %).
        g.m_dwAttack = max / 10;
        int[] props = { 0, 0, 0, 1, 1, 1, 2, 2, 2, 2 };     // none at exactly 70 % (3rd hit) or 40 % (6th)
        for (int i = 0; i < 10; i++)
        {
            boss.SubHp();
            Assert.Equal(max - (i + 1) * g.m_dwAttack, boss.m_dwHp, 3);
            Assert.Equal(boss.m_dwHp / max, fill.fillAmount, 5);
            Assert.Equal(props[i], Play.All<PropMove>().Length);
        }
        // One frame after the tenth hit empties its HP, the boss and its bar are inactive, and
        // both power-ups remain.
        EngineHost.Step();
        Assert.False(boss.gameObject.activeSelf);
        Assert.False(bar.activeSelf);
        Assert.Equal(2, Play.All<PropMove>().Length);
    }
}
