/*
 * Lazily created helper for circle geometry and boss bullet patterns. The Instance getter rebuilds
 * the object whenever the cached GameCtrl object is gone. The constructor finds OVRCameraRig and
 * GameCtrl by name, so both must exist in the loaded scene. The GetCurvePos overloads turn a
 * radius and an angle or direction into points on a horizontal circle, and GetPointsByRadius
 * spaces such points evenly. BossAttackBegin plays the shot sound and passes to
 * CreatStraightMoveBullet or CreatFormMoveBullet, which draw bullets from JF_BulletManager and
 * launch each with SetMoveDir; m_MoveDir, bullet and m_dwAngles are scratch fields overwritten on
 * every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class JF_UtilTools
{
    private static JF_UtilTools m_instance = null;

    public static JF_UtilTools Instance
    {
        get
        {
            // Unity's overloaded null check treats a destroyed GameObject as null, so once the
            // GameCtrl object is destroyed, for example on a scene change, the next access builds
            // a fresh instance.
            if (m_instance == null || m_instance.m_trsGameCtrl == null)
            {
                m_instance = new JF_UtilTools();
            }
            return m_instance;
        }
    }

    public Transform m_trsCamera;
    public GameObject m_trsGameCtrl;
    public JF_GameCtrl m_cJF_GameCtrl;

    public JF_UtilTools()
    {
        // GameObject.Find returns null when nothing matches, and reading .transform on that
        // throws, so calling Instance in a scene without these objects fails here.
        m_trsCamera = GameObject.Find("OVRCameraRig").transform;
        m_trsGameCtrl = GameObject.Find("GameCtrl");
        m_cJF_GameCtrl = m_trsGameCtrl.transform.GetComponent<JF_GameCtrl>();
    }

    /// <summary>
    /// 获得一个半径为多少的圆上，各个均匀分布点
    /// </summary>
    /// <param name="_wRadius"></param>
    /// <returns></returns>
    public List<Vector3> GetPointsByRadius(float _wRadius,int _wNum)
    {
        List<Vector3> points = new List<Vector3>();
        // Both bounds are ints, so the integer Random.Range is used and 360 / _wNum is integer
        // division. Example: _wNum 4 gives a random whole-degree offset from 0 to 89 and points at
        // offset, +90, +180 and +270. A _wNum of 0 throws on the division.
        float angles = UnityEngine.Random.Range(0, 360 / _wNum);
        for (int i = 0; i < _wNum; i++)
        {
            points.Add(GetCurvePos(_wRadius, 360f / _wNum * i + angles));
        }
        return points;
    }

    /// <summary>
    /// 抛物线轨迹Y为0的圆
    /// </summary>
    /// <param name="_dwRadius">半径</param>
    /// <param name="angle"></param>
    /// <returns></returns>
    public Vector3 GetCurvePos(float _dwRadius, float angle)
    {
        // The circle lies in the XZ plane, and Y is always 0.
        float dwX = _dwRadius * Mathf.Cos(angle * Mathf.Deg2Rad);
        // Example: radius 2 at 0° gives (2, 0, 0); at 90° it gives about (0, 0, 2).
        float dwZ = _dwRadius * Mathf.Sin(angle * Mathf.Deg2Rad);
        return new Vector3(dwX, 0, dwZ);
    }
    /// <summary>
    ///  抛物线轨迹Y为0的球
    /// </summary>
    /// <param name="_dwRadius"></param>
    /// <param name="angle"></param>
    /// <param name="AngleZ"></param>
    /// <returns></returns>
    public Vector3 GetCurvePos(float _dwRadius, float angle, float AngleZ)
    {
        // X and Z match the circle version, and Y adds radius times cos(AngleZ) on its own, so the
        // length equals the radius only when AngleZ is 90° or 270°. Example: radius 1, angle 0,
        // AngleZ 0 gives (1, 1, 0).
        float dwX = _dwRadius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float dwZ = _dwRadius * Mathf.Sin(angle * Mathf.Deg2Rad);
        float dwY = _dwRadius * Mathf.Cos(AngleZ * Mathf.Deg2Rad);
        return new Vector3(dwX, dwY, dwZ);
    }
    /// <summary>
    /// 获得  中心为_Pos,半径为_Radius，angle角度时的坐标
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_dwRadius"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    public Vector3 GetCurvePos(Vector3 _Pos, float _dwRadius, float angle)
    {
        // Same circle as the two-argument version, shifted to centre _Pos and keeping its height.
        // Example: centre (1, 5, 1), radius 3, angle 0 gives (4, 5, 1).
        float dwX = _dwRadius * Mathf.Cos(angle * Mathf.Deg2Rad) + _Pos.x;
        float dwZ = _dwRadius * Mathf.Sin(angle * Mathf.Deg2Rad) + _Pos.z;
        return new Vector3(dwX, _Pos.y, dwZ);
    }

    /// <summary>
    /// 获得  中心为_Pos,半径为_Radius，Dir方向时的坐标
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_dwRadius"></param>
    /// <param name="Dir"></param>
    /// <returns></returns>
    public Vector3 GetCurvePos(Vector3 _Pos, float _dwRadius, Vector3 Dir)
    {
        float alpha;
        // The four branches turn Dir into a bearing measured from +Z toward +X, ranging from −90
        // to 270. Examples: (1,0,1) gives 45, (−1,0,1) gives −45, (1,0,−1) gives 90 + 45 = 135,
        // and (−1,0,−1) gives 180 + 45 = 225. Vector3.Angle works in 3D, so any Y part of Dir
        // changes the bearing. A zero Dir passes the first test, with both dot products 0, and
        // lands at +Z.
        if (Vector3.Dot(Vector3.forward, Dir.normalized) >= 0 && Vector3.Dot(Vector3.right, Dir.normalized) >= 0)
        {
            alpha = Vector3.Angle(Vector3.forward, Dir.normalized);
        }
        else if (Vector3.Dot(Vector3.forward, Dir.normalized) >= 0)
        {
            alpha = -Vector3.Angle(Vector3.forward, Dir.normalized);
        }
        else if (Vector3.Dot(Vector3.right, Dir.normalized) >= 0)
        {
            alpha = Vector3.Angle(Vector3.right, Dir.normalized) + 90;
        }
        else
        {
            alpha = Vector3.Angle(Vector3.back, Dir.normalized) + 180;
        }
        // The angle computed here runs from +Z toward +X, so its sine gives x and its cosine z.
        float dwX = _dwRadius * Mathf.Sin(alpha * Mathf.Deg2Rad) + _Pos.x;
        // Example: bearing 225 with radius 1 gives offsets of about −0.71 in both X and Z.
        float dwZ = _dwRadius * Mathf.Cos(alpha * Mathf.Deg2Rad) + _Pos.z;
        return new Vector3(dwX, _Pos.y, dwZ);
    }
    #region  BOSS射击
    /// <summary>
    /// Boss射击
    /// </summary>
    /// <param name="_CenterPos">发射子弹的中心点</param>
    public void BossAttackBegin(EnemyBulletType _bulletType, int _dBulletSum, BossAttackMode m_bAttackMode, Vector3 _CenterPos, Vector3 m_TargetPos, float _Attack, bool isPointToPlayer = false)
    {
        // The sound plays once per call, whatever the bullet count or mode.
        JF_SoundManager.PlaySound("gun2_Enemy",1.0f);
        m_dBulletSum = _dBulletSum;
        // eContinueStaightHit fires the same pattern as eStraightHit here; any mode not listed
        // fires nothing, though the sound has already played.
        switch (m_bAttackMode)
        {
            case BossAttackMode.eStraightHit:
                CreatStraightMoveBullet(_bulletType, _CenterPos, m_TargetPos, m_dBulletSum, _Attack);
                break;
            case BossAttackMode.eDivergenceForm:
                // The two branches differ only in the last argument passed on.
                if (isPointToPlayer)
                {
                    CreatFormMoveBullet(_bulletType, _CenterPos, m_TargetPos, m_dBulletSum, _Attack, true);
                }
                else
                {
                    CreatFormMoveBullet(_bulletType, _CenterPos, m_TargetPos, m_dBulletSum, _Attack, false);
                }
                break;
            case BossAttackMode.eContinueStaightHit:
                CreatStraightMoveBullet(_bulletType, _CenterPos, m_TargetPos, m_dBulletSum, _Attack);
                break;
        }
    }
    /// <summary>
    /// The count, direction and last fetched bullet are kept in fields shared by both pattern
    /// methods rather than in locals.
    /// </summary>
    int m_dBulletSum;
    Vector3 m_MoveDir;
    JF_Bullet bullet;

    /// <summary>
    /// 创建直线射击
    /// </summary>
    /// <param name="_CenterPos"></param>
    /// <param name="m_TargetPos"></param>
    /// <param name="_Attack"></param>
    public void CreatStraightMoveBullet(EnemyBulletType bulletType, Vector3 _CenterPos, Vector3 m_TargetPos, int Sum, float _Attack)
    {
        // Every bullet shares this one direction, so the row flies in parallel, and the row is
        // always spread along world X whatever the aim. If the target equals the centre, the
        // direction is the zero vector.
        m_MoveDir = (m_TargetPos - _CenterPos).normalized;
        switch (Sum)
        {
            case 1:
                bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                bullet.SetMoveDir(_CenterPos, m_MoveDir, m_eBulletType.Enemy, _Attack);
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Two bullets at X offsets +0.4 and −0.4.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + (i == 0 ? 0.4f : -0.4f), _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Offsets −0.7, 0 and +0.7.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + (i - 1) * 0.7f, _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 4:
                for (int i = 0; i < 4; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Offsets −0.75, −0.25, 0.25 and 0.75, centred.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + i * 0.5f - 0.75f, _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Offsets −1.2 to +1.2 in steps of 0.6.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + i * 0.6f - 1.2f, _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 6:
                for (int i = 0; i < 6; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Offsets run from −1.25 to +1.25 in steps of 0.5, centred.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + i * 0.5f - 1.25f, _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 7:
                for (int i = 0; i < 7; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    // Offsets −1.5 to +1.5 in steps of 0.5.
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + i * 0.5f - 1.5f, _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
            // Counts of 0, below 0 or above 7 fall here and fire two bullets at ±0.7.
            default: for (int i = 0; i < 2; i++)
                {
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(new Vector3(_CenterPos.x + (i == 0 ? 0.7f : -0.7f), _CenterPos.y, _CenterPos.z), m_MoveDir, m_eBulletType.Enemy, _Attack);
                }
                break;
        }
    }
    float m_dwEnemyPlaneFireWidth = 1.4f;
    /// <summary>
    /// Holds the angle of the last fan bullet created; each call overwrites it.
    /// </summary>
    float m_dwAngles = -90;
    /// <summary>
    /// 创建扇形射击
    /// </summary>
    public void CreatFormMoveBullet(EnemyBulletType bulletType, Vector3 _CenterPos, Vector3 m_TargetPos, int Sum, float _Attack, bool isPointToPlayer = false)
    {
        // The default −90 points along −Z, since GetCurvePos(1, −90) is (0, 0, −1). When aimed,
        // Atan2 gives the bearing in the same cos-to-X, sin-to-Z convention, so the fan centres on
        // the target in the XZ plane; a target straight toward −Z again gives −90.
        float angle = -90;
        if (isPointToPlayer)
        {
            angle = Mathf.Atan2(m_TargetPos.z - _CenterPos.z, m_TargetPos.x - _CenterPos.x) * 180 / Mathf.PI;
        }
        float dwDis = 1.0f;
        float dwAngles = 7.0f;
        float dwRadius = 3;
        // Only the Y part of this direction is used below: it tilts every bullet toward the
        // target's height, while X and Z come from the fan angle, so vdirNew keeps that Y beside a
        // unit-length XZ part.
        m_MoveDir = (m_TargetPos - new Vector3(m_TargetPos.x, _CenterPos.y, _CenterPos.z - dwDis)).normalized;
        Vector3 vdir, vdirNew, vPos;

        switch (Sum)
        {
            case 8:
                for (int i = 0; i < 8; i++)
                {
                    // Bullets are 7° apart, and even counts shift by half a step so the fan stays
                    // centred; for 8 bullets the offsets run from −24.5 to +24.5.
                    m_dwAngles = (i - 3) * dwAngles + angle - dwAngles / 2;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    // Spawn points lie on a circle of radius 3 around a point one unit past the
                    // centre in +Z, at the bullet's own angle. Example: at −90 the bullet starts
                    // at z = centre.z + 1 − 3 = centre.z − 2.
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 7:
                for (int i = 0; i < 7; i++)
                {
                    // With 7 bullets the spread runs from angle−21 to angle+21, centred.
                    m_dwAngles = (i - 3) * dwAngles + angle;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 6:
                for (int i = 0; i < 6; i++)
                {
                    // Offsets −17.5 to +17.5.
                    m_dwAngles = (i - 2) * dwAngles + angle - dwAngles / 2;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 5:
                for (int i = 0; i < 5; i++)
                {
                    // Offsets −14 to +14.
                    m_dwAngles = (i - 2) * dwAngles + angle;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 4:
                for (int i = 0; i < 4; i++)
                {
                    // Offsets −10.5, −3.5, +3.5 and +10.5.
                    m_dwAngles = (i - 1) * dwAngles + angle - dwAngles / 2;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    // Offsets −7, 0 and +7.
                    m_dwAngles = (i - 1) * dwAngles + angle;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    // Offsets ±3.5.
                    m_dwAngles = i * dwAngles + angle - dwAngles / 2;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
            case 1:
                // A single bullet flies along the centre angle itself.
                m_dwAngles = angle;
                vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                break;
            // Counts of 0, below 0 or above 8 get the same three-bullet spread as a count of 3.
            default: for (int i = 0; i < 3; i++)
                {
                    m_dwAngles = (i - 1) * dwAngles + angle;
                    vdir = GetCurvePos(1.0f, m_dwAngles).normalized;
                    vdirNew = new Vector3(vdir.x, m_MoveDir.y, vdir.z);
                    vPos = GetCurvePos(new Vector3(_CenterPos.x, _CenterPos.y, _CenterPos.z + dwDis), dwRadius, m_dwAngles);
                    bullet = JF_BulletManager.Instance.GetEnemyBullet(bulletType);
                    bullet.SetMoveDir(vPos, vdirNew, m_eBulletType.Enemy, _Attack);
                }
                break;
        }
    }


    #endregion
}
