namespace Apex
{
    using System.Windows.Forms;
    using static Apex.Plan;

    /// <summary>
    /// Base for interactive plan view mouse tools; subclasses override only the hooks they need,
    /// and every default hook does nothing.
    /// </summary>
    public abstract class Tool
    {
        public IDC dc { get; set; }

        public Tool ParentTool { get; set; }

        public MouseChord Chord { get; set; }

        public Plan.View PlanView { get; protected set; }

        /// <summary>
        /// True while the Shift key is pressed.
        /// </summary>
        public static bool ShiftPressed =>
            (Control.ModifierKeys & Keys.Shift) != 0;

        /// <summary>
        /// True while the Ctrl key is pressed.
        /// </summary>
        public static bool ControlPressed =>
            (Control.ModifierKeys & Keys.Control) != 0;

        /// <summary>
        /// True while the Alt key is pressed.
        /// </summary>
        public static bool AltPressed =>
            (Control.ModifierKeys & Keys.Alt) != 0;

        /// <summary>
        /// True while the S key is pressed.
        /// </summary>
        public static bool SnapPressed =>
            Win32.Pressed(Keys.S);

        /// <summary>
        /// Returning false by default means a tool that does not override this reports that it did
        /// not start from the pick.
        /// </summary>
        public virtual bool Init(PickInfo pick) => false;

        public virtual void OnMove(PickInfo pickInfo)
        {
        }

        /// <summary>
        /// Returns true by default, which a caller may read as the tool having finished on mouse
        /// release.
        /// </summary>
        public virtual bool OnUp() => true;

        public virtual void OnCancel()
        {
        }

        public virtual void OnRender(RenderContext context)
        {
        }

        /// <summary>
        /// Sets all four context values together so a tool never holds a parent, device context or
        /// chord from a different view.
        /// </summary>
        internal void SetContext(Tool parentTool, IDC dc, MouseChord chord, Plan.View view)
        {
            ParentTool = parentTool;
            this.dc = dc;
            Chord = chord;
            PlanView = view;
        }

        /// <summary>
        /// Handles a mouse move or click action.
        /// </summary>
        internal virtual void OnMouse(PickInfo pick)
        {
        }

        /// <summary>
        /// OnMouseWheel is called when the mouse wheel is turned while this tool is active.
        /// </summary>
        internal virtual bool OnMouseWheel(float wheelNotchesTowardsScreen) => false;
    }
}
