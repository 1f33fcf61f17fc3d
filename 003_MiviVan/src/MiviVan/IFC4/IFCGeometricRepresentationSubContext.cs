/*
 * Extends a geometric context with a target scale, a target view and a user-defined view name,
 * read from attributes 7 to 9 after the base chain has read 0 to 4. The view is stored as a signed
 * byte and cast back to its enum on access. Serialize appends the three fields after all base
 * fields, in the same order as they are read.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcGeometricRepresentationSubContext4)]
    public class IfcGeometricRepresentationSubContext : IfcGeometricRepresentationContext
    {
        public const string TypeName = "IFCGEOMETRICREPRESENTATIONSUBCONTEXT";

        string userDefinedTargetView;
        double? targetScale;
        /// <summary>
        /// Holds the value as returned by GetEnum; TargetView converts it back to the enum.
        /// </summary>
        sbyte targetView;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            targetScale = GetOptionalDouble(7);
            targetView = GetEnum<IfcGeometricProjectionEnum>(8);
            userDefinedTargetView = GetOptionalValue(9, "");
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref targetScale);
            ar.Serialize(ref targetView);
            ar.Serialize(ref userDefinedTargetView);
		}
        [ApexResource(330)]
        public IfcGeometricRepresentationContext ParentContext { get { return GetChild<IfcGeometricRepresentationContext>(); } }
        [ApexResource(331)]
        public double? TargetScale { get { return targetScale; } }
        [ApexResource(332)]
        public IfcGeometricProjectionEnum TargetView { get { return (IfcGeometricProjectionEnum)targetView; } }
        [ApexResource(333)]
        public string UserDefinedTargetView { get { return userDefinedTargetView; } }

    }
}
