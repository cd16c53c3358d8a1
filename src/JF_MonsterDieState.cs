/*
 * Death step of the monster state machine. Begin disables the collider, resets the alpha and
 * spawns a randomly chosen explosion just in front of the monster; for bosses it is doubled in
 * scale and kept 2 seconds, for others 1.2 seconds. Begin also adds the score and advances the
 * global drop counter. The first UpdateState applies one fade step and calls End. End may spawn a
 * drop for non-bosses, hides the boss health bar, deactivates the monster and lowers the
 * live-monster count.
 */
using UnityEngine;

public class JF_MonsterDieState : JF_MonsterStateBase
{
    float m_dwTime;
    float m_dwAlpha = 1.0f;

    public JF_MonsterDieState(JF_MonsterCtrl _cMonsterCtrl)
    {
        m_cMonsterCtrl = _cMonsterCtrl;
    }

    public override void Begin()
    {
        m_cMonsterCtrl.m_colliderSelf.enabled = false;
        m_dwAlpha = 1.0f;
        m_cMonsterCtrl.m_skinedRenderer.material.SetColor("_Alpha", new Color(1, 1, 1, m_dwAlpha));
        m_dwTime = Time.time;
        JF_SoundManager.PlaySound("baozha", 1.0f);

        int index = Random.Range(0, m_cMonsterCtrl.m_particleExplosion.Length);
        ParticleSystem temp = GameObject.Instantiate(m_cMonsterCtrl.m_particleExplosion[index]);
        if (m_cMonsterCtrl.m_cMonsterInfo.m_bIsBoss)
        {
            // Boss explosion prefabs need a ParticleScaler component, or GetComponent returns null
            // here.
            temp.transform.GetComponent<ParticleScaler>().particleScale = 2;
            Object.Destroy(temp.gameObject, 2.0f);
        }
        else
        {
            Object.Destroy(temp.gameObject, 1.2f);
        }
        temp.transform.position = m_cMonsterCtrl.m_trsSelf.position + new Vector3(0, 0, -0.1f);
        temp.Play();
        m_cMonsterCtrl.m_cGameCtrl.AddScore(m_cMonsterCtrl.m_wScore);
        JF_GameData.BornPropTempValue++;
        // The counter is never reset; the threshold moves up instead. Example: once a threshold of
        // 10 is reached, the next is 14 to 19, since Random.Range(4, 10) on ints gives 4 to 9.
        if (JF_GameData.BornPropTempValue >= JF_GameData.BornPropValue)
        {
            m_cMonsterCtrl.m_bIsCreatProp = true;
            JF_GameData.BornPropValue += Random.Range(4, 10);
        }
        else
        {
            m_cMonsterCtrl.m_bIsCreatProp = false;
        }
        m_bBeginState = true;
    }

    public override void UpdateState()
    {
        if (!m_bBeginState)
        {
            return;
        }
        // Only this one step runs, since End follows immediately; at 60 fps alpha drops from 1 to
        // 0.8.
        m_dwAlpha -= Time.deltaTime * 12.0f;
        m_cMonsterCtrl.m_skinedRenderer.material.SetColor("_Alpha", new Color(1, 1, 1, m_dwAlpha));
        End();
    }

    public override void End()
    {
        m_bBeginState = false;
        if (m_cMonsterCtrl.m_bIsCreatProp && !m_cMonsterCtrl.m_cMonsterInfo.m_bIsBoss)
        {
            m_cMonsterCtrl.m_bIsCreatProp = false;
            m_cMonsterCtrl.CreatProp();
        }
        // Hidden on every monster death, boss or not.
        m_cMonsterCtrl.m_cGameCtrl.m_cGameUICtrl.m_objBossHp.SetActive(false);
        m_cMonsterCtrl.gameObject.SetActive(false);
        m_cMonsterCtrl.m_cGameCtrl.SubMonsterNum();
    }
}
