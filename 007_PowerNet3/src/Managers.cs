namespace PowerNet3
{
    /// <summary>
    /// The viewer's shared managers. PN3 builds them in order at launch and sets them back to null
    /// when the viewer is cleared.
    /// </summary>
    public static class Managers
    {
        public static ViewHandler ViewManager;
        public static PNetInterface InterfaceManager;
        public static PNShapeManager ShapeManager;
        public static PNRenderEngine RenderEngine;
        public static PNRenderEngine CompactRenderEngine;
        public static PrinterLayoutSettings_manager PrntLayoutMan;
        public static PNetLayoutEngine LayoutManager;
    }

    public enum GroupDataType { Summary, Code }

    /// <summary>
    /// One group (a summary or a code entry) that the layout engines band tasks by.
    /// </summary>
    public interface GroupData
    {
        GroupDataType Typename { get; }
        string DisplayValue { get; }
        int ID { get; }
    }

    /// <summary>
    /// A layout engine places tasks and links on a display grid.
    /// </summary>
    public interface PNetLayoutEngine
    {
        void Clear();
        GraphDispalyGrid GetGrid();
    }
}
