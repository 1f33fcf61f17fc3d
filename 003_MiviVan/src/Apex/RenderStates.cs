namespace Apex
{
    public static class RenderStates
    {
        /// <summary>
        /// Reference numbers for IDC.PushTransform and PopTransform.
        /// </summary>
        public static class Transform
        {
            public const int World = (int)Matrix.Transforms.World;
        }
    }
}

namespace Apex
{
    /// <summary>Transform stack reference numbers of the renderer's masks (IDC.PushTransform/PopTransform).</summary>
    public static class TRANSMASK
    {
        public const int TM_TOCAMERA = 74;
    }

    /// <summary>Vertex data selection for DisplayList.PlaceMesh: every component of the vertices.</summary>
    public static class VXD
    {
        public const int all = -1;
    }
}
