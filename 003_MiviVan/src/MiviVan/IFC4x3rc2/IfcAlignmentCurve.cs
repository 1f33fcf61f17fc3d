/*
 * A 3D bounded curve made from a required horizontal alignment and an optional vertical alignment.
 * UToPoint passes the same distance t to both: the horizontal gives a plan position, the vertical
 * gives a height, and the height is 0 when there is no vertical alignment.
 */
using Apex;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentCurve_4x3rc2)]
    public partial class IfcAlignmentCurve : MiviVan.IFC4.IfcBoundedCurve
    {
        public new  const string TypeName = "IFCALIGNMENTCURVE";

        #region Attributes

        IfcAlignmentHorizontal horizontal;
        [ApexResource(330)]
        public IfcAlignmentHorizontal Horizontal
        {
            get { return horizontal; }
        }

        IfcAlignmentVertical vertical;
        [ApexResource(331)]
        public IfcAlignmentVertical Vertical
        {
            get { return vertical; }
        }

        /// <summary>
        /// Read from attribute 2 on each access rather than stored in a field.
        /// </summary>
        [ApexResource(332)]
        public string Tag
        {
            get { return GetOptionalString(2); }
        }
        #endregion

        /// <summary>
        /// Three dimensions, because every point from UToPoint carries a height value.
        /// </summary>
        public override int Dim => 3;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The horizontal child is required, while the vertical one may be absent, which leaves
            // vertical null.
            horizontal = GetChild<IfcAlignmentHorizontal>();
            vertical = GetOptionalChild<IfcAlignmentVertical>();
         
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref horizontal);
            ar.Serialize(ref vertical);
        }

        internal override WideVector3 UToPoint(RenderContext context, double t)
        {
            var xz = horizontal.GetXZAtDistance(context, t);
            // With no vertical alignment the curve lies at height 0 along its whole length.
            var y = vertical?.GetYAtDistance(context, t) ?? 0;
            return new WideVector3(xz, y);
        }
    }
}
