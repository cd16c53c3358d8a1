using System.Collections.Generic;

/// <summary>
/// One row of OutLow_Text/WeaponInfo.
/// </summary>
public class WeaponInfo
{
    #region fields
    public int m_dwWeaponID;                        // weapon id
    #endregion

    #region constructor
    public WeaponInfo(Dictionary<string, string> _dicRow)
    {
        m_dwWeaponID = int.Parse(_dicRow["m_dwWeaponID"]);
    }
    #endregion
}
