/*
 * Moves the player sideways from the camera's yaw and banks the model toward the motion. Yaw
 * within 90 degrees of forward maps to an x position, and changes in that position drive roll and
 * yaw tilt. ChangePlayerSkin only recolours the emission of the mesh's material.
 */
using UnityEngine;

public class JF_PlayerCtrl : MonoBehaviour 
{
    private Transform m_trsSelf;
    public Transform m_trsCamera;
    public MeshRenderer m_meshRender;
    public Material[] m_mats;                                // 三种材质的球体

    private float m_dwPlaneX;
    private float m_dwCamY;
    private float m_dwOffset;
    private float m_dwCurOffset;
    private float m_dwCurYOffset;
    private float m_dwMaxOffset;
    private float m_dwLastXValue;

    private float m_dwPlaneXMaxOffset = 4.2f;                // 对象的任意位置范围
    private float m_dwRatio = 0.5f;                        // 飞机的左右偏移幅度转化比

    private void Awake()
    {
        m_trsSelf = transform;
    }

    void Update()
    {
        m_dwCamY = m_trsCamera.localEulerAngles.y;
        // Yaw between 90 and 270, facing backward, leaves position and tilt unchanged for that
        // frame.
        if (m_dwCamY < 270 && m_dwCamY > 90)
        {
            return;
        }

        if (m_dwCamY <= 90)
        {
            // Yaw is divided by 20 and clamped to ±1, so 20 degrees reaches the full 4.2 offset:
            // yaw 10 gives x 2.1, and yaw 350 becomes -10 below and gives -2.1.
            m_dwPlaneX = Mathf.Clamp(Mathf.Clamp(m_dwCamY, -90f, 90f) / 20f, -1f, 1f) * m_dwPlaneXMaxOffset;
        }
        else if (m_dwCamY >= 270)
        {
            m_dwCamY = m_dwCamY - 360;
            m_dwPlaneX = Mathf.Clamp(Mathf.Clamp(m_dwCamY, -90f, 90f) / 20f, -1f, 1f) * m_dwPlaneXMaxOffset;
        }


        // The step is sampled only every fifth frame and held, scaled once, until the next sample.
        if (Time.frameCount % 5 == 0)
        {
            m_dwOffset = m_dwPlaneX - m_dwLastXValue;
            m_dwLastXValue = m_dwPlaneX;                         // 当前帧的距离   上一帧的距离          
            m_dwOffset = m_dwOffset / m_dwRatio;
        }

        // The peak only grows, and only from positive steps; the check is on the old peak, so one
        // step can carry it past 30 before it freezes.
        if(m_dwMaxOffset <= m_dwOffset && m_dwMaxOffset <= 30)
        {
            m_dwMaxOffset = m_dwOffset;                     // 这一秒过程中有多大的变化
        }

        if (Mathf.Abs(m_dwOffset) > 0.5f)
        {
            // The model banks against the motion with the peak magnitude; the second lerp starts
            // from the roll just computed, so the yaw tilt trails the roll.
            m_dwCurOffset = Mathf.Lerp(m_dwCurOffset, m_dwOffset > 0? -m_dwMaxOffset: m_dwMaxOffset, 0.05f);            // 飞机的倾斜值越大 ，则飞机的倾斜度越小
            m_dwCurYOffset = Mathf.Lerp(m_dwCurOffset, m_dwOffset > 0 ? -m_dwMaxOffset : m_dwMaxOffset, 0.05f);
        }
        else
        {
            m_dwCurOffset = Mathf.Lerp(m_dwCurOffset, 0f, 0.03f);
            m_dwCurYOffset = Mathf.Lerp(m_dwCurOffset, 0f, 0.03f);
        }

        transform.eulerAngles = new Vector3(0f, -m_dwCurYOffset * 0.6f, m_dwCurOffset * 0.7f);
        m_trsSelf.position = new Vector3(m_dwPlaneX, m_trsSelf.position.y, m_trsSelf.position.z);
    }

    public void ChangePlayerSkin(ePlayerSkin _ePlayerSkin)
    {
        switch (_ePlayerSkin)
        {
            case ePlayerSkin.eRed:
                m_meshRender.material.SetColor("_Emission", new Color(0.9f, 0, 0, 1));
                break;
            case ePlayerSkin.eBlue:
                m_meshRender.material.SetColor("_Emission", new Color(0  , 0.2f,  1, 1));
                break;
            case ePlayerSkin.eYellow:
                m_meshRender.material.SetColor("_Emission", new Color(1, 1, 0, 1));
                break;
            default:
                break;
        }
    }
}
