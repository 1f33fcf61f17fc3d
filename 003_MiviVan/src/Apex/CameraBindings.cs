/*
 * Holds the table that maps mouse buttons and held keys to camera modes, kept as three lists:
 * modes for perspective views, modes for orthographic views, and modes for either. Buttons are
 * one-character codes and held keys are Keys values. SetMouseButtonMode rebinds a mode by name
 * from text, freeing whatever mode held the same button and key. MatchRelevantModes reads the live
 * keyboard state to find the modes a press should start. ApplyDragBindings gives the alignment
 * modes their buttons and keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Apex
{
    public class CameraBindings
    {
        public const Keys NoKey = Keys.None;

        /// <summary>
        /// These five codes are the only strings CameraMode.Bound accepts as one single button.
        /// </summary>
        public const string LeftButton = "l";
        public const string MiddleButton = "m";
        public const string RightButton = "r";
        public const string X1Button = "1";
        public const string X2Button = "2";
        
        public static string DebugTrill = "1mm1";

        /// <summary>
        /// Perspective-only modes; those built without a button stay unbound until bound later.
        /// </summary>
        public CameraMode perspectiveFly = new CameraMode("fly");
        public CameraMode perspectiveTurnFixed = new CameraMode("turn fixed", LeftButton);
        public CameraMode perspectiveTurnFree = new CameraMode("turn free");
        public CameraMode perspectiveOrbit = new CameraMode("orbit", MiddleButton);
        public CameraMode perspectiveSlideHorizontal = new CameraMode("slide horizontal", RightButton);
        public CameraMode perspectiveSlideVertical = new CameraMode("slide vertical");
        public CameraMode perspectiveMultiSelect = new CameraMode("multi select");
        List<CameraMode> perspectiveModes;

        /// <summary>
        /// Orthographic-only modes.
        /// </summary>
        public CameraMode orthoOrbit = new CameraMode("orbit", LeftButton);
        public CameraMode orthoScale = new CameraMode("scale", MiddleButton);
        public CameraMode orthoSlide = new CameraMode("slide", RightButton);
        public CameraMode multiSelect = new CameraMode("multi select");
        List<CameraMode> orthoModes;

        public static CameraBindings Instance = new CameraBindings();
        public CameraBindings()
        {
            // The order of each list is the order RelevantModes yields, and so the order in which
            // MatchRelevantModes returns matches.
            perspectiveModes = new List<CameraMode>()
            {
                perspectiveFly,
                perspectiveTurnFixed,
                perspectiveTurnFree,
                perspectiveOrbit,
                perspectiveSlideHorizontal,
                perspectiveSlideVertical
            };
            orthoModes = new List<CameraMode>()
            {
                orthoOrbit,
                orthoScale,
                orthoSlide
            };
            // Field initialisers run before this constructor body, so the modes declared further
            // down already exist when they are listed here; these modes apply to both kinds of
            // view.
            eitherModes = new List<CameraMode>()
            {
                rubberBand,
                multiSelect,
                alignModelHorizontal,
                alignModelHorizontalGrippy,
                alignModelYaw,
                alignModelVertical,
                alignModelVerticalGrippy,
                alignProductHorizontalGrippy,
                alignProductYaw,
                alignProductCamPlane,
                alignProductVerticalGrippy,
                alignProductGround
            };
        }

        public CameraMode rubberBand = new CameraMode("rubber band", LeftButton, Keys.ShiftKey);
        /// <summary>
        /// These read the static button and key fields when the object is built. Changing those
        /// statics later does not rebind existing modes, which is why ApplyDragBindings calls Bind
        /// on each one.
        /// </summary>
        public CameraMode alignModelHorizontalGrippy = new CameraMode("model horizontal", alignHorizontal, alignModelKey);
        public CameraMode alignModelYaw = new CameraMode("model angle", alignYaw, alignModelKey);
        public CameraMode alignModelVerticalGrippy = new CameraMode("model vertical", alignVertical, alignModelKey);
        public CameraMode alignModelHorizontal = new CameraMode("model horizontal nongrip");
        public CameraMode alignModelVertical = new CameraMode("model vertical nongrip");
        public CameraMode alignProductHorizontalGrippy = new CameraMode("product horizontal", alignHorizontal, alignProductKey);
        public CameraMode alignProductYaw = new CameraMode("product angle", alignYaw, alignProductKey);
        public CameraMode alignProductCamPlane = new CameraMode("product camera plane", alignCamPlane, alignProductKey);
        public CameraMode alignProductVerticalGrippy = new CameraMode("product vertical", alignVertical, alignProductKey);
        public CameraMode alignProductGround = new CameraMode("product ground", alignGround, alignProductKey);
        List<CameraMode> eitherModes;

        /// <summary>
        /// "unbound" is not a button code, so a mode holding it is not Bound.
        /// </summary>
        private static string alignHorizontal = "unbound",
                             alignYaw = "unbound",
                             alignCamPlane = "unbound",
                             alignVertical = "unbound",
                             alignGround = "unbound";

        private static Keys alignModelKey = NoKey,
                            alignProductKey = NoKey;
        /// <summary>
        /// Sets the static choices, then rebinds each alignment mode from them. With M held, the
        /// left button moves the model horizontally, the middle button turns it and the right
        /// button moves it vertically. Product ground takes X2 with no key.
        /// </summary>
        public void ApplyDragBindings()
        {
            alignHorizontal = LeftButton;
            alignYaw = MiddleButton;
            alignCamPlane = X2Button;
            alignVertical = RightButton;
            alignGround = X2Button;
            alignModelKey = Keys.M;
            alignProductKey = Keys.P;
            alignModelHorizontalGrippy.Bind(alignHorizontal, alignModelKey);
            alignModelYaw.Bind(alignYaw, alignModelKey);
            alignModelVerticalGrippy.Bind(alignVertical, alignModelKey);
            alignProductHorizontalGrippy.Bind(alignHorizontal, alignProductKey);
            alignProductYaw.Bind(alignYaw, alignProductKey);
            alignProductCamPlane.Bind(alignCamPlane, alignProductKey);
            alignProductVerticalGrippy.Bind(alignVertical, alignProductKey);
            alignProductGround.Bind(alignGround, NoKey);
        }

        /// <summary>
        /// Maps a key name to Keys, ignoring case. The four names map directly, and a single letter
        /// a-z becomes Keys.A plus its offset, so 'c' gives Keys.C. Null, empty or any other text
        /// gives Keys.None.
        /// </summary>
        private Keys ModifierStringToKeys(string modifier)
        {
            modifier = (modifier ?? "").ToLower();
            switch (modifier)
            {
                case "control": return Keys.ControlKey;
                case "shift": return Keys.ShiftKey;
                case "alt": return Keys.Menu;
                case "tab": return Keys.Tab;
                default:
                    if (modifier.Length == 1 && modifier[0] >= 'a' && modifier[0] <= 'z')
                        return (Keys)((int)Keys.A + (int)(modifier[0] - 'a'));
                    else
                        return Keys.None;
            }
        }
        /// <summary>
        /// Accepts the one-character codes or the words left, middle and right, in any case. Null,
        /// empty or anything else returns null, which makes the public callers stop.
        /// </summary>
        private string CanonicalButtonString(string button)
        {
            if (string.IsNullOrEmpty(button))
                return null;
            button = button.ToLower();
            switch (button)
            {
                case "l":
                case "m":
                case "r":
                case "1":
                case "2":
                    return button;
                case "left":
                    return "l";
                case "middle":
                    return "m";
                case "right":
                    return "r";
                default:
                    return null;
            }
        }
        /// <summary>
        /// Yields the list for the view kind first, then eitherModes.
        /// </summary>
        private IEnumerable<CameraMode> RelevantModes(bool perspective)
        {
            foreach (var thesemodes in new[] { perspective ? perspectiveModes : orthoModes, eitherModes })
                foreach (var thismode in thesemodes)
                    yield return thismode;
        }
        /// <summary>
        /// Every relevant mode already bound to this button and key is unbound first, so one
        /// combination never starts two modes. Any mode whose name equals the lowered name then
        /// takes the binding. An unknown button changes nothing; a name that matches no mode only
        /// frees the combination.
        /// </summary>
        public void SetMouseButtonMode(bool perspective, string modeName, string button, string modifierString = null)
        {
            button = CanonicalButtonString(button);
            if (button == null)
                return;
                    
            modeName = modeName.ToLower();
            Keys modifier = ModifierStringToKeys(modifierString);
            // Passing Keys.None as the second key makes BoundTo match on the first key alone.
            Keys dummyModifier = Keys.None;
            foreach (CameraMode mode in RelevantModes(perspective))
            {
                if (mode.BoundTo(button, modifier, dummyModifier))
                    mode.Unbind();
                if (mode.name == modeName)
                    mode.Bind(button, modifier, dummyModifier);
            }
        }
        /// <summary>
        /// As an iterator, this reads the keyboard state when enumeration starts, not when the
        /// method is called.
        /// </summary>
        public IEnumerable<CameraMode> MatchRelevantModes(bool perspective, string mouseButton)
        {
            mouseButton = CanonicalButtonString(mouseButton);
            if (mouseButton == null)
                yield break;

            // GetKeyboardState fills one byte per virtual key, and bit 0x80 set means that key is
            // down.
            byte[] modifiers = new byte[256];
            Win32.GetKeyboardState(modifiers);
            bool modifiedFound = false;
            foreach (CameraMode mode in RelevantModes(perspective))
                if (mode.MouseButton == mouseButton && mode.Modifier != Keys.None && (modifiers[(int)mode.Modifier] & 0x80) > 0)
                {
                    modifiedFound = true;
                    yield return mode;
                }
            if (!modifiedFound)
                foreach (CameraMode mode in RelevantModes(perspective))
                    if (mode.MouseButton == mouseButton && mode.Modifier == Keys.None)
                        yield return mode;
        }
    }
}
