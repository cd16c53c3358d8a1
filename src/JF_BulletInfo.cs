using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of JF_Text/JF_PlaneBullet, one per PlayerBulletCate value: the damage of one player
/// bullet and the time between two shots.
/// </summary>
public class JF_BulletInfo
{
    #region fields
    public byte m_byId;                             // PlayerBulletCate value
    public int m_wAttack;                           // damage of one bullet
    public float m_dwFireClip;                      // seconds between two shots
    #endregion

    #region constructor
    public JF_BulletInfo(Dictionary<string, string> _dicRow)
    {
        m_byId = byte.Parse(_dicRow["m_byId"]);
        m_wAttack = int.Parse(_dicRow["m_wAttack"]);
        m_dwFireClip = float.Parse(_dicRow["m_dwFireClip"], CultureInfo.InvariantCulture);
    }
    #endregion
}
