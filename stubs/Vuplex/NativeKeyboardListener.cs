// Stands in for Vuplex's Vuplex.WebView.Internal.NativeKeyboardListener (and KeyboardEventArgs):
// raises key down and key up for the keys the engine's Input reports, with the held modifiers.
using System;
using UnityEngine;

namespace Vuplex.WebView.Internal
{
    public class KeyboardEventArgs : EventArgs
    {
        public KeyboardEventArgs(string key, KeyModifier modifiers) { Key = key; Modifiers = modifiers; }
        public string Key { get; }
        public KeyModifier Modifiers { get; }
    }

    public class NativeKeyboardListener : MonoBehaviour
    {
        static readonly KeyCode[] codes = (KeyCode[])Enum.GetValues(typeof(KeyCode));

        public event EventHandler<KeyboardEventArgs> KeyDownReceived;
        public event EventHandler<KeyboardEventArgs> KeyUpReceived;

        public static NativeKeyboardListener Instantiate() =>
            new GameObject("NativeKeyboardListener").AddComponent<NativeKeyboardListener>();

        void Update()
        {
            var modifiers = (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? KeyModifier.Shift : 0)
                | (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) ? KeyModifier.Control : 0)
                | (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt) ? KeyModifier.Alt : 0);
            foreach (var code in codes)
            {
                if (Input.GetKeyDown(code)) KeyDownReceived?.Invoke(this, new KeyboardEventArgs(KeyName(code), modifiers));
                if (Input.GetKeyUp(code)) KeyUpReceived?.Invoke(this, new KeyboardEventArgs(KeyName(code), modifiers));
            }
        }

        /// <summary>The web's key name: "a" for A, "1" for Alpha1, "Enter" for Return, else the code's name.</summary>
        static string KeyName(KeyCode code)
        {
            string name = code.ToString();
            if (name.Length == 1) return name.ToLowerInvariant();
            if (name.StartsWith("Alpha")) return name.Substring(5);
            return code == KeyCode.Return ? "Enter" : name;
        }
    }
}
