/*
 * Raises per-instance events from pointer input according to touchControlType. A single tap fires
 * on pointer down, while press-and-hold fires hold down on press and hold up on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchControls : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public TouchControlType touchControlType;

    public delegate void SingleTap();
    public event SingleTap OnSingleTap;

    public delegate void HoldDown();
    public event HoldDown OnHoldDown;

    public delegate void HoldUp();
    public event HoldUp OnHoldUp;

    /// <summary>
    /// Each event is raised only when it has subscribers.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if(touchControlType == TouchControlType.singleTap)
        {
            if(OnSingleTap != null)
            {
                OnSingleTap();
            }
        }

        if(touchControlType == TouchControlType.pressAndHold)
        {
            if(OnHoldDown != null)
            {
                OnHoldDown();
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // For single-tap controls the release is ignored.
        if(touchControlType == TouchControlType.pressAndHold)
        {
            if(OnHoldUp != null)
            {
                OnHoldUp();
            }
        }
    }
}
