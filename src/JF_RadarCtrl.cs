/*
 * Mirrors monsters on a radar panel. SetRadar takes a dot from a pool and maps the monster's
 * transform to it, and Update repositions every mapped dot from its monster's x and z each frame
 * and turns the player marker against the camera's yaw. DeleteRadar hides the dot and drops the
 * mapping so the pool can reuse it.
 */
using UnityEngine;
using System.Collections.Generic;

public class JF_RadarCtrl : MonoBehaviour 
{
    public List<GameObject> m_lstPoints = new List<GameObject>();                               // 场景中所有怪物节点
    public Dictionary<Transform, Transform> m_dicPoint = new Dictionary<Transform, Transform>();// 所有怪物的雷达小点

    private Transform m_trsSelf;
    private Transform m_trsRaderParent;                                                         // 所有怪物的挂靠点
    private GameObject m_objPrefabRadarPoint;                                                   // 场景中雷达的小点的预制体
    private Transform m_objPlayerRot;                                                           // 雷达的旋转标识变换器
    public float m_dwScale = 2.5f;

    void Awake()
    {
        m_trsSelf = transform;
        m_lstPoints = new List<GameObject>();
        m_dicPoint = new Dictionary<Transform, Transform>();
        m_objPrefabRadarPoint = Resources.Load<GameObject>("JF_Prefabs/RadarPoint");
        // Requires RadarPanel/RadarBg with a PlayerRotParent child under this object; new dots are
        // parented to RadarBg.
        m_trsRaderParent = m_trsSelf.Find("RadarPanel/RadarBg");
        m_objPlayerRot = m_trsRaderParent.Find("PlayerRotParent");
    }

    void Update()
    {
        foreach (KeyValuePair<Transform, Transform> _cRader in m_dicPoint)
        {
            // World x and z become local x and y, times 2.5 by default: a monster at x 2, z 10
            // shows at (5, 25).
            _cRader.Value.localPosition = new Vector3(_cRader.Key.position.x, _cRader.Key.position.z, 0) * m_dwScale;               // 雷达小点显示
        }

        m_objPlayerRot.localEulerAngles = new Vector3(0, 0, -Camera.main.transform.eulerAngles.y);                                  // 雷达上方的标识点现实与相机一致
    }

    public GameObject GetRadarPoint()
    {
        GameObject go = null;
        if (m_lstPoints.Count > 0)
        {
            // Any hidden dot is reused; a new one is made and pooled only when none is free.
            go = m_lstPoints.Find(t => !t.activeSelf);                           // 查找到没有使用的对象 
        }

        if (go == null)
        {
            go = GameObject.Instantiate(m_objPrefabRadarPoint);
            go.transform.SetParent(m_trsRaderParent);
            go.transform.localScale = Vector3.one;
            m_lstPoints.Add(go);
        }
        
        return go;
    }

    public void SetRadar(Transform _trsMonster)
    {
        GameObject obj = GetRadarPoint();
        obj.SetActive(true);
        obj.transform.localPosition = new Vector3(_trsMonster.position.x, _trsMonster.position.z) * m_dwScale;
        // Dictionary.Add throws if this monster is already registered; DeleteRadar's indexer
        // likewise throws for one that is not.
        m_dicPoint.Add(_trsMonster, obj.transform);
    }

    public void DeleteRadar(Transform _trsMonster)
    {
        Transform _trsRadarPoint = m_dicPoint[_trsMonster];
        _trsRadarPoint.gameObject.SetActive(false);
        m_dicPoint.Remove(_trsMonster);
    }
}
