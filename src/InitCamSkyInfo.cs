/*
 * Caches its own transform on Awake and holds an inspector-set array of skybox materials; Start
 * and SetSkyBox have empty bodies.
 */
using UnityEngine;

public class InitCamSkyInfo : MonoBehaviour
{
    public Material[] m_matSkyBoxs;

    Transform[] m_trsChilds;
    Transform m_trsSelf;

    void Awake()
    {
        m_trsSelf = transform;
    }

    void Start()
    {
    }

    void SetSkyBox(int index)
    {
    }
}
