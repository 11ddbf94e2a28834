using System;
using UnityEngine;

namespace MainNative
{
    /// <summary>
    /// Native (OS) dialogs.
    /// </summary>
    public static class MainNativeController
    {
        /// <summary>
        /// Shows a native dialog with one or two buttons; onClose gets the pressed button's index.
        /// This build has no native UI: the dialog is written to the log and no button is pressed,
        /// so onClose is not called.
        /// </summary>
        public static void ShowDialog(string title, string body, string buttonYes, string buttonNo, Action<int> onClose)
        {
            Debug.LogFormat("Native dialog: {0}: {1} [{2}{3}]", title, body, buttonYes, buttonNo == null ? string.Empty : " / " + buttonNo);
        }
    }
}
