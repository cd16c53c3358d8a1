/*
 * Loads static data tables from text assets under Resources into typed arrays, once, when the
 * shared instance is first requested, and then answers lookups against those arrays. Each table
 * goes through one generic loader that parses the asset text into a DataTable and builds one
 * object per row by calling the element type's constructor with that row. The constructor fills
 * the JF arrays first, then the weapon, bullet and monster arrays, so all of them are set before
 * any lookup can run on the instance. Lookups scan linearly and return the first match, null, or a
 * new list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CoreStaticDataManager
{
    #region jf
    /// <summary>
    /// Public and writable, unlike the readonly arrays below; JF_Init assigns them during
    /// construction.
    /// </summary>
    public JF_CreateMonsterInfo[] m_JF_arrCreateMonster = null;
    public JF_LevelInfo[] m_JF_arrLevelInfo = null;
    public JF_MonsterInfo[] m_JF_arrMonsterInfo = null;
    public JF_BossPoints[] m_JF_arrBossPoints = null;
    public JF_BulletInfo[] m_JF_arrBulletInfos = null;
    /// <summary>
    /// All tables are loaded eagerly here, so the whole loading cost is paid the first time
    /// instance is read.
    /// </summary>
    public CoreStaticDataManager()
    {
        JF_Init();
        m_arrWeaponInfo = InitStaticWeaponInfo();
        m_arrBulletInfo = InitStaticBulletInfo();
        m_arrMonsterInfo = InitStaticMonsterInfo();
    }
    private void JF_Init()
    {
        m_JF_arrCreateMonster = InitStaticCreateMonster_JF();
        m_JF_arrLevelInfo = InitStaticLevel_JF();
        m_JF_arrMonsterInfo = InitStaticMonsterInfo_JF();
        m_JF_arrBossPoints = InitStaticBossPoints_JF();
        m_JF_arrBulletInfos = InitStaticBulletInfo_JF();
    }
    private JF_CreateMonsterInfo[] InitStaticCreateMonster_JF()
    {
        return StaticMultiRowTableInit<JF_CreateMonsterInfo>("JF_Text/JF_CreateMonster");
    }
    private JF_LevelInfo[] InitStaticLevel_JF()
    {
        return StaticMultiRowTableInit<JF_LevelInfo>("JF_Text/JF_Level");
    }
    private JF_MonsterInfo[] InitStaticMonsterInfo_JF()
    {
        return StaticMultiRowTableInit<JF_MonsterInfo>("JF_Text/JF_MonsterData");
    }
    private JF_BossPoints[] InitStaticBossPoints_JF()
    {
        return StaticMultiRowTableInit<JF_BossPoints>("JF_Text/JF_BossPoints");
    }
    private JF_BulletInfo[] InitStaticBulletInfo_JF()
    {
        return StaticMultiRowTableInit<JF_BulletInfo>("JF_Text/JF_PlaneBullet");
    }
    /// <summary>
    /// Linear scan comparing m_byId, returning the first matching row; with duplicate ids later
    /// rows are never returned, and null comes back when nothing matches.
    /// </summary>
    public JF_MonsterInfo GetMonsterInfoById_JF(byte _byId)
    {
        for (int i = 0; i < this.m_JF_arrMonsterInfo.Length; i++)
        {
            if (this.m_JF_arrMonsterInfo[i].m_byId == _byId)
            {
                return this.m_JF_arrMonsterInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same first-match-or-null scan, over the JF bullet table.
    /// </summary>
    public JF_BulletInfo GetBulletInfoById_JF(int _byId)
    {
        for (int i = 0; i < this.m_JF_arrBulletInfos.Length; i++)
        {
            if (this.m_JF_arrBulletInfos[i].m_byId == _byId)
            {
                return this.m_JF_arrBulletInfos[i];
            }
        }
        return null;
    }
    #endregion


    /// <summary>
    /// Creates the manager on first access and reuses it afterwards, so the first read triggers
    /// every table load through the constructor.
    /// </summary>
    public static CoreStaticDataManager instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new CoreStaticDataManager();
            }
            return m_instance;
        }
    }

    static CoreStaticDataManager m_instance = null;

    //静态基础文件夹路径
    public static string dataPath = Application.dataPath;

    /// <summary>
    /// Readonly, so only the constructor can assign it; the array's elements themselves can still
    /// be replaced.
    /// </summary>
    public readonly WeaponInfo[] m_arrWeaponInfo;

    public readonly BulletInfo[] m_arrBulletInfo;




    public readonly MonsterInfo[] m_arrMonsterInfo;


    #region 静态数据表的初始化




    /// <summary>
    /// Loads the TextAsset at tableName, a Resources path given without extension, and parses its
    /// text into a DataTable. It then creates one T per row through the constructor of T that takes
    /// the row object. The result length always equals the row count. For example, a table with 3
    /// rows gives an array of 3, even if some of those rows fail to build.
    /// </summary>
    private T[] StaticMultiRowTableInit<T>(string tableName)
    {
        string tableText = Resources.Load<TextAsset>(tableName).text;

        DataTable datatable = new DataTable(tableText);

        T[] tResult = new T[datatable.Count];

        for (int i = 0; i < tResult.Length; ++i)
        {
            try
            {
                // Reflection picks the constructor that matches the row's runtime type; if T has
                // none, or that constructor throws, control goes to the catch below.
                tResult[i] = (T)Activator.CreateInstance(typeof(T), datatable[i]);
            }
            catch (Exception exception)
            {
                // Debug.Break pauses the editor so the bad row can be inspected, and the loop then
                // continues. This slot keeps its default value (null for class types), which is
                // also what the log prints for tResult[i].
                Debug.Break();
                Debug.LogWarning("e   " + exception.Message + "  i " + i + "  tableName   " + tableName + "   " + tResult[i]);
            }
        }

        return tResult;
    }


    /// <summary>
    /// 初始化静态数据武器表
    /// </summary>
    /// <returns></returns>
    private WeaponInfo[] InitStaticWeaponInfo()
    {
        return StaticMultiRowTableInit<WeaponInfo>("OutLow_Text/WeaponInfo");
    }

    /// <summary>
    /// 初始化静态数据子弹表
    /// </summary>
    /// <returns></returns>
    public BulletInfo[] InitStaticBulletInfo()
    {
        return StaticMultiRowTableInit<BulletInfo>("OutLow_Text/BulletInfo");
    }



    /// <summary>
    /// 初始化静态数据怪物表
    /// </summary>
    /// <returns></returns>
    public MonsterInfo[] InitStaticMonsterInfo()
    {
        return StaticMultiRowTableInit<MonsterInfo>("OutLow_Text/MonsterStaticInfo");
    }


    #endregion

    #region 静态数据表查询

    /// <summary>
    /// 查询武器静态数据表获取武器信息
    /// </summary>
    /// <param name="m_dwWeaponID"></param>
    /// <returns></returns>
    public WeaponInfo GetWeaponInfoByID(int m_dwWeaponID)
    {
        // First match wins; returns null when no weapon has this id.
        for (int i = 0; i < this.m_arrWeaponInfo.Length; i++)
        {
            if (this.m_arrWeaponInfo[i].m_dwWeaponID == m_dwWeaponID)
            {
                return this.m_arrWeaponInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 查询子弹静态数据表获取子弹信息
    /// </summary>
    /// <param name="m_dwBulletID"></param>
    /// <returns></returns>
    public BulletInfo GetBulletInfoByID(int m_dwBulletID)
    {
        for (int i = 0; i < this.m_arrBulletInfo.Length; i++)
        {
            if (this.m_arrBulletInfo[i].m_dwBulletID == m_dwBulletID)
            {
                return this.m_arrBulletInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取指定波次的怪物数据
    /// </summary>
    /// <param name="_waves"></param>
    /// <returns></returns>
    public List<MonsterInfo> GetMonstersInfoByWaves(int _waves)
    {
        // Collects every monster row of the given wave in table order; a wave with no rows yields
        // an empty list, never null.
        List<MonsterInfo> monsters = new List<MonsterInfo>();
        for (int i = 0, length= m_arrMonsterInfo.Length; i < length; i++)
        {
            if (m_arrMonsterInfo[i].m_dwWaves == _waves)
            {
                monsters.Add(m_arrMonsterInfo[i]);
            }
        }
        return monsters;
    }
    public List<MonsterInfo> GetNpcInfoByWaves(int _waves)
    {
        List<MonsterInfo> monsters = new List<MonsterInfo>();
        for (int i = 0, length= m_arrMonsterInfo.Length; i < length; i++)
        {
            // Same as the wave query, but it also keeps only rows whose m_bType equals 2.
            if (m_arrMonsterInfo[i].m_dwWaves == _waves && m_arrMonsterInfo[i].m_bType==2)
            {
                monsters.Add(m_arrMonsterInfo[i]);
            }
        }
        return monsters;
    }
    #endregion
}
