using System.Collections.Generic;

/// <summary>
/// One row of OutLow_Text/MonsterStaticInfo: the wave a monster belongs to and its type (2 = npc).
/// </summary>
public class MonsterInfo
{
    #region fields
    public int m_dwWaves;                           // wave
    public byte m_bType;                            // type, 2 = npc
    #endregion

    #region constructor
    public MonsterInfo(Dictionary<string, string> _dicRow)
    {
        m_dwWaves = int.Parse(_dicRow["m_dwWaves"]);
        m_bType = byte.Parse(_dicRow["m_bType"]);
    }
    #endregion
}
