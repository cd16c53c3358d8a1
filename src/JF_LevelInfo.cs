using System.Collections.Generic;

/// <summary>
/// One row of JF_Text/JF_Level. Only the id is read.
/// </summary>
public class JF_LevelInfo
{
    #region fields
    public byte m_byId;                             // level id
    #endregion

    #region constructor
    public JF_LevelInfo(Dictionary<string, string> _dicRow)
    {
        m_byId = byte.Parse(_dicRow["m_byId"]);
    }
    #endregion
}
