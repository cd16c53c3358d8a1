/*
 * Waits longer than the monster's m_wAttackClip seconds after Begin, then moves to the attack
 * state, clearing the move pause after 2.1 seconds or on exit.
 */
using UnityEngine;

public class JF_MonsterRunState : JF_MonsterStateBase
{
    private float times;
    private Vector3 m_v3EndPos = Vector3.zero;

    public JF_MonsterRunState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        times = Time.time;
        m_bBeginState = true;
    }

    public override void UpdateState()
    {
        if (!m_bBeginState)
        {
            return;
        }
        // Both checks run in the same frame even after End, which already cleared the pause.
        // Example: with m_wAttackClip 1.5, attack resumes at about 1.5 s, before the 2.1 s
        // release.
        if (Time.time - times > m_cMonsterCtrl.m_cMonsterInfo.m_wAttackClip)
        {
            End();
        }
        if (Time.time - times >= 2.1f)
        {
            m_cMonsterCtrl.m_bIsPauseMove = false;
        }
    }

    public override void End()
    {
        m_cMonsterCtrl.m_bIsPauseMove = false;
        m_bBeginState = false;
        m_cMonsterCtrl.ChangeState(m_cMonsterCtrl.m_cAttackState);
    }
}
