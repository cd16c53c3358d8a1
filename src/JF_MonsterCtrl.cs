/*
 * Drives one enemy or boss. Awake builds one instance of each state class and finds the game
 * controller, Start calls Init to scale health and attack by level, and SetMonsterInfo picks a
 * move direction and starts a grow-in. Update pins height, despawns below z -5 and ticks the
 * current state, while FixedUpdate moves regular enemies in a straight line, halts two special ids
 * at a random depth and glides bosses between random points with a banking tilt. SubHp lowers
 * health per hit, switches to the die state at zero and lets a boss drop props at thresholds.
 */
using UnityEngine;
using System.Collections;

public class JF_MonsterCtrl : MonoBehaviour
{
    public Transform m_trsSelf;                 // 本身变换器
    public Animator m_animSelf;                 // 动画器
    public EnemyBulletType BulletType;

    public JF_MonsterStateBase m_currState;
    public JF_MonsterStateBase m_lastState;

    public JF_MonsterIdleState m_cIdleState;
    public JF_MonsterRunState m_cRunState;
    public JF_MonsterAttackState m_cAttackState;
    public JF_MonsterHitedState m_cHitedState;
    public JF_MonsterDieState m_cDieState;
    public JF_MonsterOverState m_cOverState;

    public JF_GameCtrl m_cGameCtrl;
    public JF_Formation m_eEnemyFormate;
    public PlaneMoveMode m_eEnemyMoveMode;
    public JF_MonsterInfo m_cMonsterInfo;

    public float m_dwHp;
    public float m_dwAttack;
    public int m_wScore;
    public SkinnedMeshRenderer m_skinedRenderer;
    public BoxCollider m_colliderSelf;
    private float m_dwEnemyLROffsetValue = 10f;
    private Vector3 m_veEnemyMoveDir = Vector3.back;
    private Vector3 m_v3TargetLeftPos;
    private Vector3 m_v3TargetRightPos;
    public ParticleSystem[] m_particleExplosion;
    [HideInInspector]
    public bool m_bIsPauseMove;

    public Transform[] m_v3ShotPoints;                                  // 射击枪管出发点
    public ParticleSystem[] m_shootsParticles;
    private Vector3 NativeScale = Vector3.zero;             // 原始的缩放比例

    /// <summary>
    /// Converts a boss's per-step x change into a tilt value: a step of 0.02 units becomes 4, and
    /// anything above 2 starts banking.
    /// </summary>
    private float m_dwRatio = 0.005f;                                     // 面积位移比例缩放
    public Vector3 m_v3TargetPos;                                         // BOSS的目标停留点
    private bool m_bIsGetNextPos = true;                                  // boss是否需要获取下一个位置点
    private float m_dwBossAttackTime = 1f;                                // 攻击的间隔时间

    public bool m_bIsCreatProp;                                           // 是否要产生一个道具
    private float m_dwHpMax;                                                    // 敌机最大的血量值
    private float m_dwPauseZValue;                                              // 如果需要停顿的时候，记录停顿的Z轴的坐标值
    /// <summary>
    /// Boss health below which the next hit drops a prop; Init never sets it for regular enemies,
    /// so it stays 0 and SubHp never drops props for them.
    /// </summary>
    private float m_dwBornPropHp;                                               // 产生道具的生命值

    private float m_dwOffset;
    private float m_dwOffseta;
    private float m_dwCurOffset;
    private float m_dwMaxOffset;
    private float m_dwLastXValue;

    /// <summary>
    /// Remaining volley count, shared by BossAttackStyle and the two attack coroutines that count
    /// it down.
    /// </summary>
    private int m_dBulletSum;

