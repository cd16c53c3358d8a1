/*
 * Base for monster states, holding the owning controller and the running flag that subclasses set
 * in Begin and clear in End.
 */
using UnityEngine;

public class JF_MonsterStateBase
{
    public bool m_bBeginState;
    public JF_MonsterCtrl m_cMonsterCtrl;

    public virtual void Begin()
    {
    }

    public virtual void UpdateState()
    {
    }

    public virtual void End()
    {
    }
}
