/*
 * Broadcasts the color of this object's Image through a static event whenever its Button is
 * clicked, so one listener hears the choices from every chooser in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EasyMobile.Demo
{
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(Button))]
    public class ColorChooser : MonoBehaviour
    {
        /// <summary>
        /// The empty default handler lets SelectColor raise the event without a null check.
        /// </summary>
        public static event Action<Color> colorSelected = delegate {}; // Parameters: the selected color

        private Image imgComp;
        private Button btnComp;

        void Start()
        {
            imgComp = GetComponent<Image>();
            btnComp = GetComponent<Button>();

            btnComp.onClick.AddListener(SelectColor);    
        }

        public void SelectColor()
        {
            colorSelected(imgComp.color);
        }
    }
}
