using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DSegment
	// SUBTYPE OF IfcGeometricRepresentationItem;
	// TangentialContinuity : OPTIONAL BOOL;
	// StartTag : OPTIONAL IfcLabel;
	// EndTag : OPTIONAL IfcLabel;
	// In a 3D context, each of Horizontal and Vertical are 2nd order. To align these we need continuity between them

	[ApexResource(ClassID.IfcAlignment2DSegment)]
	public abstract partial class IfcAlignment2DSegment : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCALIGNMENT2DSEGMENT";

		#region Attributes

		private bool? tangentialContinuity;
		private string startTag;
		private string endTag;

		[ApexResource(310)]
		public bool? TangentialContinuity
		{
			get { return tangentialContinuity; }
		}

		[ApexResource(311)]
		public string StartTag
		{
			get { return startTag; }
		}

		[ApexResource(312)]
		public string EndTag
		{
			get { return endTag; }
		}

		#endregion Attribuites

		#region Methods
		/// <summary>
		/// Indices 0 to 2 hold the optional continuity and tags. Subtypes read their own fields
		/// starting at index 3. The base is always called without compress, so subtypes compress
		/// only once their own fields are read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			tangentialContinuity = GetOptionalBool(this, 0);
			startTag = GetOptionalString(this, 1);
			endTag = GetOptionalString(this, 2);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref tangentialContinuity);
			ar.Serialize(ref startTag);
			ar.Serialize(ref endTag);
		}
		#endregion
	}
}
