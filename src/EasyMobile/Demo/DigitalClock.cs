/*
 * Writes the local time into the attached Text each frame as a 12-hour "hh:mm:ss" string with no
 * AM/PM marker.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EasyMobile.Demo
{
    [AddComponentMenu("")]
    [RequireComponent(typeof(Text))]
    public class DigitalClock : MonoBehaviour
    {
        Text clockText;

        void Start()
        {
            clockText = GetComponent<Text>();    
        }

        void Update()
        {
            clockText.text = System.DateTime.Now.ToString("hh:mm:ss");
        }
    }
}
