/*
 * Abstract base for cant segments. It stores the start distance along the alignment, the
 * horizontal length, and the cant at the left and right side, each at start and end. The start
 * cants are required doubles, while the end cants are nullable. AssignAttributes calls the base
 * with compression off, reads slots 3 through 8, and compresses only after that, if asked.
 * Serialize passes the base fields first and then its six own fields in declaration order.
 */
using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcAlignment2DCantSegment
	
	[ApexResource(ClassID.IfcAlignment2DCantSegment)]
	public abstract class IfcAlignment2DCantSegment : IfcAlignment2DSegment
	{
		#region Declarations
		public const string TypeName = "IFCALIGNMENT2DCANTSEGMENT";  // IFC type name
		/// <summary>
		/// Read from slot 3 as a required double; the slots for this class's fields run from 3 to
		/// 8, in declaration order.
		/// </summary>
		double startDistAlong;                                                     // Attribute:StartDistAlong
		double horizontalLength;                                                   // Attribute:HorizontalLength
		double startCantLeft;                                                      // Attribute:StartCantLeft
		/// <summary>
		/// Nullable because slot 6 is read with GetOptionalDouble, while startCantLeft from slot 5
		/// is always a plain double.
		/// </summary>
		double? endCantLeft;                                                        // Attribute:EndCantLeft
		double startCantRight;                                                     // Attribute:StartCantRight
		/// <summary>
		/// Same pattern as endCantLeft, from slot 8 paired with the required start value in slot 7.
		/// </summary>
		double? endCantRight;                                                       // Attribute:EndCantRight
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcAlignment2DCantSegment_StartDistAlong)]
		public double StartDistAlong
		{
			get
			{
				return startDistAlong;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegment_HorizontalLength)]
		public double HorizontalLength
		{
			get
			{
				return horizontalLength;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegment_StartCantLeft)]
		public double StartCantLeft
		{
			get
			{
				return startCantLeft;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegment_EndCantLeft)]
		public double? EndCantLeft
		{
			get
			{
				return endCantLeft;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegment_StartCantRight)]
		public double StartCantRight
		{
			get
			{
				return startCantRight;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegment_EndCantRight)]
		public double? EndCantRight
		{
			get
			{
				return endCantRight;
			}
		}
		#endregion

		#region Assignment
		/// <summary>
		/// Assignment of attributes
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="context"></param>
		/// <param name="compress"></param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// assign attributes of base class
			base.AssignAttributes(parent, context, false);

			// assign own attributes
			startDistAlong = IfcNode.GetDouble(this, 3);
			horizontalLength = IfcNode.GetDouble(this, 4);
			startCantLeft = IfcNode.GetDouble(this, 5);
			endCantLeft = IfcNode.GetOptionalDouble(this, 6);
			startCantRight = IfcNode.GetDouble(this, 7);
			endCantRight = IfcNode.GetOptionalDouble(this, 8);

			// Compression waits until slots 3 to 8 have been read; the base call above passed
			// false so it would not compress first.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Serialization
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Apex.Archive ar)
		{
			// serialize base class
			base.Serialize(ar);

			// serialize own attributes
			ar.Serialize(ref startDistAlong);
			// Order follows the field declarations; the nullable end cants are passed as nullable
			// values.
			ar.Serialize(ref horizontalLength);
			ar.Serialize(ref startCantLeft);
			ar.Serialize(ref endCantLeft);
			ar.Serialize(ref startCantRight);
			ar.Serialize(ref endCantRight);
		}
		#endregion
	}
}
