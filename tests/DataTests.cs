/*
 * Checks the static data tables that CoreStaticDataManager loads from the Resources text files
 * beside the tests. It compares each table's row count with its file, checks that every level has
 * a wave 0 and that every id in use resolves, and checks that id lookups return the first matching
 * row or null and which monster rows a wave index selects. One test also starts level 1 through
 * Play to see the tables reach the game.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class DataTests
{
    // Every data line of the table (header and blank lines left out) is a loaded row.
    static void Rows(string table, Array rows)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", table + ".txt");
        // Skip(1) drops the header, and blank or whitespace-only lines are not counted, so a
        // header followed by 3 data lines must load as exactly 3 rows.
        Assert.Equal(File.ReadAllLines(file).Skip(1).Count(l => l.Trim().Length > 0), rows.Length);
        Assert.DoesNotContain(null, rows.Cast<object>());
    }

    [Fact]
    public void ALevelStartsWithItsFirstWaveAndFirstBulletFromTheTables()
    {
        JF_GameCtrl game = Play.Level(1);
        Assert.Equal(10, game.m_dwAttack);
        Assert.Equal(new[] { 1, 2, 3 }, Play.All<JF_MonsterCtrl>().Select(m => (int)m.m_cMonsterInfo.m_byId).OrderBy(i => i));
    }

    [Fact]
    public void EveryRowLoadsEveryLevelHasWavesAndEveryIdResolves()
    {
        CoreStaticDataManager data = new CoreStaticDataManager();
        Rows("JF_Text/JF_CreateMonster", data.m_JF_arrCreateMonster);
        Rows("JF_Text/JF_Level", data.m_JF_arrLevelInfo);
        Rows("JF_Text/JF_MonsterData", data.m_JF_arrMonsterInfo);
        Rows("JF_Text/JF_BossPoints", data.m_JF_arrBossPoints);
        Rows("JF_Text/JF_PlaneBullet", data.m_JF_arrBulletInfos);
        Rows("OutLow_Text/WeaponInfo", data.m_arrWeaponInfo);
        Rows("OutLow_Text/BulletInfo", data.m_arrBulletInfo);
        Rows("OutLow_Text/MonsterStaticInfo", data.m_arrMonsterInfo);

        for (int level = 0; level < 12; level++)
        {
            // Each of levels 0 to 11 must have at least one spawn row for wave 0.
            Assert.Contains(data.m_JF_arrCreateMonster, r => r.m_wLevel == level && r.m_wWave == 0);
        }
        Assert.All(data.m_JF_arrCreateMonster, r => Assert.NotNull(data.GetMonsterInfoById_JF(r.m_byMonsterId)));
        foreach (PlayerBulletCate cate in Enum.GetValues(typeof(PlayerBulletCate)))
        {
            Assert.NotNull(data.GetBulletInfoById_JF((int)cate));
        }
    }

    [Fact]
    public void LookupsReturnTheFirstRowWithTheIdOrNull()
    {
        CoreStaticDataManager data = new CoreStaticDataManager();
        // Rows 5 and 2 are given an id that row 1 already holds, as the asserts below show, so
        // getting row 1 back proves each lookup stops at its first match; id 99 matches no row and
        // gives null.
        data.m_JF_arrMonsterInfo[5].m_byId = 2;
        data.m_JF_arrBulletInfos[2].m_byId = 1;
        data.m_arrWeaponInfo[2].m_dwWeaponID = 2;
        data.m_arrBulletInfo[2].m_dwBulletID = 2;
        Assert.Same(data.m_JF_arrMonsterInfo[1], data.GetMonsterInfoById_JF(2));
        Assert.Same(data.m_JF_arrBulletInfos[1], data.GetBulletInfoById_JF(1));
        Assert.Same(data.m_arrWeaponInfo[1], data.GetWeaponInfoByID(2));
        Assert.Same(data.m_arrBulletInfo[1], data.GetBulletInfoByID(2));
        Assert.Null(data.GetMonsterInfoById_JF(99));
        Assert.Null(data.GetBulletInfoById_JF(99));
        Assert.Null(data.GetWeaponInfoByID(99));
        Assert.Null(data.GetBulletInfoByID(99));
    }

    [Fact]
    public void AWaveListsAllItsMonstersAndItsNpcsAreOnlyTheType2Ones()
    {
        CoreStaticDataManager data = CoreStaticDataManager.instance;
        MonsterInfo[] rows = data.m_arrMonsterInfo;
        // Wave index 2 selects rows 2 and 3 in that order, and only row 3 counts as an NPC; wave 9
        // matches nothing and gives an empty result rather than null, since Assert.Empty would
        // fail on null.
        Assert.Equal(new[] { rows[2], rows[3] }, data.GetMonstersInfoByWaves(2));
        Assert.Equal(new[] { rows[3] }, data.GetNpcInfoByWaves(2));
        Assert.Empty(data.GetMonstersInfoByWaves(9));
    }
}
