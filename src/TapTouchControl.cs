/*
 * Turns pointer down and up on this UI element into tap, double-tap and hold events, raised
 * through static events, with the last awakened instance kept in a static field. Update times the
 * press in scaled time. A release before holdTime counts as a tap, and holding past holdTime
 * raises hold down, then hold up on release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TapTouchControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static TapTouchControl instance;

    public delegate void SingleTap();
    public static event SingleTap OnSingleTap;

    public delegate void DoubleTap();
    public static event DoubleTap OnDoubleTap;

    public delegate void HoldDown();
    public static event HoldDown OnHoldDown;

    public delegate void HoldUp();
    public static event HoldUp OnHoldUp;

    public float holdTime = 0.200f;

    public int tapCount;
    public bool singleTap, doubleTap, hold;
    public float timer;
    bool pressed, released;


    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if(pressed)
        {
            timer += Time.deltaTime;
        }

        // The first quick release raises a single tap and opens a 0.2 second window. Clearing
        // released here stops the double-tap check below from firing in the same frame.
        if (released && timer < holdTime && !singleTap)
        {
            singleTap = true;
            released = false;
            if(OnSingleTap != null)
            {
                OnSingleTap();
            }
            StartCoroutine(ResetSingleTap());
        }

        // A second quick release inside that window raises a double tap, so a double tap always
        // comes after a single-tap event.
        if(released && timer < holdTime && singleTap && !doubleTap)
        {
            doubleTap = true;
            released =  false;
            if(OnDoubleTap != null)
            {
                OnDoubleTap();
            }
            StartCoroutine(ResetDoubleTap());
        }

        if(pressed && timer > holdTime && !hold)
        {
            hold = true;
            if(OnHoldDown != null)
            {
                OnHoldDown();
            }
        }

        if(!pressed && hold)
        {
            hold = false;
            if(OnHoldUp != null)
            {
                OnHoldUp();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timer = 0;
        pressed = true;
        released = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
        released = true;
    }

    public IEnumerator ResetSingleTap()
    {
        yield return new WaitForSeconds(0.2f);
        singleTap = false;
    }

    public IEnumerator ResetDoubleTap()
    {
        yield return new WaitForSeconds(0.2f);
        doubleTap = false;
    }

}
