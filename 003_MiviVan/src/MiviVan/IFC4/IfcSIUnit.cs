/*
 * SI unit that stores an optional prefix and a unit name as sbytes, converting them to and from
 * their enums in the properties. AssignAttributes lets the base read the unit type, then reads the
 * optional prefix from attribute 2 and the name from attribute 3. Serialize always passes the
 * prefix to the archive, but the name only for archive version V7 or later.
 */
using Apex;
using System;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcSIUnit4)]
	public class IfcSIUnit : IfcNamedUnit
	{
		public const string TypeName = "IFCSIUNIT";

		private Nullable<sbyte> prefix;

		private sbyte name;

		[ApexResource(320)]
		public Nullable<IfcSIPrefix> Prefix
		{
			get
			{
				Nullable<sbyte> value = this.prefix;
				Nullable<IfcSIPrefix> result;
				if (!value.HasValue)
				{
					result = default;
				}
				else
				{
					result = new Nullable<IfcSIPrefix>((IfcSIPrefix)value.GetValueOrDefault());
				}
				return result;
			}
			set
			{
				// A null Prefix clears the stored value; otherwise the enum is narrowed to sbyte.
				this.prefix = value.HasValue ? new Nullable<sbyte>((sbyte)value.GetValueOrDefault()) : default(Nullable<sbyte>);
			}
		}

		[ApexResource(321)]
		public IfcSIUnitName Name
		{
			get
			{
				return (IfcSIUnitName)this.name;
			}
			set
			{
				this.name = (sbyte)value;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.prefix = IfcNode.GetOptionalEnum<IfcSIPrefix>(this, 2);
			this.name = (sbyte)IfcNode.GetEnum<IfcSIUnitName>(this, 3);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.prefix);
			// For archives below V7 the name is skipped, so the archive does not touch the name
			// field.
			if (ar.Version >= ApexVersion.V7)
			{
				ar.Serialize(ref this.name);
			}
		}
	}
}
