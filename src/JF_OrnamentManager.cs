/*
 * Creates and reuses the large terrain pieces and the smaller ornaments placed along z relative to
 * the camera. CreatTerrain picks city or star from the level number and places the player.
 * CreatMapOrnament then puts a terrain piece at a given z, either reusing one left far behind the
 * camera or instantiating a new one, and has its JF_OrementCreat build the surroundings. Reuse
 * depends only on distance behind the camera, never on active state. ResetOrement parks every
 * piece at z -600 so all of them can be picked again.
 */
using System.Collections.Generic;
using _galraNor;
using UnityEngine;

// 星球和装饰体生成管理器：根据当前关卡确定生成星球还是未来城市，并管理装饰体的对象池
public class JF_OrnamentManager
{
    private GameObject[] m_arrMarsPrefabs;
    private GameObject[] m_arrCityPrefabs;

    /// <summary>
    /// There is one pool per ornament type, in switch order: mars0 uses index 0 and futureCity2
    /// uses index 5.
    /// </summary>
    private List<List<GameObject>> m_listOrement = new List<List<GameObject>>();
    public GameObject m_objStarOrmentParent;
    public GameObject m_objCityOrmentParent;
    public GameObject m_objPlayer;

    List<GameObject> m_listMarsTerrains = new List<GameObject>();
    List<GameObject> m_listCitysTerrains = new List<GameObject>();
    JF_MapType _eMapType = JF_MapType.city;

    GameObject obj;
    JF_OrementCreat m_cJF_OrementCreat;

    /// <summary>
    /// This is the parking spot used by ResetOrement, far enough back that parked pieces pass the
    /// reuse tests.
    /// </summary>
    Vector3 InitV3Pos = new Vector3(0, 0, -600);
    static JF_OrnamentManager m_instance = null;

    //  单例模式
    public static JF_OrnamentManager Instance
    {
        get
        {
            // A destroyed Player compares equal to null in Unity. When that happens, a fresh
            // manager replaces this one, finds the new Player and loads the prefabs again.
            if (m_instance == null || m_instance.m_objPlayer == null)
            {
                m_instance = new JF_OrnamentManager();
            }
            return m_instance;
        }
    }

    public JF_OrnamentManager()
    {
        // 加载星球、城市和装饰体预制体
        m_objPlayer = GameObject.Find("Player");

        m_arrMarsPrefabs = new GameObject[JF_GameData.STAR_PREFAB_NUM];
        m_arrCityPrefabs = new GameObject[JF_GameData.CITY_PREFAB_NUM];

        for (int i = 0; i < JF_GameData.STAR_PREFAB_NUM; i++)
        {
            // Index 0 of each prefab array is the terrain piece and indices 1 to 3 are ornaments,
            // so each count must be at least 4. A resource that cannot be found leaves a null
            // entry.
            m_arrMarsPrefabs[i] = Resources.Load<GameObject>("JF_Ornament/Mod_Mars" + i);
        }

        for (int i = 0; i < JF_GameData.CITY_PREFAB_NUM; i++)
        {
            m_arrCityPrefabs[i] = Resources.Load<GameObject>("JF_Ornament/Mod_FutureCity" + i);
        }

        // Both roots sit at the origin, so the world positions of terrain pieces match the
        // positions CreatMapOrnament gives them.
        m_objStarOrmentParent = new GameObject("StarOrmentParent");
        m_objStarOrmentParent.transform.position = Vector3.zero;

        m_objCityOrmentParent = new GameObject("CityOrmentParent");
        m_objCityOrmentParent.transform.position = Vector3.zero;

        // Six pools, one for each ornament type handled in GetOrementByType and CreatOrement.
        for (int i = 0; i < (int)JF_OrementType.length; i++)
        {
            m_listOrement.Add(new List<GameObject>());
        }
    }

    // 根据关卡确定地图类型（偶数关卡城市，奇数关卡星球）并放置玩家
    public void CreatTerrain()
    {
        //控制当前场景为偶数城市场景，奇数星球场景
        if (JF_GameData.SELECT_LEVEL % 2 == 0)
        {
            // Level 4 gives 4 % 2 = 0, so it gets a city, while level 3 gets a star. The result is
            // stored in JF_GameData.m_eMayType.
            JF_GameData.m_eMayType = JF_MapType.city;
        }
        else
        {
            JF_GameData.m_eMayType = JF_MapType.star;
        }

        Debug.Log("Camera.Position: " + JF_UtilTools.Instance.m_trsCamera.position);

        // The player goes to a fixed height of 99, and that height is then recorded in
        // PLAYERPOSY_VALUE.
        m_objPlayer.transform.position = new Vector3(0, 99, 5);
        JF_GameData.PLAYERPOSY_VALUE = m_objPlayer.transform.position.y;
        Debug.Log("m_objPlayer.transform.position  = " + m_objPlayer.transform.position);
    }

    // 根据地图类型创建装饰体背景
    public void CreatMapOrnament(JF_MapType _MapType , float _pos)
    {
        switch (_MapType)
        {
            case JF_MapType.star:
                // _eMapType holds the type being placed and chooses the branch taken in
                // CreatOrnamentTerrain.
                _eMapType = JF_MapType.star;

                // 尝试复用已经落到镜头后方的星球
                obj = m_listMarsTerrains.Find((GameObject t) =>
                {
                    // With the camera at z 250, a star at z 140 gives -110, which is below -100,
                    // so that star is moved instead of a new one being made. The first match in
                    // list order wins.
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -100;
                });

                if (obj == null)
                {
                    // 没有可复用的，则实例化星球
                    obj = CreatOrnamentTerrain(_eMapType);
                }

                // 放置星球
                obj.transform.position = new Vector3(0, 0, _pos);
                obj.SetActive(true);

                // 分离子装饰体
                m_cJF_OrementCreat = obj.transform.GetComponentInChildren<JF_OrementCreat>();
                // Both reused and new pieces run DetachChildren and then CreatAroundOrement on the
                // JF_OrementCreat found under them.
                m_cJF_OrementCreat.DetachChildren();
                // 创建周围的装饰体
                m_cJF_OrementCreat.CreatAroundOrement();
                break;
            case JF_MapType.city:
                _eMapType = JF_MapType.city;

                // This uses the same 100-unit reuse rule as the star branch, applied to the city
                // list.
                obj = m_listCitysTerrains.Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -100;
                });
                if (obj == null)
                {
                    obj = CreatOrnamentTerrain(_eMapType);
                }

