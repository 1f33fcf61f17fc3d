using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The load of type single displacement distortion describes a prescribed (partial) displacement along a single axis of the local coordinate system (e.g. rotational i.e. warping about x-axis). A displacement distortion load may be applied to linear, planar and volumetric structural analysis models.
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadSingleDisplacementDistortion)]
    public class IfcStructuralLoadSingleDisplacementDistortion : IfcStructuralLoadSingleDisplacement
    {    // ENTITY
        public new const string TypeName = "IFCSTRUCTURALLOADSINGLEDISPLACEMENTDISTORTION";

        /// <summary>
        /// Null means the distortion attribute was omitted, not that it is zero.
        /// </summary>
        private double? distortion;

        /// <summary>
        /// The value of the distortion, e.g. distortion = 0.001 m about z-axis.
        /// </summary>
        [ApexResource(320)]
        public double? Distortion
        {
            get { return this.distortion; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 7 follows the six attributes read by the base displacement load.
            this.distortion = this.GetOptionalDouble(7);
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.distortion);
        }
    }
}
