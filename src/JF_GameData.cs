/*
 * Global game settings kept in mutable static fields rather than in instances. Monster control
 * reads SELECT_LEVEL to scale health and attack, reads GAME_START to gate its per-frame work and
 * PLAYERPOSY_VALUE to pin its height, and overwrites ENEMY_BULLET_MOVE_SPEED for each spawned
 * monster. The result screen reads SELECT_LEVEL and increments it.
 */
using UnityEngine;

public class JF_GameData
{

    public static bool isAccredit = false;                           // 是否验证通过



    public static int STAR_PREFAB_NUM = 4;                      // 星球的预制体数量
    public static int CITY_PREFAB_NUM = 4;                      // 城市的预制体数量
    public static int OreTerriLength = 100;                     // 矿石带的长度
    public static int UnitTerStarOreMin = 5;                  // 单位矿石{星球}带中的预制体数量 小值
    public static int UnitTerStarOreMax = 7;                  // 单位矿石{星球}带中的预制体数量 大值
    public static int UnitTerCityOreMin = 4;                  // 单位矿石{城市}带中的预制体数量 小值
    public static int UnitTerCityOreMax = 6;                  // 单位矿石{城市}带中的预制体数量 大值

    public static float m_dwMapMarginDisCenterAvgDis = 60f;   // 每两个同种类型的地图预制体的距离值

    public static JF_MapType m_eMayType = JF_MapType.star;

    #region 场景创建预制体位置
    /// <summary>
    /// Six points spaced 100 units apart along z, starting at the battlefield origin.
    /// </summary>
    public static readonly Vector3[] CreatMapPos = new Vector3[]
    {
        Vector3.zero,                   // 战场中心点
        new Vector3(0, 0, 100),         // 第一块
        new Vector3(0, 0, 200),         // 第二块
        new Vector3(0, 0, 300),         // 第三块
        new Vector3(0, 0, 400),         // 第四块
        new Vector3(0, 0, 500),         // 第五块
    };
    #endregion

    /// <summary>
    /// Multiplies the per-level percentage bonuses in monster health and attack, so level 0 gives
    /// base values; the result screen treats 11 as the last level.
    /// </summary>
    public static int SELECT_LEVEL = 0;                                 // 选中的难度
    /// <summary>
    /// 角色子弹的移动速度
    /// </summary>
    public static int BULLET_MOVE_SPEED = 15;                           // 角色子弹的移动速度
    /// <summary>
    /// 敌人子弹的移动速度
    /// </summary>
    public static int ENEMY_BULLET_MOVE_SPEED = 8;                     // 敌人子弹的移动

    public static int ENEMYMOVE_SPEED = 5;                              // 敌人移动的速度

    /// <summary>
    /// While false, monster Update and FixedUpdate return at once, so monsters neither move nor run
    /// their states.
    /// </summary>
    public static bool GAME_START = false;                              // 游戏开始的标志位

    public static float PLAYERPOSY_VALUE = 85f;                         // Player的初始 Y 坐标值

    public static int BornPropValue = 0;                                // 道具产生值
    public static int BornPropTempValue = 0;                              // 每场测试中道具做变临时产生量

}
