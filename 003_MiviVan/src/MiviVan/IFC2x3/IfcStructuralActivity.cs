using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcStructuralActivity represents the actor - reaction or action - in a structural analysis domain.
	/// </summary>
	public abstract class IfcStructuralActivity : IfcProduct, IStructuralAnalysisDomain
	{
		private sbyte globalOrLocal; // IfcGlobalOrLocalEnum

		/// <summary>
		/// The applied load causing the structural activity.
		/// </summary>
		[Apex.ApexResource(330)] public IfcStructuralLoad AppliedLoad => IfcNode.GetChild<IfcStructuralLoad>(this);

		/// <summary>
		/// The coordinate system in which the load is given.
		/// </summary>
		[Apex.ApexResource(331)] public IfcGlobalOrLocalEnum GlobalOrLocal => (IfcGlobalOrLocalEnum)this.globalOrLocal;

		/// <summary>
		/// Reads attribute 8, which follows the eight attributes that IfcProduct handles.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// The enum is stored as a signed byte and is cast back by GlobalOrLocal.
			this.globalOrLocal = IfcNode.GetEnum<IfcGlobalOrLocalEnum>(this, 8);
		}

		/// <summary>
		/// This value is written after the base data, and IfcStructuralAction adds its own flag
		/// after it.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.globalOrLocal);
		}
	}
}
