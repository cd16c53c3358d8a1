using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of JF_Text/JF_CreateMonster: one monster of a level's wave, with its move mode and its
/// spawn x/z.
/// </summary>
public class JF_CreateMonsterInfo
{
    #region fields
    public int m_wLevel;                            // level
    public int m_wWave;                             // wave
    public byte m_byMonsterId;                      // monster id in JF_MonsterData
    public PlaneMoveMode m_eMoveMode;               // move mode
    public float m_dwPosX;                          // spawn x
    public float m_dwPosZ;                          // spawn z
    #endregion

    #region constructor
    /// <summary>
    /// Parses one DataTable row. The move mode is written by enum name.
    /// </summary>
    public JF_CreateMonsterInfo(Dictionary<string, string> _dicRow)
    {
        m_wLevel = int.Parse(_dicRow["m_wLevel"]);
        m_wWave = int.Parse(_dicRow["m_wWave"]);
        m_byMonsterId = byte.Parse(_dicRow["m_byMonsterId"]);
        m_eMoveMode = (PlaneMoveMode)Enum.Parse(typeof(PlaneMoveMode), _dicRow["m_eMoveMode"]);
        m_dwPosX = float.Parse(_dicRow["m_dwPosX"], CultureInfo.InvariantCulture);
        m_dwPosZ = float.Parse(_dicRow["m_dwPosZ"], CultureInfo.InvariantCulture);
    }
    #endregion
}
