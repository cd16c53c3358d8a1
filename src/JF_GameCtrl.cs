using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's controller (object "GameCtrl"): starts each level, spawns its waves from the
/// JF_CreateMonster table, keeps the score and the player's HP, fires the player's bullets and ends
/// the level with the result panel.
/// </summary>
public class JF_GameCtrl : MonoBehaviour
{
    public Transform m_trsPlayer;                                       // 主角
    public JF_PlayerCtrl m_cPlayerCtrl;                                 // 主角控制
    public JF_GameUICtrl m_cGameUICtrl;                                 // 游戏UI
    public JF_RadarCtrl m_cRadarCtrl;                                   // 雷达
    public GameObject[] m_objUFO;                                       // 道具预制体
    public GameObject[] m_objMonsters;                                  // 敌机预制体, 按 m_JF_MonsterType 排列
    public List<Vector3> m_lstAttackPos = new List<Vector3>();          // 主角周围的攻击点

    public float m_dwAttack;                                            // 主角一颗子弹的伤害
    public int m_wScore;                                                // 分数
    public float m_dwPlayerHp;                                          // 主角血量
    public float m_dwPlayerHpMax = 100f;                                // 主角满血
    public PlayerBulletCate m_eBulletCate;                              // 当前子弹
    public int m_wWave;                                                 // 当前波次

    private float m_dwFireClip;                                         // 射击间隔
    private float m_dwFireTime;                                         // 上次射击的时间
    private List<JF_MonsterCtrl> m_lstMonsters = new List<JF_MonsterCtrl>();   // 所有生成过的敌机

    void Start()
    {
        Init();
    }

    /// <summary>
    /// While the game runs the current player bullet flies straight ahead from the player once per
    /// fire interval of its JF_PlaneBullet row.
    /// </summary>
    void Update()
    {
        if (!JF_GameData.GAME_START)
        {
            return;
        }
        if (Time.time - m_dwFireTime >= m_dwFireClip)
        {
            m_dwFireTime = Time.time;
            JF_Bullet bullet = JF_BulletManager.Instance.GetPlayerBullet(m_eBulletCate);
            bullet.SetMoveDir(m_trsPlayer.position, Vector3.forward, m_eBulletType.Player, m_dwAttack);
        }
    }

    #region 关卡开始
    /// <summary>
    /// Starts level SELECT_LEVEL: puts away the last round (craft, radar dots, boss bar), resets
    /// score, HP, drop counters and the bullet, lays out the terrain, starts the BGM loop and spawns
    /// wave 0.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_lstMonsters.Count; i++)
        {
            m_lstMonsters[i].gameObject.SetActive(false);
        }
        foreach (Transform trsMonster in new List<Transform>(m_cRadarCtrl.m_dicPoint.Keys))
        {
            m_cRadarCtrl.DeleteRadar(trsMonster);
        }
        m_cGameUICtrl.m_objBossHp.SetActive(false);

        m_wScore = 0;
        m_dwPlayerHp = m_dwPlayerHpMax;
        JF_GameData.BornPropValue = 0;
        JF_GameData.BornPropTempValue = 0;
        SetPlayerBullutCate(PlayerBulletCate.bRedPoint, true);

        JF_OrnamentManager.Instance.ResetOrement();
        JF_OrnamentManager.Instance.CreatTerrain();
        for (int i = 0; i < JF_GameData.CreatMapPos.Length; i++)
        {
            JF_OrnamentManager.Instance.CreatMapOrnament(JF_GameData.m_eMayType, JF_GameData.CreatMapPos[i].z);
        }

