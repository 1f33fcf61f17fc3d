using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The single force warping applies a prescribed warping moment to an structural load cases. 
    /// </summary>
    [ApexResource(ClassID.IfcStructuralLoadSingleForceWarping)]
    public class IfcStructuralLoadSingleForceWarping : IfcStructuralLoadSingleForce
    {     // ENTITY
        public new const string TypeName = "IFCSTRUCTURALLOADSINGLEFORCEWARPING";

        /// <summary>
        /// Null means the warping moment was omitted.
        /// </summary>
        private double? warpingMoment;

        /// <summary>
        /// The prescribed warping moment for this load case.
        /// </summary>
        [ApexResource(320)]
        public double? WarpingMoment
        {
            get { return this.warpingMoment; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 7 follows the base force attributes.
            this.warpingMoment = this.GetOptionalDouble(7);
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.warpingMoment);
        }
    }
}
