// Stand-in for the EasyMobile plug-in's native alerts and sharing (EasyMobile), a plain stand-in:
// the alert waits for the host's answer and the shared text is recorded.
using System;
using UnityEngine;

namespace EasyMobile
{
    public class NativeUI
    {
        public class AlertPopup
        {
            public event Action<int> OnComplete;
            /// <summary>Host-facing: the alert on screen, or null.</summary>
            public static AlertPopup Current { get; internal set; }
            /// <summary>Host-facing: the user presses button index.</summary>
            public void Answer(int button)
            {
                Current = null;
                OnComplete?.Invoke(button);
            }
        }

        public static AlertPopup ShowTwoButtonAlert(string title, string message, string button1, string button2)
        {
            Host.Record($"alert {title}: {message} [0 {button1}] [1 {button2}]");
            return AlertPopup.Current = new AlertPopup();
        }
    }

    public static class Sharing
    {
        public static void ShareText(string text, string subject = "") { Host.Record("shared " + text); }
    }
}
