using System;
using System.Collections.Generic;

/// <summary>
/// One row of JF_Text/JF_MonsterData: a craft's type and its base values. Hp and attack grow by
/// m_wHpUp / m_wAttackUp percent per level.
/// </summary>
public class JF_MonsterInfo
{
    #region fields
    public byte m_byId;                             // monster id
    public m_JF_MonsterType m_eMonsterType;         // prefab type
    public bool m_bIsBoss;                          // boss or not
    public int m_wHp;                               // base hp
    public int m_wHpUp;                             // hp growth per level, percent
    public int m_wAttack;                           // base attack
    public int m_wAttackUp;                         // attack growth per level, percent
    public int m_wScore;                            // score when destroyed
    public int m_wAttackClip;                       // seconds between attacks
    #endregion

    #region constructor
    /// <summary>
    /// Parses one DataTable row. m_bIsBoss is written as 0 or 1.
    /// </summary>
    public JF_MonsterInfo(Dictionary<string, string> _dicRow)
    {
        m_byId = byte.Parse(_dicRow["m_byId"]);
        m_eMonsterType = (m_JF_MonsterType)Enum.Parse(typeof(m_JF_MonsterType), _dicRow["m_eMonsterType"]);
        m_bIsBoss = int.Parse(_dicRow["m_bIsBoss"]) != 0;
        m_wHp = int.Parse(_dicRow["m_wHp"]);
        m_wHpUp = int.Parse(_dicRow["m_wHpUp"]);
        m_wAttack = int.Parse(_dicRow["m_wAttack"]);
        m_wAttackUp = int.Parse(_dicRow["m_wAttackUp"]);
        m_wScore = int.Parse(_dicRow["m_wScore"]);
        m_wAttackClip = int.Parse(_dicRow["m_wAttackClip"]);
    }
    #endregion
}
