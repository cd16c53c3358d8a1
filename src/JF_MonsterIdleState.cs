/*
 * Idle wait that lasts 4.2 seconds after Begin, then switches to the attack state.
 */
using UnityEngine;

public class JF_MonsterIdleState : JF_MonsterStateBase
{
    public float m_dwTime;

    public JF_MonsterIdleState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        m_dwTime = Time.time;
        m_bBeginState = true;
    }

    public override void UpdateState()
    {
        if (!m_bBeginState)
        {
            return;
        }
        if (Time.time - m_dwTime >= 4.2f)
        {
            End();
        }
    }

    public override void End()
    {
        m_bBeginState = false;
        // Forward-moving enemies are paused when leaving idle; the run state clears the pause
        // after 2.1 seconds or when it ends.
        if (m_cMonsterCtrl.m_eEnemyMoveMode == PlaneMoveMode.eFoward)
        {
            m_cMonsterCtrl.m_bIsPauseMove = true;
        }
        m_cMonsterCtrl.ChangeState(m_cMonsterCtrl.m_cAttackState);
    }
}
