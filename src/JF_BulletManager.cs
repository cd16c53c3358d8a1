using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of enemy and player bullets, one per bullet type. A bullet whose m_bCanUse is set is idle
/// and handed out again; a new one comes from the prefab JF_Prefabs/Bullets/(type name) only when
/// none of its type is idle.
/// </summary>
public class JF_BulletManager
{
    public GameObject m_objBulletParent;                                                    // 子弹池父物体
    Dictionary<string, List<JF_Bullet>> m_dicBullets = new Dictionary<string, List<JF_Bullet>>();

    static JF_BulletManager m_instance = null;

    //  单例模式
    public static JF_BulletManager Instance
    {
        get
        {
            // Rebuilt after a scene load has destroyed the pooled bullets.
            if (m_instance == null || m_instance.m_objBulletParent == null)
            {
                m_instance = new JF_BulletManager();
            }
            return m_instance;
        }
    }

    public JF_BulletManager()
    {
        m_objBulletParent = new GameObject("BulletPool");
    }

    public JF_Bullet GetEnemyBullet(EnemyBulletType _eBulletType)
    {
        return GetBullet(_eBulletType.ToString());
    }

    public JF_Bullet GetPlayerBullet(PlayerBulletCate _eBulletCate)
    {
        return GetBullet(_eBulletCate.ToString());
    }

    JF_Bullet GetBullet(string _strType)
    {
        List<JF_Bullet> lstBullets;
        if (!m_dicBullets.TryGetValue(_strType, out lstBullets))
        {
            lstBullets = new List<JF_Bullet>();
            m_dicBullets[_strType] = lstBullets;
        }
        JF_Bullet bullet = lstBullets.Find(t => t.m_bCanUse);
        if (bullet == null)
        {
            bullet = GameObject.Instantiate(Resources.Load<JF_Bullet>("JF_Prefabs/Bullets/" + _strType));
            bullet.transform.SetParent(m_objBulletParent.transform);
            lstBullets.Add(bullet);
        }
        return bullet;
    }
}
