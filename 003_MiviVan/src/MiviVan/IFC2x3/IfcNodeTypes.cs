using System.Linq;
using System.Xml.Serialization;
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcActionRequest)]
	public class IfcActionRequest : IfcControl
	{
		public const string TypeName = "IFCACTIONREQUEST";

		string requestID;

		/// <summary>
		/// An identifier, given to the requested action for reference and labelling.
		/// </summary>
		[ApexResource(320)]
		public string RequestID { get { return requestID; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base class is always called with compress false, so sub-nodes are compressed
			// once, here, after this class has read its own attributes.
			base.AssignAttributes(parent, context, false);

			// Record index 5 is read after the base attributes, and an empty string is the
			// fallback.
			requestID = GetValue(this, 5, "");

		    if (compress)
		    {
		        CompressSubNodes(this);
		    }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The archive order must match the order of the fields that are read back, so base
			// fields come first and then requestID.
			ar.Serialize(ref this.requestID);
		}
	}

	[ApexResource(ClassID.IfcAnnotation)]
	public class IfcAnnotation : IfcProduct
	{
		public const string TypeName = "IFCANNOTATION";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

		    if (compress)
		    {
		        CompressSubNodes(this);
		    }
		}

	}

	[ApexResource(ClassID.IfcAppliedValueRelationship)]
	public class IfcAppliedValueRelationship : IfcEntity
	{
		public const string TypeName = "IFCAPPLIEDVALUERELATIONSHIP";

		string description;
		sbyte arithmeticOperator;

		[ApexResource(310)]
		public IfcAppliedValue ComponentOfTotal
		{
			get
			{
				var children = GetChilds<IfcAppliedValue>(this);
				// The first IfcAppliedValue child is taken as the total and the remaining children
				// are exposed by Components. First() throws when the node has no such child.
				return children.First();
			}
		}

		[ApexResource(311)]
		public IfcAppliedValue[] Components
		{
			get
			{
				var childs = GetChilds<IfcAppliedValue>(this);
				// Skip(1) drops the child that ComponentOfTotal returns. With three
				// IfcAppliedValue children, this yields the second and third.
				return childs.Skip(1).ToArray();
			}
		}

		[ApexResource(312)]
		public IfcArithmeticOperatorEnum ArithmeticOperator
		{
			get
			{
				return (IfcArithmeticOperatorEnum)arithmeticOperator;
			}
		}

		[ApexResource(313)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}
		[ApexResource(314)]
		public string Description
		{
			get
			{
				return description;
			}
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// The operator is kept as an sbyte and cast to IfcArithmeticOperatorEnum only when the
			// property is read.
			arithmeticOperator = GetEnum<IfcArithmeticOperatorEnum>(this, 2);
			// Name is assigned through the base property at index 3. Serialize writes only the
			// operator and the description, so Name is left to whatever the base archive stores.
			Name = GetOptionalValue(this, 3, "");
			description = GetOptionalValue(this, 4, "");

            if (compress)
		    {
		        CompressSubNodes(this);
		    }
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The write order is the operator and then the description. Reading relies on this
			// same sequence.
			ar.Serialize(ref this.arithmeticOperator);
			ar.Serialize(ref this.description);
		}
	}

	[ApexResource(ClassID.IfcApproval)]
	public class IfcApproval : IfcEntity
	{
		public const string TypeName = "IFCAPPROVAL";

		string description;
		string approvalStatus;
		string approvalLevel;
		string approvalQualifier;
		string identifier;

		/// <summary>
		/// Describes the approval.
		/// </summary>
		[ApexResource(321)]
		public string Description { get { return description; } }

		/// <summary>
		/// The time and date that the approval occurred. If not known, leave blank.
		/// </summary>
        [ApexResource(322)]
        public IfcDateTimeSelect ApprovalDateTime { get { return GetChild<IfcDateTimeSelect>(this); } }

		/// <summary>
		/// A code giving the status of the approval.
		/// </summary>
        [ApexResource(323)]
        public string ApprovalStatus { get { return approvalStatus; } }

		/// <summary>
		/// A code giving the level of the approval.
		/// </summary>
        [ApexResource(324)]
        public string ApprovalLevel { get { return approvalLevel; } }

		/// <summary>
		/// A code giving the type or kind of approval.
		/// </summary>
        [ApexResource(325)]
        public string ApprovalQualifier { get { return approvalQualifier; } }

		/// <summary>
		/// The display name attribute denotes a name by which the approval might be referred to during rendering or by a user interface. Where provided, it should be used by the rendering program or user interface.
		/// </summary>
        [ApexResource(326)]
        public override string Name { get { return base.Name; } set { base.Name = value; } }

		/// <summary>
		/// An identifier, given to the approval by the external or project system wherein it has been allocated.
		/// </summary>
        [ApexResource(327)]
        public string Identifier { get { return identifier; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			description = GetOptionalValue(this, 0, "");
			// Index 1 is resolved as an IfcDateTimeSelect child rather than as a stored field, and
			// ApprovalDateTime reads it back with GetChild.
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 1, context, compress);
			approvalStatus = GetOptionalValue(this, 2, "");
			approvalLevel = GetOptionalValue(this, 3, "");
			approvalQualifier = GetOptionalValue(this, 4, "");
			// Name and Identifier use GetValue, unlike the optional indices 0 and 2 to 4, but both
			// fall back to an empty string.
			Name = GetValue(this, 5, "");
			identifier = GetValue(this, 6, "");

            if (compress)
		    {
		        CompressSubNodes(this);
		    }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The five string fields are written in the order they are declared. Name and the date
			// child are not written here.
			ar.Serialize(ref this.description);
			ar.Serialize(ref this.approvalStatus);
			ar.Serialize(ref this.approvalLevel);
			ar.Serialize(ref this.approvalQualifier);
			ar.Serialize(ref this.identifier);
		}
	}

    [ApexResource(ClassID.IfcBlobTexture)]
    public class IfcBlobTexture : IfcSurfaceTexture
    {
		public const string TypeName = "IFCBLOBTEXTURE";

		string rasterFormat;
		bool rasterCode;

		/// <summary>
		/// The format of raster image file used.
		/// </summary>
        [ApexResource(320)]
        public string RasterFormat { get { return rasterFormat; } }

		/// <summary>
		/// A logical flag <b>T</b>, if the blob raster file shall be kept or re-located at the saving of the file. If set <b>F</b> the raster file shall be kept at its original place or unlinked from the meta data; either it is already inside the model or the file should be disconnected from the model. Thus the IFC file remains self-contained but also may be deleted from within the authoring system without any corrupt links.
		/// </summary>
        [ApexResource(321)]
        public bool RasterCode { get { return rasterCode; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			rasterFormat = GetValue(this, 4, "");
			// Index 5 is read as a bool, and false is the fallback.
			rasterCode = GetValue(this, 5, false);

            if (compress)
            {
                CompressSubNodes(this);
            }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.rasterFormat);
			ar.Serialize(ref this.rasterCode);
		}
	}

    [ApexResource(ClassID.IfcBoundaryEdgeCondition)]
    public class IfcBoundaryEdgeCondition : IfcBoundaryCondition
    {
		public const string TypeName = "IFCBOUNDARYEDGECONDITION";

		double? linearStiffnessByLengthX;
		double? linearStiffnessByLengthY;
		double? linearStiffnessByLengthZ;
		double? rotationalStiffnessByLengthX;
		double? rotationalStiffnessByLengthY;
		double? rotationalStiffnessByLengthZ;

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(310)]
        public double? LinearStiffnessByLengthX { get { return linearStiffnessByLengthX; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(311)]
        public double? LinearStiffnessByLengthY { get { return linearStiffnessByLengthY; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(312)]
        public double? LinearStiffnessByLengthZ { get { return linearStiffnessByLengthZ; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Moment / Rotation per length of boundary condition.
		/// </summary>
        [ApexResource(313)]
        public double? RotationalStiffnessByLengthX { get { return rotationalStiffnessByLengthX; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Moment / Rotation per length of boundary condition.
		/// </summary>
        [ApexResource(314)]
        public double? RotationalStiffnessByLengthY { get { return rotationalStiffnessByLengthY; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Moment / Rotation per length of boundary condition.
		/// </summary>
        [ApexResource(315)]
        public double? RotationalStiffnessByLengthZ { get { return rotationalStiffnessByLengthZ; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Indices 1 to 6 map to X, Y, Z linear and then X, Y, Z rotational stiffness. A
			// missing value stays null.
			linearStiffnessByLengthX = GetOptionalDouble(this, 1);
			linearStiffnessByLengthY = GetOptionalDouble(this, 2);
			linearStiffnessByLengthZ = GetOptionalDouble(this, 3);
			rotationalStiffnessByLengthX = GetOptionalDouble(this, 4);
			rotationalStiffnessByLengthY = GetOptionalDouble(this, 5);
			rotationalStiffnessByLengthZ = GetOptionalDouble(this, 6);

		    if (compress)
		    {
		        CompressSubNodes(this);
		    }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// SerializeExFloat is used for the nullable doubles, so a null stiffness is kept as
			// null and is not turned into zero.
			ar.SerializeExFloat(ref this.linearStiffnessByLengthX);
			ar.SerializeExFloat(ref this.linearStiffnessByLengthY);
			ar.SerializeExFloat(ref this.linearStiffnessByLengthZ);
			ar.SerializeExFloat(ref this.rotationalStiffnessByLengthX);
			ar.SerializeExFloat(ref this.rotationalStiffnessByLengthY);
			ar.SerializeExFloat(ref this.rotationalStiffnessByLengthZ);
		}
    }

	[ApexResource(ClassID.IfcBoundaryFaceCondition)]
	public class IfcBoundaryFaceCondition : IfcBoundaryCondition
    {
		public const string TypeName = "IFCBOUNDARYFACECONDITION";

		double? linearStiffnessByAreaX;
		double? linearStiffnessByAreaY;
		double? linearStiffnessByAreaZ;

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(310)]
        public double? LinearStiffnessByAreaX { get { return linearStiffnessByAreaX; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(311)]
        public double? LinearStiffnessByAreaY { get { return linearStiffnessByAreaY; } }

		/// <summary>
		/// Stiffness of the boundary elements per length. Unit: Force / Length per length of boundary condition.
		/// </summary>
        [ApexResource(312)]
        public double? LinearStiffnessByAreaZ { get { return linearStiffnessByAreaZ; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Indices 1 to 3 map to the X, Y and Z stiffness by area, and each is nullable.
			linearStiffnessByAreaX = GetOptionalDouble(this, 1);
			linearStiffnessByAreaY = GetOptionalDouble(this, 2);
			linearStiffnessByAreaZ = GetOptionalDouble(this, 3);

		    if (compress)
		    {
		        CompressSubNodes(this);
		    }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.linearStiffnessByAreaX);
			ar.SerializeExFloat(ref this.linearStiffnessByAreaY);
			ar.SerializeExFloat(ref this.linearStiffnessByAreaZ);
		}
    }
}
