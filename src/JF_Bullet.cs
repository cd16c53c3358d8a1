/*
 * Moves one pooled projectile and recycles it: player shots travel toward +z, and enemy shots
 * travel along the direction they were given. SetMoveDir launches the bullet and clears m_bCanUse.
 * Update moves it, retires it on timeout, on range or when GAME_START goes false, and checks for
 * hits with a line cast over its recent path. Recovery deactivates the bullet and sets m_bCanUse
 * again so it can be relaunched. A hit on the Enemy layer costs the monster health, and a hit on
 * the Player layer costs the player m_dwAttack.
 */
using UnityEngine;
using UnityEngine.UI;

public class JF_Bullet : MonoBehaviour
{
    [HideInInspector]
    public Transform m_trsSelf;
    [HideInInspector]
    public GameObject m_objSelf;

    // 子弹位置
    [HideInInspector]
    public Vector3 m_v3Pos = Vector3.zero;
    // 当前子弹方向
    [HideInInspector]
    public Vector3 m_v3Dir = Vector3.zero;

    /// <summary>
    /// True while the bullet is idle and free to launch; SetMoveDir clears it and Recovery sets it.
    /// </summary>
    [HideInInspector]
    public bool m_bCanUse = true;

    [HideInInspector]
    public bool m_bCanMove = false;

    public m_eBulletType m_currBulletType;

    /// <summary>
    /// These are position samples taken every second frame. The line cast runs from the oldest
    /// sample to the newest, so it covers about two sampling intervals of travel rather than a
    /// single frame's.
    /// </summary>
    Vector3 m_v3LastPos;
    Vector3 m_v3MiddlePos;
    Vector3 m_v3CurPos;

    float time;
    float m_dwMoveSpeed;



    RaycastHit hit;

    float m_dwAttack;
    void Awake()
    {
        m_trsSelf = transform;
        m_objSelf = gameObject;
        m_bCanUse = true;
        m_bCanMove = false;
    }

    // 开启子弹移动
    public void SetMoveDir(Vector3 _v3Pos, Vector3 _v3Dir, m_eBulletType _eBulletType,float Attack)
    {
        m_dwAttack = Attack;
        m_currBulletType = _eBulletType;
        m_bCanUse = false;
        m_bCanMove = true;
   

        m_objSelf.SetActive(true);

        // All three samples start at the launch point, so the casts stay zero length until even
        // frames have refreshed the history.
        m_v3LastPos = _v3Pos;
        m_v3MiddlePos = _v3Pos;
        m_v3CurPos = m_v3LastPos;

        m_trsSelf.position = _v3Pos;
        if (_eBulletType == m_eBulletType.Player)
        {
            // A yaw of 90 turns the local right axis to world -z, so the -right motion in Update
            // carries player shots toward +z.
            m_trsSelf.localEulerAngles = new Vector3(0, 90, 0);
            m_dwMoveSpeed = JF_GameData.BULLET_MOVE_SPEED;
        }
        else
        {
            m_trsSelf.rotation = Quaternion.LookRotation(_v3Dir);
            m_dwMoveSpeed = JF_GameData.ENEMY_BULLET_MOVE_SPEED;
        }
        m_v3Dir = _v3Dir;

        time = Time.time;
    }

    private void Update()
    {
        if (m_bCanMove)
        {
            // 两帧进行一次射线检测
            if (Time.frameCount % 2 == 0)
            {
                // On frames 2, 4 and 6 the stored positions are p2, p4 and p6, so from frame 6 the
                // cast spans p2 to p6, and it stays the same on frame 7.
                m_v3LastPos = m_v3MiddlePos;
                m_v3MiddlePos = m_v3CurPos;
                m_v3CurPos = m_trsSelf.position;
            }

            if (!JF_GameData.GAME_START)
            {
                // A recovered bullet neither moves nor hits anything this frame.
                Recovery();
                return;
            }

            // Scaling by deltaTime gives a speed in units per second, whatever the frame rate.
            if (m_currBulletType == m_eBulletType.Player)
            {
                // 子弹移动
                m_trsSelf.Translate(-m_trsSelf.right.normalized * Time.deltaTime * m_dwMoveSpeed,Space.World);
            }
            else
            {
                m_trsSelf.Translate( m_trsSelf.forward.normalized * Time.deltaTime * m_dwMoveSpeed,Space.World);
            }


            // 超出范围或超时回收子弹
            if (m_currBulletType == m_eBulletType.Enemy)
            {
                // Enemy shots are retired once they are behind z -1.2 or 10 seconds after launch,
                // while player shots last 7 seconds or until z 30.
                if (m_trsSelf.position.z < -1.2f)
                {
                    Recovery();
                }
                if (Time.time - time > 10)
                {
                    Recovery();
                }
            }
            else
            {
                if (Time.time - time > 7)
                {
                    Recovery();
                }

                else if (m_currBulletType == m_eBulletType.Player)
                {

                    if (m_trsSelf.position.z >= 30)
                    {
                        Recovery();
                    }
                }
            }



            // 检测是否碰到物体
            if (Physics.Linecast(m_v3LastPos, m_v3CurPos, out hit))
            {
                // Each side's shots skip their own layer: enemy shots ignore Enemy and player
                // shots ignore Player. Hits on any other layer do nothing here.
                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Enemy") &&
                    m_currBulletType != m_eBulletType.Enemy)
                {
                    JF_MonsterCtrl sc = hit.transform.GetComponent<JF_MonsterCtrl>();
                    JF_EffectsManager.Instance.GetHitMonster(hit);
                    //怪物扣血
                    sc.SubHp();
                    //子弹进入回收站
                    Recovery();
                }
                else if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Player") &&
                    m_currBulletType != m_eBulletType.Player)
                {
                    JF_EffectsManager.Instance.GetHitMonster(hit);
                    JF_UtilTools.Instance.m_cJF_GameCtrl.SubPlayerHP(m_dwAttack);

                    Recovery();
                }
            }
        }
    }
    // 回收子弹
    public void Recovery()
    {
        // Deactivating the object stops Update from running, and m_bCanUse frees the bullet for
        // the next SetMoveDir.
        m_objSelf.SetActive(false);
        m_bCanMove = false;
        m_bCanUse = true;
    }

    // 碰撞事件
    public void OnCollisionEnter(Collision collision)
    {


        // Any physics contact, whatever it touches, shows an effect at the first contact point and
        // retires the bullet.
        JF_EffectsManager.Instance.GetHitCollider(collision.contacts[0].point);
        Recovery();
    }

}
