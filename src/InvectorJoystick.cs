/*
 * On-screen joystick that feeds CrossPlatformInputManager virtual axes. Enabling it registers or
 * reuses the named axes. Dragging moves the knob within MovementRange of its start and writes the
 * scaled offset to the axes, and releasing snaps it back. Public flags can zero the input or force
 * the vertical axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class InvectorJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    /// <summary>
    /// Also divides the knob offset, so a full-range push gives an axis value of 1.
    /// </summary>
    public int MovementRange = 100;
    public enum AxisOption
    {
        Both,
        OnlyHorizontal,
        OnlyVertical
    }

    public AxisOption axesToUse = AxisOption.Both;
    public string horizontalAxisName = "Horizontal";
    public string verticalAxisName = "Vertical";
    public bool isDisable, forceInputPositive, forceInputNegative, resetForceInput;

    private Vector3 m_StartPos;
    private bool m_UseX;
    private bool m_UseY;
    private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
    private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

    void Start()
    {
        m_StartPos = transform.position;
    }

    void OnEnable()
    {
        CreateVirtualAxes();
    }

    public void ResetJoystickY()
    {
        m_VerticalVirtualAxis.Update(0);
    }

    void UpdateVirtualAxes(Vector3 value)
    {
        // With range 100, a knob moved 50 right and 100 up gives delta (-50,-100), then y flips to
        // 100 and scaling gives (-0.5,1). Horizontal receives 0.5 and vertical receives 1.
        var delta = m_StartPos - value;
        delta.y = -delta.y;
        delta /= MovementRange;
        if (isDisable)
        {
            delta.x = 0; delta.y = 0;
        }
        // The force flags override even isDisable and are checked in the order positive, negative,
        // reset.
        if (forceInputPositive)
            delta.y = 1;
        else if (forceInputNegative)
            delta.y = -1;
        else if (resetForceInput)
            delta.y = 0;

        if (m_UseX)
        {
            m_HorizontalVirtualAxis.Update(-delta.x);
        }

        if (m_UseY)
        {
            m_VerticalVirtualAxis.Update(delta.y);
        }
    }

    void CreateVirtualAxes()
    {
        // set axes to use
        m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
        m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

        // create new axes based on axes to use
        if (m_UseX)
        {
            m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
            // If the name is already registered, this component shares the existing axis instead
            // of adding a duplicate.
            if (!CrossPlatformInputManager.AxisExists(horizontalAxisName)) CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
            else m_HorizontalVirtualAxis = CrossPlatformInputManager.VirtualAxisReference(horizontalAxisName);
        }
        if (m_UseY)
        {
            m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
            if (!CrossPlatformInputManager.AxisExists(verticalAxisName)) CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
            else m_VerticalVirtualAxis = CrossPlatformInputManager.VirtualAxisReference(verticalAxisName);
        }
    }

    public void OnDrag(PointerEventData data)
    {
        Vector3 newPos = Vector3.zero;

        if (m_UseX)
        {
            int delta = (int)(data.position.x - m_StartPos.x);
            newPos.x = delta;
        }

        if (m_UseY)
        {
            int delta = (int)(data.position.y - m_StartPos.y);
            newPos.y = delta;
        }

        // Limits the combined offset to a circle, so a drag of (100,100) with range 100 ends near
        // (70.7,70.7).
        transform.position = Vector3.ClampMagnitude(newPos, MovementRange) + m_StartPos;
        UpdateVirtualAxes(transform.position);
    }

    public void OnPointerUp(PointerEventData data)
    {
        transform.position = m_StartPos;
        // The start position gives a zero delta, so both axes return to 0 unless a force flag is
        // set.
        UpdateVirtualAxes(m_StartPos);
    }

    public void OnPointerDown(PointerEventData data) { }

    void OnDisable()
    {

    }
}
