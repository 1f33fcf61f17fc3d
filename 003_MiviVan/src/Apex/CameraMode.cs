/*
 * Binds one named camera mode to a mouse-button code and up to two held keys. Unbind only sets the
 * button to "unbound" and leaves the keys unchanged. BoundTo matches when the button is equal and
 * either the first key matches or a set second key does.
 */
using System;
using System.Windows.Forms;

namespace Apex
{
    public class CameraMode
    {
        public string name;
        public string MouseButton { get; private set; }
        public Keys Modifier { get; private set; }
        public Keys Modifier2 { get; private set; }


        public CameraMode(string name, string keys = "unbound")
        {
            this.name = name;
            Bind(keys, Keys.None, Keys.None);
        }
        public CameraMode(string name, string keys, Keys modifier)
        {
            this.name = name;
            Bind(keys, modifier, Keys.None);
        }
        public CameraMode(string name, string keys, Keys modifier, Keys modifier2)
        {
            this.name = name;
            Bind(keys, modifier, modifier2);
        }
        /// <summary>
        /// Gives, for example, "l orbit None"; a null button shows as "-".
        /// </summary>
        public override string ToString() => (MouseButton ?? "-") + $" {name} {Modifier}";
        public void Bind(string button)
        {
            MouseButton = button;
            Modifier = Keys.None;
            Modifier2 = Keys.None;
        }
        public void Bind(string button, Keys modifier)
        {
            MouseButton = button;
            Modifier = modifier;
            Modifier2 = Keys.None;
        }
        public void Bind(string button, Keys modifier, Keys modifier2)
        {
            MouseButton = button;
            Modifier = modifier;
            Modifier2 = modifier2;
        }
        public void Unbind()
        {
            MouseButton = "unbound";
        }
        public bool Bound
        {
            get
            {
                // True when the button code occurs within "lmr12", which holds for each single
                // code and not for "unbound".
                return "lmr12".IndexOf(MouseButton) != -1;
            }
        }
        public bool BoundTo(string keys, Keys modifier, Keys modifier2)
        {
            // The button must match exactly, then the first key decides, else a second key that is
            // set. With Modifier M and Modifier2 None, ("l", M, None) gives true and ("l", None,
            // None) gives false.
            if (MouseButton != keys)
                return false;
            if (Modifier == modifier)
                return true;
            return Modifier2 != Keys.None && Modifier2 == modifier2;
        }
    }
}