    void Awake()
    {
        m_trsSelf = transform;
        m_animSelf = m_trsSelf.GetComponent<Animator>();
        this.NativeScale = this.m_trsSelf.localScale;

        m_cIdleState = new JF_MonsterIdleState(this);
        m_cRunState = new JF_MonsterRunState(this);
        m_cAttackState = new JF_MonsterAttackState(this);
        m_cHitedState = new JF_MonsterHitedState(this);
        m_cDieState = new JF_MonsterDieState(this);
        m_cOverState = new JF_MonsterOverState(this);

        // Needs a scene object named "GameCtrl" carrying JF_GameCtrl.
        m_cGameCtrl = GameObject.Find("GameCtrl").GetComponent<JF_GameCtrl>();
        m_skinedRenderer = m_trsSelf.GetComponentInChildren<SkinnedMeshRenderer>();
        m_colliderSelf = m_trsSelf.GetComponent<BoxCollider>();

        // Both pour targets are fixed here from the player's position at Awake: 6.4 units to
        // either side and 7 units behind the player in z.
        m_v3TargetLeftPos = new Vector3(-6.4f, m_cGameCtrl.m_trsPlayer.position.y, m_cGameCtrl.m_trsPlayer.position.z - 7f);
        m_v3TargetRightPos = new Vector3(6.4f, m_cGameCtrl.m_trsPlayer.position.y, m_cGameCtrl.m_trsPlayer.position.z - 7f);

    }

    void Start()
    {
        Init();
    }

    #region 敌机/boss 初始化
    public void Init()
    {
        // Health grows by m_wHpUp percent per selected level: base 100, 20 percent and level 3
        // give 100 × 1.6 = 160; dividing by 100.0f keeps the percentage fractional.
        m_dwHp = m_cMonsterInfo.m_wHp * (1 + m_cMonsterInfo.m_wHpUp / 100.0f * JF_GameData.SELECT_LEVEL);

        if (m_cMonsterInfo.m_bIsBoss)
        {
            m_dwHpMax = m_dwHp;
            // The first prop threshold sits just under 70% of max, e.g. 1000 max health gives 699.
            m_dwBornPropHp = (m_dwHpMax * 0.7f - 1);
            m_cGameCtrl.m_cGameUICtrl.m_objBossHp.SetActive(true);
            m_cGameCtrl.m_cGameUICtrl.m_imgBossHp.fillAmount = 1.0f;
            m_cGameCtrl.m_cGameUICtrl.SubBossUI(m_dwHpMax, m_dwHpMax, m_dwHpMax);
        }

        m_dwAttack = m_cMonsterInfo.m_wAttack * (1 + m_cMonsterInfo.m_wAttackUp / 100.0f * JF_GameData.SELECT_LEVEL);
        m_wScore = m_cMonsterInfo.m_wScore;

        m_skinedRenderer.material.SetColor("_Alpha", new Color(1, 1, 1, 1));
        m_colliderSelf.enabled = true;

        // Clearing both slots first makes the idle switch below leave m_lastState null.
        m_currState = null;
        m_lastState = null;
        m_bIsPauseMove = false;
        ChangeState(m_cIdleState);
    }
    #endregion

    #region 敌机阵型Setter
    public void SetMonsterInfo(PlaneMoveMode m_eEnemyMoveMo)
    {
        // Ids 11 and 12 ignore the requested mode: they fly straight, stop at a random z between
        // 15 and 18, and set the shared enemy bullet speed to 6, while every other monster sets it
        // back to 8, so the most recent call decides the value every reader sees.
        if(m_cMonsterInfo.m_byId == 11 || m_cMonsterInfo.m_byId == 12)          // 妮姬 烛日 直达目的地较前的部分再原处发射 
        {
            m_eEnemyMoveMode = PlaneMoveMode.eFoward;
            m_dwPauseZValue = UnityEngine.Random.Range(15f, 18f);
            JF_GameData.ENEMY_BULLET_MOVE_SPEED = 6;
        }
        else
        {
            JF_GameData.ENEMY_BULLET_MOVE_SPEED = 8;
            m_eEnemyMoveMode = m_eEnemyMoveMo;
        }
        #region 按照敌机方阵模式确定 m_veEnemyMoveDir
        switch (m_eEnemyMoveMode)
        {
            case PlaneMoveMode.eLeftPour:
                m_trsSelf.eulerAngles = new UnityEngine.Vector3(25f, 220f, 5f);
                // Pour modes shift the enemy 10 units away from the side it heads to and then aim
                // it at that side's target: from x 0, a left pour moves to x 10 and flies toward x
                // -6.4.
                m_trsSelf.position = new Vector3(m_trsSelf.position.x + m_dwEnemyLROffsetValue, m_trsSelf.position.y, m_trsSelf.position.z);
                m_veEnemyMoveDir = (m_v3TargetLeftPos - m_trsSelf.position).normalized;
                break;
            case PlaneMoveMode.eRightPour:
                m_trsSelf.eulerAngles = new UnityEngine.Vector3(25f, 140f, -5f);
                m_trsSelf.position = new Vector3(m_trsSelf.position.x - m_dwEnemyLROffsetValue, m_trsSelf.position.y, m_trsSelf.position.z);
                m_veEnemyMoveDir = (m_v3TargetRightPos - m_trsSelf.position).normalized;
                break;
            default:
                m_veEnemyMoveDir = Vector3.back;
                m_trsSelf.eulerAngles = new UnityEngine.Vector3(25f, 180f, 0);
                break;
        }
        // A boss overrides the mode's rotation and picks its first roaming point; FixedUpdate
        // moves it with BossMove instead of the direction above.
        if (m_cMonsterInfo.m_bIsBoss)
        {
            m_trsSelf.eulerAngles = new UnityEngine.Vector3(12f, 180f, 0);
            GetNextTargetPos();                 // 获取下一个位置点
        }
        #endregion
        StartCoroutine(MonsterScaleChange(3.2f));       // 出现的时候 渐变出现
    }
    #endregion

