/*
 * Holds an application entity's version, full name and identifier strings, read from attribute
 * slots 1–3. Each defaults to an empty string and can be edited through setters. The developer is
 * not stored in a field: on every access it is looked up as the IfcOrganization child node.
 */
using System;
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcApplication4)]
	public class IfcApplication : IfcEntity {

		public const string TypeName = "IFCAPPLICATION";

		private string version;
		private string applicationFullName;
		private string applicationIdentifier;

		[ApexResource(310)]
		public IfcOrganization ApplicationDeveloper{get{return this.GetChild<IfcOrganization>();}}

		[ApexResource(311)]
		public string Version{ get{ return this.version; } set{ this.version = value; } }

		[ApexResource(312)]
		public string ApplicationFullName{ get{ return this.applicationFullName; } set{ this.applicationFullName = value; } }

		[ApexResource(313)]
		public string ApplicationIdentifier{ get{ return this.applicationIdentifier; } set{ this.applicationIdentifier = value; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// Slot 0 is not read here because ApplicationDeveloper comes from the child node.
			base.AssignAttributes(parent, context, false);
			this.version = this.GetValue(1, "");
			this.applicationFullName = this.GetValue(2, "");
			this.applicationIdentifier = this.GetValue(3, "");
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		/// <summary>
		/// Writes only the three strings after the base data; the developer is not written here.
		/// </summary>
		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.version);
			ar.Serialize(ref this.applicationFullName);
			ar.Serialize(ref this.applicationIdentifier);
		} //
	} //
} //
