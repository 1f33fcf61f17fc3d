using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 136<br></br>
	/// Usage: Rarely used, only further deployment of the type structure<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcDocumentElectronicFormat)]
	public class IfcDocumentElectronicFormat : IfcEntity
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCDOCUMENTELECTRONICFORMAT";

		// Fields
		private string fileExtension;
		private string mimeContentType;
		private string mimeSubtype;


		// Properties
		[ApexResource(310)]
		public string FileExtension
		{
			get
			{
				return this.fileExtension;
			}
		}
		[ApexResource(311)]
		public string MimeContentType
		{
			get
			{
				return this.mimeContentType;
			}
		}
		[ApexResource(312)]
		public string MimeSubtype
		{
			get
			{
				return this.mimeSubtype;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// All three attributes are optional; each one that is missing becomes an empty string.
			this.fileExtension = GetOptionalValue(0, "");
			this.mimeContentType = GetOptionalValue(1, "");
			this.mimeSubtype = GetOptionalValue(2, "");
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The write order must match the read order, or every later field is misread on
			// restore.
			ar.Serialize(ref this.fileExtension);
			ar.Serialize(ref this.mimeContentType);
			ar.Serialize(ref this.mimeSubtype);
		}
	}
}