    #region 敌机状态初始化
    void Update()
    {
        if (!JF_GameData.GAME_START)
        {
            return;
        }

        // Past z -5 the monster is hidden and the controller's monster count is lowered; a
        // disabled object gets no further Update calls, so this happens once per exit.
        if (m_trsSelf.position.z < -5)
        {
            m_trsSelf.gameObject.SetActive(false);
            m_cGameCtrl.SubMonsterNum();
        }
        else if (m_trsSelf.position.y != JF_GameData.PLAYERPOSY_VALUE)
        {
            m_trsSelf.position = new Vector3(m_trsSelf.position.x, JF_GameData.PLAYERPOSY_VALUE, m_trsSelf.position.z);
        }

        if (m_currState != null)
        {
            m_currState.UpdateState();
        }
    }
    #endregion

    #region 不停的进行移动  妮姬震慑的特殊处理
    void FixedUpdate()
    {
        if (!JF_GameData.GAME_START)
        {
            return;
        }
        // Ids 11 and 12 advance until z reaches m_dwPauseZValue and then hold; they bypass both
        // the pause flag and the boss path.
        if (m_cMonsterInfo.m_byId == 11 || m_cMonsterInfo.m_byId == 12)
        {
            if (m_trsSelf.position.z > m_dwPauseZValue)      // 到达停顿位置前继续前进
            {
                m_trsSelf.Translate(m_veEnemyMoveDir * Time.deltaTime * JF_GameData.ENEMYMOVE_SPEED, Space.World);
            }
        }
        else
        {
            // A paused regular enemy falls through to the else and stays still.
            if (!m_bIsPauseMove && !m_cMonsterInfo.m_bIsBoss)               // 如果是boss 要单独对它的位置进行位移
            {
                m_trsSelf.Translate(m_veEnemyMoveDir * Time.deltaTime * JF_GameData.ENEMYMOVE_SPEED, Space.World);
            }
            else
            {
                if (m_cMonsterInfo.m_bIsBoss)
                {
                    BossMove();
                }
            }
        }
    }

    private void BossMove()
    {
        // Moves 1.5% of the remaining distance per fixed step, so the boss slows near the target
        // and never lands on it exactly, hence the 0.2 distance check below.
        m_trsSelf.position = Vector3.Lerp(m_trsSelf.position, m_v3TargetPos, 0.015f);
        m_dwOffseta = m_trsSelf.position.x - m_dwLastXValue;
        m_dwLastXValue = m_trsSelf.position.x;

        m_dwOffset = m_dwOffseta / m_dwRatio;

        // The peak only rises, and only from offsets up to 20, so it is the largest rightward step
        // seen within that cap; both bank directions use this one magnitude.
        if (m_dwMaxOffset <= m_dwOffset && (Mathf.Abs(m_dwOffset) <= 20))
        {
            m_dwMaxOffset = m_dwOffset;
        }

        if (Mathf.Abs(m_dwOffset) > 2f)
        {
            // The tilt eases toward the peak with the sign opposite to the motion, so rightward
            // motion heads toward the negative peak; the roll below negates it again.
            m_dwCurOffset = Mathf.Lerp(m_dwCurOffset, m_dwOffset > 0 ? -m_dwMaxOffset : m_dwMaxOffset, 0.01f);            // 飞机的倾斜值越大 ，则飞机的倾斜度越小
        }
        else
        {
            m_dwCurOffset = Mathf.Lerp(m_dwCurOffset, 0f, 0.02f);
        }

        transform.eulerAngles = new Vector3(15f, 180f, -m_dwCurOffset);
        // On arrival the flag is cleared so only one next-point request is queued, 2.5 seconds
        // later; GetNextTargetPos sets it again.
        if (m_bIsGetNextPos && Vector3.Distance(m_trsSelf.position, m_v3TargetPos) < 0.2f)
        {
            m_bIsGetNextPos = false;
            Invoke("GetNextTargetPos", 2.5f);
        }
    }
    #endregion

