/*
 * Hit-reaction state: Begin logs and stamps the time, and the first UpdateState hands control
 * straight back to the run state.
 */
using UnityEngine;

public class JF_MonsterHitedState : JF_MonsterStateBase
{
    public float m_dwTime;
    public bool m_bNavEnabled = true;

    public JF_MonsterHitedState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        Debug.Log("Hited  hited");
        m_dwTime = Time.time;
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
        // The flag is cleared before switching, so later updates on this instance do nothing.
        m_bBeginState = false;
        m_cMonsterCtrl.ChangeState(m_cMonsterCtrl.m_cRunState);
    }
}
