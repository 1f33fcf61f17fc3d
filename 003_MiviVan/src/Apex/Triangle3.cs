namespace Apex
{
    /// <summary>
    /// Triangle3 - A triangle (3 points) in space.
    /// </summary>
    public partial class Triangle3
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Triangle3()
        {
        }
    }
}
