namespace Apex
{
    /// <summary>
    /// A dummy identifier node replacing unknown identifiers
    /// </summary>
    [ApexResource(ClassID.MissingIdentifier)]
    public class MissingIdentifier : Node
    {
        /// <summary>
        /// A single-member enum, so the placeholder exposes the same property shape as typed nodes.
        /// </summary>
        public enum DummyType
        {
            Blank = 0
        }

        /// <summary>
        /// Always Blank, whatever the node replaces.
        /// </summary>
        public DummyType PredefinedType
        {
            get
            {
                return DummyType.Blank;
            }
        }
    }
}
