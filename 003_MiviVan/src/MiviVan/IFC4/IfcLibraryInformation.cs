using System;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   The entity <see cref="T:MiviVan.IFC4.IfcLibraryInformation" /> holds library information. Information about a referenced library, e.g. a
	///   digital library of an classification system or generic catalogue.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This entity holds information about a source of library information, such as an external digital library or
	///   catalogue. The information provided in the entity <see cref="T:MiviVan.IFC4.IfcLibraryInformation" /> includes the version of the
	///   library, the version date, its publisher and a reference to the location of the physical library. Subtypes of
	///   <see cref="T:MiviVan.IFC4.IfcLibraryInformation" /> are also able to handle project libraries, referencing other IFC project
	///   models.
	///   </para>
	///   <para>
	///   It is possible to check if a library is updated, by checking the
	///   <see cref="P:MiviVan.IFC4.IfcLibraryInformation.VersionDate" /> attribute. The original library, from which the information has been
	///   taken, resides with the publisher.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcLibraryInformation4)]
	public class IfcLibraryInformation : IfcExternalInformation
	{
		public new const string TypeName = "IFCLIBRARYINFORMATION";

		[ApexResource(309)]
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

		private string version;

		/// <summary>
		///   <para>
		///   Identifies a particular revision of the library.
		///   </para>
		/// </summary>
		/// <term>Version</term>
		/// <value>
		///   <para>
		///   Specification: Optional label, which identifies a particular revision of the library. It can contain any characters including spaces.
		///   Recommendation, however, is to use no spaces.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Revision level of the publisher's library, which can be anything chosen by the library publisher. Often this is a
		///   three part number with major, minor and bug-fix release numbers, however the value can also reflect some designation like "final" or
		///   "superceded", in order to reflect the status of the library.
		///   </para>
		/// </remarks>
		[ApexResource(310)]
		public string Version
		{
			get
			{
				return version;
			}
		}

		/// <summary>
		///   <para>
		///   Organization, person or project name providing the library and holding the original version of the libraries contents.
		///   </para>
		/// </summary>
		/// <term>Publisher</term>
		/// <value>
		///   <para>
		///   Organization, person or project name providing the library and holding the original version of the libraries contents.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: The publisher is like the overall owner of the library. It holds the current, most up to date library, in case any
		///   changes, extensions or updates are made.
		///   </para>
		///   <para>
		///   Rationale as published in documents that may be obsolete: To be able to contact and to reach the publisher for an updated revision
		///   of the library, the information is carried in form of the sub-type extension of <see cref="T:MiviVan.IFC4.IfcActorSelect" />
		///   .
		///   </para>
		/// </remarks>
		[ApexResource(311)]
		public IfcActorSelect Publisher => GetOptionalChild<IfcActorSelect>(this);

		private string versionDate;

		/// <summary>
		///   <para>
		///   Date in ISO format of the publication of the version.
		///   </para>
		/// </summary>
		/// <term>VersionDate</term>
		/// <value>
		///   <para>
		///   Specification: Optional date in the format <c>YYYY-MM-DD</c> in conformance with the ISO 8601 specification, also known as standard date
		///   format. The date is used for identification of the latest version and of the status (new, updated, old).
		///   </para>
		///   <para>
		///   Recommendation is to use the local date, where the library is produced. In case, the model view may cover multiple timezones, use the
		///   GMT +0 timezone.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A time reference, to identify an exact version. Mainly used to identify the latest version of the library out of an
		///   sequence of revisions of the library.
		///   </para>
		/// </remarks>
		[ApexResource(312)]
		public string VersionDate
		{
			get
			{
				return versionDate;
			}
		}

		private string location;

		/// <summary>
		///   <para>
		///   URL, filepath or other location identifier to where the publisher's library can be obtained by other organizations.
		///   </para>
		/// </summary>
		/// <term>Location</term>
		/// <value>
		///   <para>
		///   Specification: URL, filepath or other location indicator where the library file can be obtained by other organizations using the
		///   exchange file, e.g. a link to the web or an URI.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A reference or any kind of hypertext link for locating the original source of the library.
		///   </para>
		///   <para>
		///   Rationale as published in documents that may be obsolete: Different locations are supported, even using internet links (URL), if
		///   available. They may also point to local hard discs or any other part of the file system, available to the IFC model receiver.
		///   </para>
		///   <para>
		///   Since the moment when the model has been received by the organization and the creation of a copy may go out of date, this method of
		///   referencing the original source of the library allows the receiving organization to always keep up to date with the latest library
		///   contents.
		///   </para>
		/// </remarks>
		[ApexResource(313)]
		public string Location
		{
			get
			{
				return location;
			}
		}

		private string description;

		/// <summary>
		///   <para>
		///   A short description, giving the major contents and purpose of the library.
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Optional text that represents a more detailed decription of the library.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Additional commentary or remarks on the library. Might include extensions, specifics, or particular contents of the
		///   library.
		///   </para>
		/// </remarks>
		[ApexResource(314)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		/// <summary>
		/// Reads the positional attributes of the entity record: 0 name, 1 version, 2 publisher, 3
		/// version date, 4 location, 5 description. The base call always passes compress false, so
		/// sub-nodes are compressed at most once, here, after every attribute of this level has
		/// been read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Name is read as a required value, unlike the optional fields that follow.
			Name = GetValue(this, 0);
			version = GetOptionalValue(this, 1);
			// Position 2 becomes a child node rather than a field, so Publisher is later looked up
			// among the children and is not written by Serialize.
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 2, context, compress);
			versionDate = GetOptionalValue(this, 3);
			location = GetOptionalValue(this, 4);
			description = GetOptionalValue(this, 5);
			// Compression runs last so that the select child added above is already in place when
			// sub-nodes are compressed.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Field order here is the archive format: it must stay the same on write and read, and
		/// must match older archives. Name and Publisher are not written here; Name is left to the
		/// base class and Publisher lives in the child tree.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref version);
			ar.Serialize(ref versionDate);
			ar.Serialize(ref location);
			ar.Serialize(ref description);
		}

		/// <summary>
		/// Files this entity under the library bucket rather than the one its base class chooses.
		/// </summary>
		internal override Bucket Bucket => Bucket.Libraries;
	}
}
