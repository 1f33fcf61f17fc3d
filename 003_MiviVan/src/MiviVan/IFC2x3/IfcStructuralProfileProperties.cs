using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The <see cref="IfcStructuralProfileProperties"/> defines the section properties of a one by one defined profile. It inherits the properties of <see cref="IfcGeneralProfileProperties"/>.
    /// </summary>
    /// <remarks>
    /// NOTE: The attributes of section properties are for use in finite element analysis and detailed profile design. The depth used for section properties may differ from the depth of the defining geometry of the profile for the case of non straight flanges (e.g. IfcLShapeProfileDef with KDistanceToCentreOfGravity but no FlangeSlope), without any loss of accuracy. For further non-structural profile properties, such as unit weight, please refer to the entity <see cref="IfcPreDefinedProperties"/> and its subtypes.
    /// </remarks>
    [ApexResource(ClassID.IfcStructuralProfileProperties)]
    public class IfcStructuralProfileProperties : IfcGeneralProfileProperties
    { // ENTITY
        public new const string TypeName = "IFCSTRUCTURALPROFILEPROPERTIES";

        /// <summary>
        /// All sixteen values are optional. Null keeps "not given" distinct from a true 0.0.
        /// </summary>
        private double? torsionalConstantX;
        private double? momentOfInertiaYZ;
        private double? momentOfInertiaY;
        private double? momentOfInertiaZ;
        private double? warpingConstant;
        private double? shearCentreZ;
        private double? shearCentreY;
        private double? shearDeformationAreaZ;
        private double? shearDeformationAreaY;
        private double? maximumSectionModulusY;
        private double? minimumSectionModulusY;
        private double? maximumSectionModulusZ;
        private double? minimumSectionModulusZ;
        private double? torsionalSectionModulus;
        private double? centreOfGravityInX;
        private double? centreOfGravityInY;

        /// <summary>
        /// The torsional constant, usually referred to as constant J. (torsional constant, St Venant's section constant).
        /// </summary>
        [ApexResource(330)]
        public double? TorsionalConstantX
        {
            get { return this.torsionalConstantX; }
        }

        /// <summary>
        /// The product moment of inertia for YZ axes.
        /// </summary>
        [ApexResource(331)]
        public double? MomentOfInertiaYZ
        {
            get { return this.momentOfInertiaYZ; }
        }

        /// <summary>
        /// The moment of inertia for the Y axis.
        /// </summary>
        [ApexResource(332)]
        public double? MomentOfInertiaY
        {
            get { return this.momentOfInertiaY; }
        }

        /// <summary>
        /// The moment of inertia for the Z axis.
        /// </summary>
        [ApexResource(333)]
        public double? MomentOfInertiaZ
        {
            get { return this.momentOfInertiaZ; }
        }

        /// <summary>
        /// The warping (or torsional sectorial) moment of inertia usually referred to as constant I_sectorial (also called Vlasov torsion constant). The value is always zero when no warping magnitude equals the bimoment value is not taken into account.
        /// </summary>
        [ApexResource(334)]
        public double? WarpingConstant
        {
            get { return this.warpingConstant; }
        }

        /// <summary>
        /// The location of the shear centre in the Z direction.
        /// </summary>
        [ApexResource(335)]
        public double? ShearCentreZ
        {
            get { return this.shearCentreZ; }
        }

        /// <summary>
        /// The location of the shear centre in the Y direction.
        /// </summary>
        [ApexResource(336)]
        public double? ShearCentreY
        {
            get { return this.shearCentreY; }
        }

        /// <summary>
        /// The shear deformation area in z direction.
        /// </summary>
        [ApexResource(337)]
        public double? ShearDeformationAreaZ
        {
            get { return this.shearDeformationAreaZ; }
        }

        /// <summary>
        /// The shear deformation area in y direction.
        /// </summary>
        [ApexResource(338)]
        public double? ShearDeformationAreaY
        {
            get { return this.shearDeformationAreaY; }
        }

        /// <summary>
        /// The larger of the two values of the section modulus for the Y direction.
        /// </summary>
        [ApexResource(339)]
        public double? MaximumSectionModulusY
        {
            get { return this.maximumSectionModulusY; }
        }

        /// <summary>
        /// The smaller of the two values of the section modulus for the Y direction.
        /// </summary>
        [ApexResource(340)]
        public double? MinimumSectionModulusY
        {
            get { return this.minimumSectionModulusY; }
        }

        /// <summary>
        /// The larger of the two values of the section modulus for the Z direction.
        /// </summary>
        [ApexResource(341)]
        public double? MaximumSectionModulusZ
        {
            get { return this.maximumSectionModulusZ; }
        }

        /// <summary>
        /// The smaller of the two values of the section modulus for the Z direction.
        /// </summary>
        [ApexResource(342)]
        public double? MinimumSectionModulusZ
        {
            get { return this.minimumSectionModulusZ; }
        }

        /// <summary>
        /// The polar moment of inertia for the specified profile.
        /// </summary>
        [ApexResource(343)]
        public double? TorsionalSectionModulus
        {
            get { return this.torsionalSectionModulus; }
        }

        /// <summary>
        /// The X coordinate of the centre of gravity from the reference point of the profile.
        /// </summary>
        [ApexResource(344)]
        public double? CentreOfGravityInX
        {
            get { return this.centreOfGravityInX; }
        }

        /// <summary>
        /// The Y coordinate of the centre of gravity from the reference point of the profile.
        /// </summary>
        [ApexResource(345)]
        public double? CentreOfGravityInY
        {
            get { return this.centreOfGravityInY; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.torsionalConstantX = this.GetOptionalDouble(7);
            this.momentOfInertiaYZ = this.GetOptionalDouble(8);
            this.momentOfInertiaY = this.GetOptionalDouble(9);
            this.momentOfInertiaZ = this.GetOptionalDouble(10);
            this.warpingConstant = this.GetOptionalDouble(11);
            this.shearCentreZ = this.GetOptionalDouble(12);
            this.shearCentreY = this.GetOptionalDouble(13);
            this.shearDeformationAreaZ = this.GetOptionalDouble(14);
            this.shearDeformationAreaY = this.GetOptionalDouble(15);
            this.maximumSectionModulusY = this.GetOptionalDouble(16);
            this.minimumSectionModulusY = this.GetOptionalDouble(17);
            this.maximumSectionModulusZ = this.GetOptionalDouble(18);
            this.minimumSectionModulusZ = this.GetOptionalDouble(19);
            this.torsionalSectionModulus = this.GetOptionalDouble(20);
            this.centreOfGravityInX = this.GetOptionalDouble(21);
            this.centreOfGravityInY = this.GetOptionalDouble(22);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.torsionalConstantX);
            ar.SerializeExFloat(ref this.momentOfInertiaYZ);
            ar.SerializeExFloat(ref this.momentOfInertiaY);
            ar.SerializeExFloat(ref this.momentOfInertiaZ);
            ar.SerializeExFloat(ref this.warpingConstant);
            ar.SerializeExFloat(ref this.shearCentreZ);
            ar.SerializeExFloat(ref this.shearCentreY);
            ar.SerializeExFloat(ref this.shearDeformationAreaZ);
            ar.SerializeExFloat(ref this.shearDeformationAreaY);
            ar.SerializeExFloat(ref this.maximumSectionModulusY);
            ar.SerializeExFloat(ref this.minimumSectionModulusY);
            ar.SerializeExFloat(ref this.maximumSectionModulusZ);
            ar.SerializeExFloat(ref this.minimumSectionModulusZ);
            ar.SerializeExFloat(ref this.torsionalSectionModulus);
            ar.SerializeExFloat(ref this.centreOfGravityInX);
            ar.SerializeExFloat(ref this.centreOfGravityInY);
        }
    }
}