        JF_SoundManager.PlaySoundForLoop("BGM");
        JF_GameData.GAME_START = true;
        m_wWave = 0;
        CreatWave();
    }

    /// <summary>
    /// Hides the result panel and starts the level that SELECT_LEVEL now names.
    /// </summary>
    public void StartNextLevel()
    {
        JF_ResultUIManager.Instance.Hide();
        Init();
    }
    #endregion

    #region 敌机生成
    /// <summary>
    /// Spawns every JF_CreateMonster row of this level and wave, reusing an inactive craft of the
    /// same prefab where there is one, and returns how many it spawned.
    /// </summary>
    int CreatWave()
    {
        int wNum = 0;
        JF_CreateMonsterInfo[] arrCreate = CoreStaticDataManager.instance.m_JF_arrCreateMonster;
        for (int i = 0; i < arrCreate.Length; i++)
        {
            if (arrCreate[i].m_wLevel != JF_GameData.SELECT_LEVEL || arrCreate[i].m_wWave != m_wWave)
            {
                continue;
            }
            JF_MonsterInfo cInfo = CoreStaticDataManager.instance.GetMonsterInfoById_JF(arrCreate[i].m_byMonsterId);
            JF_MonsterCtrl cMonster = m_lstMonsters.Find(t => !t.gameObject.activeSelf && t.m_cMonsterInfo.m_eMonsterType == cInfo.m_eMonsterType);
            bool bReuse = cMonster != null;
            if (!bReuse)
            {
                cMonster = Instantiate(m_objMonsters[(int)cInfo.m_eMonsterType]).GetComponent<JF_MonsterCtrl>();
                m_lstMonsters.Add(cMonster);
            }
            cMonster.m_cMonsterInfo = cInfo;
            cMonster.transform.position = new Vector3(arrCreate[i].m_dwPosX, JF_GameData.PLAYERPOSY_VALUE, arrCreate[i].m_dwPosZ);
            cMonster.gameObject.SetActive(true);
            cMonster.SetMonsterInfo(arrCreate[i].m_eMoveMode);
            if (bReuse)
            {
                cMonster.Init();
            }
            m_cRadarCtrl.SetRadar(cMonster.transform);
            wNum++;
        }
        return wNum;
    }

    /// <summary>
    /// A craft has gone (killed or flown past): its radar dot goes, and once none is left the next
    /// wave comes, or the level is won when there is no next wave.
    /// </summary>
    public void SubMonsterNum()
    {
        foreach (Transform trsMonster in new List<Transform>(m_cRadarCtrl.m_dicPoint.Keys))
        {
            if (!trsMonster.gameObject.activeSelf)
            {
                m_cRadarCtrl.DeleteRadar(trsMonster);
            }
        }
        if (m_lstMonsters.Exists(t => t.gameObject.activeSelf))
        {
            return;
        }
        m_wWave++;
        if (CreatWave() == 0)
        {
            JF_ResultUIManager.Instance.ShowResult(true, m_wScore);
        }
    }
    #endregion

    #region 分数 血量 子弹
    public void AddScore(int _wScore)
    {
        m_wScore += _wScore;
    }

    /// <summary>
    /// Only while the game runs; at zero HP the level is lost.
    /// </summary>
    public void SubPlayerHP(float _dwAttack)
    {
        if (!JF_GameData.GAME_START)
        {
            return;
        }
        m_dwPlayerHp = Mathf.Max(0, m_dwPlayerHp - _dwAttack);
        if (m_dwPlayerHp == 0)
        {
            JF_ResultUIManager.Instance.ShowResult(false, m_wScore);
        }
    }

    /// <summary>
    /// Takes damage and fire interval from the bullet's JF_PlaneBullet row and the matching skin.
    /// _bIsInit is true at the level start and false for a pickup.
    /// </summary>
    public void SetPlayerBullutCate(PlayerBulletCate _eBulletCate, bool _bIsInit)
    {
        m_eBulletCate = _eBulletCate;
        JF_BulletInfo cBulletInfo = CoreStaticDataManager.instance.GetBulletInfoById_JF((int)_eBulletCate);
        m_dwAttack = cBulletInfo.m_wAttack;
        m_dwFireClip = cBulletInfo.m_dwFireClip;
        m_cPlayerCtrl.ChangePlayerSkin((ePlayerSkin)_eBulletCate);
    }
    #endregion
}
