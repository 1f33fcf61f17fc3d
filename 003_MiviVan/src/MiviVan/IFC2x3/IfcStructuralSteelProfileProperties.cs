using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The <see cref="IfcStructuralSteelProfileProperties"/> defines a set of section properties of a one by one defined steel profile. The <see cref="IfcStructuralSteelProfileProperties"/> inherit the available properties of <see cref="IfcStructuralProfileProperties"/>.
    /// </summary>
    /// <seealso cref="IfcStructuralProfileProperties"/>
    [ApexResource(ClassID.IfcStructuralSteelProfileProperties)]
    public class IfcStructuralSteelProfileProperties : IfcStructuralProfileProperties
    { // ENTITY
        public new const string TypeName = "IFCSTRUCTURALSTEELPROFILEPROPERTIES";

        private double? shearAreaZ;
        private double? shearAreaY;
        private double? plasticShapeFactorY;
        private double? plasticShapeFactorZ;

        /// <summary>
        /// The shear area in Z direction.
        /// </summary>
        [ApexResource(350)]
        public double? ShearAreaZ
        {
            get { return this.shearAreaZ; }
        }

        /// <summary>
        /// The shear area in Y direction.
        /// </summary>
        [ApexResource(351)]
        public double? ShearAreaY
        {
            get { return this.shearAreaY; }
        }

        /// <summary>
        /// The shape factor for the plastic moment about the major axis. It is either taken from national steel standard or can be calculated from profile dimensions.
        /// </summary>
        [ApexResource(352)]
        public double? PlasticShapeFactorY
        {
            get { return this.plasticShapeFactorY; }
        }

        /// <summary>
        /// The shape factor for the plastic moment about minor axis. It is either taken from national steel standard or can be calculated from profile dimensions.
        /// </summary>
        /// <remarks>
        /// Note. For profiles that have two axes of symmetry the value will be 1.5.
        /// </remarks>
        [ApexResource(353)]
        public double? PlasticShapeFactorZ
        {
            get { return this.plasticShapeFactorZ; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.shearAreaZ = this.GetOptionalDouble(23);
            this.shearAreaY = this.GetOptionalDouble(24);
            this.plasticShapeFactorY = this.GetOptionalDouble(25);
            this.plasticShapeFactorZ = this.GetOptionalDouble(26);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.shearAreaZ);
            ar.SerializeExFloat(ref this.shearAreaY);
            ar.SerializeExFloat(ref this.plasticShapeFactorY);
            ar.SerializeExFloat(ref this.plasticShapeFactorZ);
        }
    }
}
