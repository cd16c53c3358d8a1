/*
 * Caches its Transform in Awake, and its physics-step update does nothing.
 */
using _galraNor;
using UnityEngine;

public class SkyRotate : MonoBehaviour {

    Transform m_trsSelf;


    private void Awake()
    {
        m_trsSelf = transform;
    }

    private void FixedUpdate()
    {
    }

}
