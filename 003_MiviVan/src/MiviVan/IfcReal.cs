using System;
using System.Linq;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// Represents the IfcReal node, which wraps this type name around a double.
	/// </summary>
	/// <remarks>
	/// @link: https://standards.buildingsmart.org/IFC/DEV/IFC4_2/FINAL/HTML/schema/ifcmeasureresource/lexical/ifcreal.htm
	/// </remarks>
	[ApexResource(ClassID.IfcReal)]
	public class IfcReal : IfcDefinedType
	{
		/// <summary>
		/// Value of the native type
		/// </summary>
		protected double value;

		/// <summary>
		/// The type name of the value property, as it appears in file.
		/// </summary>
		public const string TypeName = "IFCREAL";

		/// <summary>The value as it appears in IFC files.</summary>
		[ApexResource(351)]
		public double Value { get => value; set => this.value = value; }

		///<summary>in case it's needed less precise.</summary>
		public float ReducedPrecisionValue => (float)value;

		/// <inheritdoc />
		public IfcReal() { }

		/// <summary>
		/// Ctor for for programatic creation.
		/// </summary>
		public IfcReal(double value) { this.value = value; }

		/// <summary>
		/// Reads the value from the sub-nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			var nodes = this.Nodes;
			if (nodes.Length != 0)
			{
				// The first sub-node holds the number; 0 is used when it can't be read, and the
				// sub-nodes are then compressed away.
				value = GetDouble(this, 0, 0d);
				CompressSubNodes(this);
			}
		}

		internal override IfcNode Clone()
		{
			IfcNode node = new IfcReal(this.value);
			CloneNodes(this, node);
			return node;
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Archives before version 10 stored the value as a float, so old files load with
			// single precision widened to double.
			if (ar.Version >= ApexVersion.V10)
				ar.Serialize(ref value);
			else
			{
				float f = 0;
				ar.Serialize(ref f);
				value = f;
			}
		}

		/// <inheritdoc/>
		public override string ToString() => $"{ClassInfo.GetClassName(this)}={value.ToString("0.###############")}";
	}
}
