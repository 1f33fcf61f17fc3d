using System.Linq;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// A class declaring what types of loads are actting on a line segment. 
	/// The line is defined either by a geometric curve or by applying 2
	/// nodes.The loading is given by a linear distribution for force and 
	/// moment. The quantity is assigned to an ordinary type, load values are 
	/// given for a negative local x - direction. 
	/// </summary>
	/// <remarks>
	/// NOTE This class differs from IfcStructuralLinearAction in the form of 
	/// application of nodal variation loading
	/// </remarks>
	[ApexResource(ClassID.IfcStructuralLinearActionVarying)]
	public class IfcStructuralLinearActionVarying : IfcStructuralLinearAction, IStructuralAnalysisDomain
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCSTRUCTURALLINEARACTIONVARYING";

		/// <summary>
		/// The object shape aspect that describes the linear dimension.
		/// <para>Cardinality: [0:1]</para>
		/// </summary>
		[ApexResource(360)]
		public IfcShapeAspect VaryingAppliedLoadLocation
		{
			// GetChild is used rather than GetOptionalChild, even though the cardinality is [0:1].
			get { return GetChild<IfcShapeAspect>(); }
		}

		/// <summary>
		/// SubsequentAppliedLoads, List of load cases that are used to define the varying load.
		/// <para>Cardinality: [0:*]</para>
		/// </summary>
		[ApexResource(361)]
		public IfcStructuralLoad[] SubsequentAppliedLoads
		{
			// The first IfcStructuralLoad child is skipped, so this list holds only the loads
			// after it; with one or no load children the array is empty.
			get { return GetChilds<IfcStructuralLoad>().Skip(1).ToArray(); }
		}

		/// <summary>
		/// Only the base attributes are read here; the shape aspect and loads are reached as child
		/// nodes through the getters.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		/// <summary>
		/// No fields of its own are written, so the archive layout is the same as the base class's
		/// layout.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}
