using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcSchedulingTime" /> holds general information about a date or time, such as name and where the information
	///   is defined.
	///   </para>
	/// </summary>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Extracted from entity <see cref="T:MiviVan.IFC4.IfcTask" />; DataOrigin to enumeration</description>
	///     </item>
	///     <item>
	///       <term>IFC2X3</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcSchedulingTime : IfcEntity
	{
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

		private string userDefinedDataOrigin;
		/// <summary>
		/// Stored as a nullable sbyte, so null keeps "not given" apart from every enum value.
		/// </summary>
		private sbyte? dataOrigin;

		[ApexResource(310)]
		public IfcDataOriginEnum? DataOrigin
		{
			get
			{
				sbyte? obj = dataOrigin;
				if (obj.HasValue)
				{
					// Casts back to the enum from the stored sbyte. This relies on every value of
					// the enum fitting in an sbyte.
					return (IfcDataOriginEnum?)obj.GetValueOrDefault();
				}
				return null;
			}
			set
			{
				dataOrigin = value.HasValue ? (sbyte?)value.Value : null;
			}
		}

		[ApexResource(311)]
		public string UserDefinedDataOrigin
		{
			get
			{
				return userDefinedDataOrigin;
			}
			set
			{
				userDefinedDataOrigin = value;
			}
		}

		/// <summary>
		/// Position 0 is the optional name, 1 the optional data origin and 2 the user-defined
		/// origin text.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetOptionalValue(this, 0);
			dataOrigin = GetOptionalEnum<IfcDataOriginEnum>(this, 1);
			userDefinedDataOrigin = GetOptionalValue(this, 2);
		}

		/// <summary>
		/// The data origin comes before the user text in the archive, and that order must be the
		/// same on write and read.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref dataOrigin);
			ar.Serialize(ref userDefinedDataOrigin);
		}
	}
}
