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
