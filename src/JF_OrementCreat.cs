using UnityEngine;

namespace _galraNor
{
    /// <summary>
    /// Sits under each terrain prefab and scatters that terrain chunk's ornaments along its
    /// OreTerriLength, as children of itself.
    /// </summary>
    public class JF_OrementCreat : MonoBehaviour
    {
        Transform m_trsSelf;

        void Awake()
        {
            m_trsSelf = transform;
        }

        // 放开已放置的装饰体
        public void DetachChildren()
        {
            m_trsSelf.DetachChildren();
        }

        /// <summary>
        /// Places UnitTer{Star,City}OreMin to Max ornaments of the current map type: mars0-2 on a
        /// star map, futureCity0-2 on a city map, within x ±30 and z over the chunk's length.
        /// </summary>
        public void CreatAroundOrement()
        {
            int wNum;
            JF_OrementType eFirstType;
            if (JF_GameData.m_eMayType == JF_MapType.star)
            {
                wNum = Random.Range(JF_GameData.UnitTerStarOreMin, JF_GameData.UnitTerStarOreMax + 1);
                eFirstType = JF_OrementType.mars0;
            }
            else
            {
                wNum = Random.Range(JF_GameData.UnitTerCityOreMin, JF_GameData.UnitTerCityOreMax + 1);
                eFirstType = JF_OrementType.futureCity0;
            }
            for (int i = 0; i < wNum; i++)
            {
                Transform trsOrement = JF_OrnamentManager.Instance.GetOrementByType((JF_OrementType)((int)eFirstType + Random.Range(0, 3)));
                trsOrement.position = new Vector3(Random.Range(-30f, 30f), 0, m_trsSelf.position.z + Random.Range(0f, JF_GameData.OreTerriLength));
                trsOrement.SetParent(m_trsSelf);
                trsOrement.gameObject.SetActive(true);
            }
        }
    }
}
