/*
 * Attack step of the monster state machine. Begin stamps the start time and clears the attacked
 * flag. Each UpdateState then fires once and waits before End hands control to the run state.
 * Monsters with id 11 or 12 always use the divergence-form boss attack, and other bosses draw a
 * random mode; in both cases the wait is the duration that BossAttackStyle returns. Non-boss
 * monsters fire one volley from their shot points after 0.1 seconds, but only while their z
 * exceeds 9, and leave after a fixed second.
 */
using UnityEngine;

public class JF_MonsterAttackState : JF_MonsterStateBase
{
    public float m_dwTime;
    public bool m_bAttacked;

    /// <summary>
    /// Starts as Vector3.back but is overwritten by each non-boss volley, so it only keeps the last
    /// aim.
    /// </summary>
    Vector3 dir = Vector3.back;

    BossAttackMode m_EnemyAttackMode;
    float m_dwDuration;

    public JF_MonsterAttackState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        m_dwTime = Time.time;
        m_bAttacked = false;
        m_bBeginState = true;
        // Default wait; the boss paths replace it with BossAttackStyle's result, and the non-boss
        // path ignores it in favour of its own 1.0-second limit.
        m_dwDuration = 1.1f;
    }

    public override void UpdateState()
    {
        if (!m_bBeginState)
        {
            return;
        }
        // The id check comes before the boss flag, so ids 11 and 12 take this path whether or not
        // they are flagged as bosses.
        if (m_cMonsterCtrl.m_cMonsterInfo.m_byId == 11 || m_cMonsterCtrl.m_cMonsterInfo.m_byId == 12)
        {
            if (!m_bAttacked)
            {
                m_bAttacked = true;
                m_dwDuration = m_cMonsterCtrl.BossAttackStyle(BossAttackMode.eDivergenceForm);
            }
            else
            {
                if (Time.time - m_dwTime >= m_dwDuration)
                {
                    End();
                }
            }
        }
        else if (!m_cMonsterCtrl.m_cMonsterInfo.m_bIsBoss)
        {
            if (Time.time - m_dwTime >= 0.1f && !m_bAttacked)
            {
                // If z is 9 or less, no shot is fired this pass; the attempt repeats on later
                // frames until the 1-second limit ends the state.
                if (m_cMonsterCtrl.m_trsSelf.position.z > 9)
                {
                    m_bAttacked = true;
                    // One aim, taken from shot point index 2, is shared by every barrel, so
                    // m_v3ShotPoints needs at least three entries and at least as many as
                    // m_shootsParticles.
                    dir = (m_cMonsterCtrl.m_cGameCtrl.m_trsPlayer.position - m_cMonsterCtrl.m_v3ShotPoints[2].position).normalized;
                    JF_SoundManager.PlaySound("gun2_Enemy",1.0f);
                    for (int i = 0; i < m_cMonsterCtrl.m_shootsParticles.Length; i++)
                    {
                        m_cMonsterCtrl.m_shootsParticles[i].Play(true);
                        JF_Bullet bullet = JF_BulletManager.Instance.GetEnemyBullet(m_cMonsterCtrl.BulletType);
                        bullet.SetMoveDir(m_cMonsterCtrl.m_v3ShotPoints[i].position, dir, m_eBulletType.Enemy, m_cMonsterCtrl.m_dwAttack);
                    }
                    // Returning skips the timeout check this frame; later frames find m_bAttacked
                    // set and fall through to it.
                    return;
                }

            }
            if (Time.time - m_dwTime >= 1.0f)
            {
                End();
            }
        }
        else
        {
            if (!m_bAttacked)
            {
                m_bAttacked = true;
                m_EnemyAttackMode = GetEnemyAttMode();
                m_dwDuration = m_cMonsterCtrl.BossAttackStyle(m_EnemyAttackMode);
            }
            else
            {
                if (Time.time - m_dwTime >= m_dwDuration)
                {
                    End();
                }
            }
        }
    }

    public override void End()
    {
        // Clearing the flag before ChangeState makes any further UpdateState call on this object
        // return at once.
        m_bBeginState = false;
        m_cMonsterCtrl.ChangeState(m_cMonsterCtrl.m_cRunState);
    }
    BossAttackMode m_bAttackMode;
    public BossAttackMode GetEnemyAttMode()
    {
        // Random.Range with int arguments excludes the maximum, so the cast yields enum value 0, 1
        // or 2 with equal chance.
        m_bAttackMode = (BossAttackMode)Random.Range(0, 3);
        return m_bAttackMode;
    }
}
