// Stand-in for the asset-store component ParticleScaler: setting particleScale scales its object.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    float m_dwScale = 1f;

    public float particleScale
    {
        get { return m_dwScale; }
        set
        {
            transform.localScale = transform.localScale * (value / m_dwScale);
            m_dwScale = value;
        }
    }
}
