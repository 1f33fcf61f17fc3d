/*
 * Holds a texture coordinate generator's mode, a required string from slot 1, and an optional list
 * of doubles from slot 2. Serialize writes the mode first and then the parameters. Slot 0 is not
 * read here.
 */
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcTextureCoordinateGenerator4)]
	public class IfcTextureCoordinateGenerator : IfcTextureCoordinate {

		public const string TypeName = "IFCTEXTURECOORDINATEGENERATOR";

		private string mode;
		private double[] parameter;

		[ApexResource(320)]
		public string Mode{get{return mode;}}

		[ApexResource(321)]
		public double[] Parameter{get{return parameter;}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// The mode is required and falls back to an empty string.
			mode = this.GetValue(1, "");
			parameter = this.GetOptionalDoubleList(2);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.mode);
			// The parameters are written with SerializeUpgradedFloatArray, unlike the plain
			// Serialize call used for the mode.
			ar.SerializeUpgradedFloatArray(ref this.parameter);
		} //
	} //
} //
