using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sister game's monster list. Instance is the last one awoken.
/// </summary>
public class MonstersController : MonoBehaviour
{
    public static MonstersController Instance;

    public List<GameObject> m_listMonstersCtrl = new List<GameObject>();      // monsters alive

    void Awake()
    {
        Instance = this;
    }

    #region clear
    /// <summary>
    /// Destroys every listed monster; the list itself is left for the caller to clear.
    /// </summary>
    public void ClearMonster()
    {
        for (int i = 0; i < m_listMonstersCtrl.Count; i++)
        {
            Destroy(m_listMonstersCtrl[i]);
        }
    }
    #endregion
}
