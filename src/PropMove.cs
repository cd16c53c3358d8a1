/*
 * A pickup that drifts toward -z in 3-unit hops with random x and homes in on the player once it
 * is within 2 units. When it touches the player it grants m_bBulletType through
 * SetPlayerBullutCate and destroys itself. It is also destroyed past z -5 or whenever GAME_START
 * is false.
 */
using _galraNor;
using UnityEngine;

public class PropMove : MonoBehaviour {

    public Transform m_trsPlayer;                               // 玩家Transform

    Transform m_trsSelf;

    public PlayerBulletCate m_bBulletType;
    Vector3 m_v3Pos;

    Vector3 m_v3TargetPos;

    private void Awake()
    {
        m_trsSelf = transform;
        m_trsPlayer = GameObject.Find("Player").transform;
    }

    private void Start()
    {
        // The first target has a random x in [-4, 4], the same height, and a z 3 units lower.
        m_v3TargetPos = new Vector3(Random.Range(-4f, 4f), m_trsSelf.position.y, m_trsSelf.position.z - 3);
    }

    private void FixedUpdate()
    {
        if (Vector3.Distance(m_trsSelf.position, m_trsPlayer.position) < 2)
        {
            // A step of 0.08 per fixed update is 4 units per second at Unity's default 50 fixed
            // steps a second.
            m_trsSelf.position = Vector3.MoveTowards(m_trsSelf.position, m_trsPlayer.position,0.08f);
        }
        else
        {
            m_trsSelf.position = Vector3.MoveTowards(m_trsSelf.position, m_v3TargetPos, 0.08f);
        }

        if (Vector3.Distance(m_trsSelf.position, m_v3TargetPos) < 0.2f)
        {
            m_v3TargetPos = new Vector3(Random.Range(-4f, 4f), m_trsSelf.position.y, m_trsSelf.position.z -3f);
        }

        if (m_trsSelf.position.z < -5)
        {
            Destroy(m_trsSelf.gameObject);
        }


        if (!JF_GameData.GAME_START)
        {
            Destroy(m_trsSelf.gameObject);
        }

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            JF_SoundManager.PlaySound("jinbi");
            JF_UtilTools.Instance.m_cJF_GameCtrl.SetPlayerBullutCate(m_bBulletType, false);
            Destroy(m_trsSelf.gameObject);
        }
    }
}
