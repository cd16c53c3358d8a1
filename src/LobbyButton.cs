/*
 * Records the pointer's world position on this rectangle at press and at drop, and logs the
 * distance between the two; OnClick has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LobbyButton : MonoBehaviour, IDropHandler, IPointerDownHandler
{
    public int m_wIndex;
    public RectTransform m_ThisRt;
    [HideInInspector]
    public Vector3 m_StartDrag;
    [HideInInspector]
    public Vector3 m_EndDrag;

    void Awake()
    {
        // Awake replaces any inspector-assigned m_ThisRt with this object's own RectTransform.
        m_ThisRt = GetComponent<RectTransform>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(m_ThisRt, eventData.position, eventData.enterEventCamera, out m_EndDrag);
        Debug.Log(Vector3.Distance(m_StartDrag, m_EndDrag));
    }

    public void OnClick()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(m_ThisRt, eventData.position, eventData.enterEventCamera, out m_StartDrag);
    }
}