                obj.transform.position = new Vector3(0, 0, _pos);
                obj.SetActive(true);

                m_cJF_OrementCreat = obj.transform.GetComponentInChildren<JF_OrementCreat>();
                m_cJF_OrementCreat.DetachChildren();
                m_cJF_OrementCreat.CreatAroundOrement();
                break;
            // Any other map type places nothing and leaves obj unchanged.
            default:
                break;
        }
    }

    // 实例化星球或城市
    private GameObject CreatOrnamentTerrain(JF_MapType _MapType)
    {
        GameObject _obj = null;
        switch (_MapType)
        {
            case JF_MapType.star:
                // 实例化星球并放到StarOrmentParent物体下
                _obj = GameObject.Instantiate(m_arrMarsPrefabs[0]);
                _obj.transform.SetParent(m_objStarOrmentParent.transform);

                // 数据同步到管理器
                m_listMarsTerrains.Add(_obj);
                break;
            case JF_MapType.city:
                // 实例化城市并放到CityOrmentParent物体下
                _obj = GameObject.Instantiate(m_arrCityPrefabs[0]);
                _obj.transform.SetParent(m_objCityOrmentParent.transform);

                // 数据同步到管理器
                m_listCitysTerrains.Add(_obj);
                break;
            default:
                
                // Other types create nothing, and null is returned.
                break;
        }
        return _obj;
    }
    // 根据装饰体类型获取装饰体Transform
    public Transform GetOrementByType(JF_OrementType _JF_OrementType)
    {
        GameObject _obj = null;
        switch (_JF_OrementType)
        {
            case JF_OrementType.mars0:
                _obj = m_listOrement[0].Find((GameObject t) =>
                {
                    // Ornaments are reused once they are more than 45 units behind the camera, a
                    // tighter margin than the 100 used for terrain. With the camera at z 100, an
                    // ornament at z 50 gives -50, so it is reused.
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            case JF_OrementType.mars1:
                _obj = m_listOrement[1].Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            case JF_OrementType.mars2:
                _obj = m_listOrement[2].Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            case JF_OrementType.futureCity0:
                _obj = m_listOrement[3].Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            case JF_OrementType.futureCity1:
                _obj = m_listOrement[4].Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            case JF_OrementType.futureCity2:
                _obj = m_listOrement[5].Find((GameObject t) =>
                {
                    return t.transform.position.z - JF_UtilTools.Instance.m_trsCamera.position.z < -45;
                });
                break;
            default:
                break;
        }

        // When no pooled object qualifies, a new one is instantiated and pooled. Its position is
        // not set here.
        if (_obj == null)
        {
            _obj = CreatOrement(_JF_OrementType);
        }
        return _obj.transform;
    }

    // 实例化装饰体
    public GameObject CreatOrement(JF_OrementType _OrementType)
    {
        GameObject _obj = null;
        switch (_OrementType)
        {
            case JF_OrementType.mars0:
                // Each ornament prefab sits one index above its type, so mars0 uses Mars prefab 1
                // and futureCity2 uses City prefab 3. New ornaments get no parent.
                _obj = GameObject.Instantiate(m_arrMarsPrefabs[1]);
                m_listOrement[0].Add(_obj);
                break;
            case JF_OrementType.mars1:
                _obj = GameObject.Instantiate(m_arrMarsPrefabs[2]);
                m_listOrement[1].Add(_obj);
                break;
            case JF_OrementType.mars2:
                _obj = GameObject.Instantiate(m_arrMarsPrefabs[3]);
                m_listOrement[2].Add(_obj);
                break;
            case JF_OrementType.futureCity0:
                _obj = GameObject.Instantiate(m_arrCityPrefabs[1]);
                m_listOrement[3].Add(_obj);
                break;
            case JF_OrementType.futureCity1:
                _obj = GameObject.Instantiate(m_arrCityPrefabs[2]);
                m_listOrement[4].Add(_obj);
                break;
            case JF_OrementType.futureCity2:
                _obj = GameObject.Instantiate(m_arrCityPrefabs[3]);
                m_listOrement[5].Add(_obj);
                break;
            default:
                break;
        }
        return _obj;
    }
    
    // 复位所有地形和装饰体位置
    public void ResetOrement()
    {
        for (int i = 0; i < m_listMarsTerrains.Count; i++)
        {
            // Pieces are moved, not deactivated. With the camera at z above -500, z -600 passes
            // the terrain test, and above -555 it passes the ornament test, so every parked piece
            // can be reused.
            m_listMarsTerrains[i].transform.position = InitV3Pos;
        }
        for (int i = 0; i < m_listCitysTerrains.Count; i++)
        {
            m_listCitysTerrains[i].transform.position = InitV3Pos;
        }

        for (int i = 0; i < m_listOrement.Count; i++)
        {
            for (int j = 0; j < m_listOrement[i].Count; j++)
            {
                m_listOrement[i][j].transform.position = InitV3Pos;
            }
        }
    }
}
