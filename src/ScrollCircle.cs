/*
 * Turns a ScrollRect into a virtual joystick. While dragging, content that moves more than 2 units
 * from the centre is snapped to 50 units along the drag direction. ForceVector exposes that unit
 * direction with x stretched by 1.2, and it returns to zero when the drag ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ScrollCircle : ScrollRect
{
    public Vector2 m_ForceVector;
    public Vector2 ForceVector
    {
        get { return m_ForceVector; }
        // The setter discards its value; writes go only through the public field.
        private set { }
    }

    protected override void Start()
    {
        base.Start();
        m_ForceVector = Vector2.zero;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector2 contentPosition = this.content.anchoredPosition;
        if (contentPosition.magnitude > 2)
        {
            contentPosition = contentPosition.normalized * 50;
            SetContentAnchoredPosition(contentPosition);
        }

        m_ForceVector = contentPosition.normalized;
        // Example: a drag straight right gives (1.2, 0), and a diagonal of (0.707, 0.707) gives
        // (0.849, 0.707).
        m_ForceVector = new Vector2(m_ForceVector.x * 1.2f, m_ForceVector.y * 1.0f);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        m_ForceVector = Vector2.zero;
    }
}
