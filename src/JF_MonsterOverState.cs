/*
 * Final state: Begin arms it and the first UpdateState disarms it without moving to any other
 * state, so the monster stays here.
 */
using UnityEngine;

public class JF_MonsterOverState : JF_MonsterStateBase
{
    public JF_MonsterOverState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        m_bBeginState = true;
    }

    public override void UpdateState()
    {
        if (!m_bBeginState)
        {
            return;
        }
        End();
    }

    public override void End()
    {
        m_bBeginState = false;
    }
}
