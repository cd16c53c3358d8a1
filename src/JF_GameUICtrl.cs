using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's UI: the boss HP bar.
/// </summary>
public class JF_GameUICtrl : MonoBehaviour
{
    public GameObject m_objBossHp;                  // boss血条
    public Image m_imgBossHp;                       // boss血条的填充

    /// <summary>
    /// Fills the bar to the boss's share of its full HP.
    /// </summary>
    public void SubBossUI(float _dwHp, float _dwLastHp, float _dwHpMax)
    {
        m_imgBossHp.fillAmount = _dwHp / _dwHpMax;
    }
}
