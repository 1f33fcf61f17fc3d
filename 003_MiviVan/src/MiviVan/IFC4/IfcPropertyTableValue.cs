using System;
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertyTableValue4)]
	public class IfcPropertyTableValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYTABLEVALUE";

		private string expression;
		private sbyte? curveInterpolation;
		private int definingValues, definingUnit;

		///// <summary>
		///// The values with which the table is entered.
		///// </summary>
		[ApexResource(320)]
		public IfcValue[] DefiningValues { get { return IfcNode.GetChilds<IfcValue>(this).Take(definingValues).ToArray(); } }


		///// <summary>
		///// The values that are returned from the table.
		///// </summary>
		[ApexResource(321)]
		public IfcValue[] DefinedValues { get { return IfcNode.GetChilds<IfcValue>(this).Skip(definingValues).ToArray(); } }

		///// <summary>
		///// A definition of the method that is used to generate the values.
		///// </summary>
		[ApexResource(322)]
		public string Expression { get { return expression; } }

		///// <summary>
		///// The units of the defining values.
		///// </summary>
		[ApexResource(323)]
		public IfcUnit DefiningUnit { get { return IfcNode.GetOptionalChild<IfcUnit>(this); } }

		///// <summary>
		///// The units of the defined value.
		///// </summary>
		[ApexResource(324)]
		public IfcUnit DefinedUnit { get { return IfcNode.GetChilds<IfcUnit>(this).Skip(definingUnit).FirstOrDefault(); } }

		///// <summary>
		///// Method of curve interpolation between the table points.
		///// </summary>

		[ApexResource(325)]
		public IfcCurveInterpolationEnum? CurveInterpolation { get { if(!curveInterpolation.HasValue) return null; return (IfcCurveInterpolationEnum?)curveInterpolation; } }

		#region IfcNode Interface

		/// <summary>
		/// The values from attributes 2 and 3 share one child list, so the count taken after
		/// attribute 2 marks where they split: 3 defining values and 3 defined values give
		/// definingValues 3, DefiningValues as children 0 to 2 and DefinedValues as 3 to 5. In the
		/// same way definingUnit counts 1 when a defining unit exists, so DefinedUnit skips it.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress);
			definingValues = IfcNode.GetChilds<IfcValue>(this).Length;
			IfcSelect.AssignAttributes<IfcValue>(this, 3, context, compress);
			expression = IfcNode.GetOptionalValue(this, 4, "");
			IfcSelect.AssignAttributes<IfcUnit>(this, 5, context, compress);
			definingUnit = DefiningUnit == null ? 0 : 1;
			IfcSelect.AssignAttributes<IfcUnit>(this, 6, context, compress);
			curveInterpolation = IfcNode.GetOptionalEnum<IfcCurveInterpolationEnum>(this, 7);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref expression);
			ar.Serialize(ref curveInterpolation);

			// Archives older than version 11 hold no split counts, so both stay 0 and every value
			// reads as a defined value.
			if (ar.Version >= ApexVersion.V11)
			{
				ar.Serialize(ref definingValues);
				ar.Serialize(ref definingUnit);
			}
		}
	}
}
