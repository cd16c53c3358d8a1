using UnityEngine;

/// <summary>
/// The sister game's player: its walking sound and its hp reset.
/// </summary>
public class PlayerCtrl_OutLow : MonoBehaviour
{
    public AudioSource m_audioWalk;                 // walking sound
    public float m_dwMaxHP = 100;                   // full hp

    #region init
    /// <summary>
    /// Restores full hp.
    /// </summary>
    public void Init()
    {
        GameData_OutLow.m_dwPlayerHP = m_dwMaxHP;
    }
    #endregion
}
