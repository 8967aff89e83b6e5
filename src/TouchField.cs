using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag area. While pressed, TouchDist is the pointer's move since the last frame; otherwise it is
/// zero.
/// </summary>
public class TouchField : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 TouchDist;
    public bool Pressed;

    Vector2 pointerOld;

    void Update()
    {
        if (Pressed)
        {
            TouchDist = (Vector2)Input.mousePosition - pointerOld;
            pointerOld = Input.mousePosition;
        }
        else
        {
            TouchDist = Vector2.zero;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Pressed = true;
        pointerOld = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Pressed = false;
    }
}
