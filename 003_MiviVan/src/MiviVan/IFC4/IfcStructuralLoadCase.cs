/*
 * Load case that adds optional self weight coefficients from attribute index 10, kept as a double
 * array and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStructuralLoadCase4)]
	public class IfcStructuralLoadCase : IfcStructuralLoadGroup, IStructuralAnalysisDomain
	{
		public const string TypeName = "IFCSTRUCTURALLOADCASE";

		#region Attributes
		[ApexResource(340)]
		public double[] SelfWeightCoefficients => selfWeightCoefficients;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			selfWeightCoefficients = GetOptionalDoubleList(this, 10);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Unlike the path connection relation, this call runs for every archive version, with
			// no version check.
			ar.SerializeUpgradedFloatArray(ref selfWeightCoefficients);
		}
		#endregion

		#region Private
		double[] selfWeightCoefficients;
		#endregion
	}
}