    #region 技能 子弹 碰撞 攻击后减少敌机血量
    // 子弹击中后
    public void SubHp()
    {
        // Each hit removes the game controller's current attack value, clamped at 0 so the
        // exact-zero check below can match; the boss bar gets the new, old and max values.
        float _tempHp = m_dwHp;
        m_dwHp = Mathf.Max(0, m_dwHp - m_cGameCtrl.m_dwAttack);
        if (m_cMonsterInfo.m_bIsBoss)
        {
            m_cGameCtrl.m_cGameUICtrl.SubBossUI(m_dwHp, _tempHp, m_dwHpMax);
        }

        if (m_dwHp == 0)
        {
            ChangeState(m_cDieState);
        }
        else if (m_dwHp < m_dwBornPropHp)
        {
            // With max 1000, falling below 699 drops a prop and lowers the threshold to 399,
            // falling below 399 drops another and sets 0, which health never goes under, so a boss
            // drops at most two props.
            CreatProp();
            if (m_dwBornPropHp < m_dwHpMax * 0.4f)
            {
                m_dwBornPropHp = 0;
            }
            else if (m_dwBornPropHp < m_dwHpMax * 0.7f)
            {
                m_dwBornPropHp = (m_dwHpMax * 0.4f - 1);
            }
        }
    }
    #endregion
    // 状态机切换
    public void ChangeState(JF_MonsterStateBase _state)
    {
        // A null state is ignored; otherwise the current one becomes m_lastState and the new one's
        // Begin runs at once, with no exit call on the old state.
        if (_state != null)
        {
            m_lastState = m_currState;
            m_currState = _state;
            m_currState.Begin();
        }
    }
    #region 撞击
    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Player")                          // 敌机和主角相撞，爆炸并且损失掉血量
        {
            m_dwHp = 0;
            ChangeState(m_cDieState);
            m_cGameCtrl.SubPlayerHP(m_dwAttack);                // 角色血量减少
        }
    }
    #endregion

    #region  找到场景中Player周围指向点
    Vector3 GetNearPoint()
    {
        // Takes the shared attack point closest to this monster and removes it from the list, so
        // no two callers receive the same point; an empty list makes the index-0 read throw.
        int iIndex = 0;
        float dis = float.MaxValue;
        Vector3 v3Pos = Vector3.zero;
        for (int i = 0; i < m_cGameCtrl.m_lstAttackPos.Count; i++)
        {
            float val = Vector3.Distance(m_trsSelf.position, m_cGameCtrl.m_lstAttackPos[i]);
            if (val < dis)
            {
                iIndex = i;
                dis = val;
            }
        }

        v3Pos = m_cGameCtrl.m_lstAttackPos[iIndex];
        m_cGameCtrl.m_lstAttackPos.RemoveAt(iIndex);//移除

        return v3Pos;
    }
    #endregion

    #region 找到boss 的下一个位置点
    private void GetNextTargetPos()
    {
        // Random roaming point: x from -4.5 to 4.5, z from 17 to 26.5, at the current height.
        m_v3TargetPos = new Vector3(Random.Range(-4.5f, 4.5f), m_trsSelf.position.y, Random.Range(17f, 26.5f));
        m_bIsGetNextPos = true;
    }
    #endregion

    #region  产生道具
    public void CreatProp()
    {
        // The int Random.Range excludes its upper bound, so any prefab in m_objUFO can be chosen.
        GameObject go = GameObject.Instantiate(m_cGameCtrl.m_objUFO[Random.Range(0, m_cGameCtrl.m_objUFO.Length)]);          // 会产生道具
        go.transform.position = m_trsSelf.position;
    }
    #endregion

    #region 对象的缩放
    IEnumerator MonsterScaleChange(float duration)
    {
        // Uses the native x scale on all three axes, growing linearly with elapsed time.
        m_trsSelf.localScale = Vector3.zero;
        float m_dwScaleValue = NativeScale.x;
        float timer = 0;
        while (timer <= duration)
        {
            float m_dwRealValue = timer / duration * m_dwScaleValue;
            m_trsSelf.localScale = new Vector3(m_dwRealValue, m_dwRealValue, m_dwRealValue);
            timer += Time.deltaTime;
            yield return null;
        }

        yield return null;
    }
    #endregion

    #region boss扫射的风格
    /// <summary>
    /// Starts one attack pattern and returns its duration in seconds; an unknown mode returns the
    /// value left from the previous call, initially 1.
    /// </summary>
    public float BossAttackStyle(BossAttackMode m_bAttackMode)
    {
        switch (m_bAttackMode)
        {
            case BossAttackMode.eStraightHit:               // 连续两次直射
                m_dBulletSum = Random.Range(2, 8);
                m_dwBossAttackTime = 0.5f;
                JF_UtilTools.Instance.BossAttackBegin(BulletType, m_dBulletSum, m_bAttackMode,m_v3ShotPoints[2].position, m_cGameCtrl.m_trsPlayer.position, m_cMonsterInfo.m_wAttack, false);
                break;
            case BossAttackMode.eDivergenceForm:            // 散射两次
                m_dwBossAttackTime = 3.2f;
                StartCoroutine(BossAttackByDivergenceForm());
                break;
            case BossAttackMode.eContinueStaightHit:                    // 每次发射三个直射 ， 持续发射三次
                m_dBulletSum = Random.Range(3, 6);
                // Volleys go out 0.5 s apart, so the last starts at (n-1) × 0.5 s: with 4 volleys
                // that is 1.5 s, plus 0.1 gives 1.6.
                m_dwBossAttackTime = (m_dBulletSum - 1) * 0.5f + 0.1f;
                StartCoroutine(BossAttackByContinueStaightHit());
                break;
            default:
                break;
        }

        return m_dwBossAttackTime;

    }

    IEnumerator BossAttackByDivergenceForm()
    {
        // Ids 11 and 12 fire three volleys a second apart with counts 3, 2 and 2, the last raised
        // from 1; others fire four volleys with counts 7, 6, 5 and 4.
        if (m_cMonsterInfo.m_byId == 11 || m_cMonsterInfo.m_byId == 12)                 // 妮姬 烛日 扩宽发射方位的散射方式 0.5秒为间隔顺序发射三颗
        {
            m_dBulletSum = 3;
            while(m_dBulletSum >= 1)
            {
                if(m_dBulletSum < 2)
                {
                    JF_UtilTools.Instance.BossAttackBegin(BulletType, 2, BossAttackMode.eDivergenceForm, m_v3ShotPoints[2].position, m_cGameCtrl.m_trsPlayer.position, m_cMonsterInfo.m_wAttack, true);
                }
                else
                {
                    JF_UtilTools.Instance.BossAttackBegin(BulletType, m_dBulletSum, BossAttackMode.eDivergenceForm, m_v3ShotPoints[2].position, m_cGameCtrl.m_trsPlayer.position, m_cMonsterInfo.m_wAttack, true);
                }
                m_dBulletSum -= 1;
                yield return new WaitForSeconds(1f);
            }
        }
        else
        {
            m_dBulletSum = 7;
            while (m_dBulletSum >= 4)
            {
                JF_UtilTools.Instance.BossAttackBegin(BulletType, m_dBulletSum, BossAttackMode.eDivergenceForm,m_v3ShotPoints[2].position, m_cGameCtrl.m_trsPlayer.position, m_cMonsterInfo.m_wAttack, false);
                m_dBulletSum -= 1;
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;
    }

    IEnumerator BossAttackByContinueStaightHit()
    {
        while (m_dBulletSum >= 1)
        {
            JF_UtilTools.Instance.BossAttackBegin(BulletType, 2, BossAttackMode.eContinueStaightHit,m_v3ShotPoints[2].position, m_cGameCtrl.m_trsPlayer.position, m_cMonsterInfo.m_wAttack, false);
            m_dBulletSum--;
            yield return new WaitForSeconds(0.5f);
        }

        yield return null;
    }
    #endregion
}
