using UnityEngine;

/// <summary>
/// Hit effects: a JF_Prefabs/HitEffect at the hit point, removed after half a second.
/// </summary>
public class JF_EffectsManager
{
    public GameObject m_objHitEffect;                   // 击中特效预制体

    static JF_EffectsManager m_instance = null;

    //  单例模式
    public static JF_EffectsManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new JF_EffectsManager();
            }
            return m_instance;
        }
    }

    public JF_EffectsManager()
    {
        m_objHitEffect = Resources.Load<GameObject>("JF_Prefabs/HitEffect");
    }

    // 子弹击中敌机或主角
    public void GetHitMonster(RaycastHit _hit)
    {
        GetHitCollider(_hit.point);
    }

    // 子弹碰到物体
    public void GetHitCollider(Vector3 _v3Pos)
    {
        GameObject obj = GameObject.Instantiate(m_objHitEffect);
        obj.transform.position = _v3Pos;
        GameObject.Destroy(obj, 0.5f);
    }
}
