/*
 * Shows a floating text tip that waits 0.4 seconds, then drifts up and fades out each frame,
 * destroying itself once transparent. Awake records the start position and color and schedules
 * CanUp, whose flag gates Update.
 */
using UnityEngine;

public class TipsSingle : MonoBehaviour
{
    public Transform m_trsSelf;
    private Vector3 m_v3InitPos;
    private Vector3 m_v3EndPos;
    private TextMesh m_textMeshTips;
    private Color m_colorEnd;
    private bool isCanUp = false;

    private eTipsDestroy tipsDestroy = eTipsDestroy.Destory;

    void Awake()
    {
        m_trsSelf = transform;
        m_textMeshTips = m_trsSelf.GetComponent<TextMesh>();
        m_v3InitPos = m_trsSelf.position;
        m_v3EndPos = m_v3InitPos + new Vector3(0f, 0.7f, 0);
        m_colorEnd = new Color(m_textMeshTips.color.r, m_textMeshTips.color.g, m_textMeshTips.color.b, 0);


        // Until CanUp runs, Update leaves the tip still and opaque.
        Invoke("CanUp", 0.4f);
    }

    void CanUp()
    {
        isCanUp = true;
    }

    void Update()
    {
        if (isCanUp)
        {
            if (tipsDestroy == eTipsDestroy.Destory)
            {
                m_trsSelf.position = Vector3.MoveTowards(m_trsSelf.position, m_v3EndPos, 0.03f);
                // Steps are per frame, not scaled by time: alpha 1 reaches 0 after 34 frames.
                float a = Mathf.MoveTowards(m_textMeshTips.color.a, 0, 0.03f);
                m_textMeshTips.color = new Color(m_colorEnd.r, m_colorEnd.g, m_colorEnd.b, a);
                // MoveTowards lands exactly on its target, so this exact comparison does become
                // true.
                if (a == 0)
                {
                    GameObject.Destroy(gameObject);
                }
            }
        }
    }
}
