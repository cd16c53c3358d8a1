using System.Collections.Generic;

/// <summary>
/// One row of JF_Text/JF_BossPoints. Only the id is read.
/// </summary>
public class JF_BossPoints
{
    #region fields
    public byte m_byId;                             // point id
    #endregion

    #region constructor
    public JF_BossPoints(Dictionary<string, string> _dicRow)
    {
        m_byId = byte.Parse(_dicRow["m_byId"]);
    }
    #endregion
}
