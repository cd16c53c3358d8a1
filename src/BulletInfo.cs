using System.Collections.Generic;

/// <summary>
/// One row of OutLow_Text/BulletInfo.
/// </summary>
public class BulletInfo
{
    #region fields
    public int m_dwBulletID;                        // bullet id
    #endregion

    #region constructor
    public BulletInfo(Dictionary<string, string> _dicRow)
    {
        m_dwBulletID = int.Parse(_dicRow["m_dwBulletID"]);
    }
    #endregion
}
