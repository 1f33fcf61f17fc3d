/*
 * Holds a site's reference latitude and longitude as integer lists, an optional elevation and a
 * land title number, read from attributes 9 to 12. The postal address is looked up among the child
 * nodes, not stored. Serialize puts the lists in the archive only from version V11 on.
 */
using Apex;
using System;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSite4)]
	public class IfcSite : IfcSpatialStructureElement
	{
		public const string TypeName = "IFCSITE";

		private int[]				refLatitude;
		private int[]				refLongitude;
		private double?				refElevation;

		private string				landTitleNumber;

		private WideVector3?				Origin { get; set;  }


		[ApexResource(360)]
		public int[] RefLatitude
		{
			get
			{
				return refLatitude;
			}
		}

		[ApexResource(361)]
		public int[] RefLongitude
		{
			get
			{
				return refLongitude;
			}
		}

		[ApexResource(362)]
		public double? RefElevation
		{
			get
			{
				return refElevation;
			}
		}

		[ApexResource(363)]
		public string LandTitleNumber
		{
			get
			{
				return landTitleNumber;
			}
		}

		[ApexResource(364)]
		public IfcPostalAddress SiteAddress
		{
			get
			{
				// The address is fetched from the child nodes on each access and may be null when
				// no such child exists.
				return GetOptionalChild<IfcPostalAddress>();
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression is deferred until attributes 9 to 12 are read.
			base.AssignAttributes(parent, context, false);

			refLatitude = GetOptionalIntList(9);
			refLongitude = GetOptionalIntList(10);
			refElevation = GetOptionalDouble(11);
			// An absent land title number becomes an empty string rather than null.
			landTitleNumber = GetOptionalValue(12, string.Empty);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// Archives older than V11 hold one int in place of each list.
			if (ar.Version >= ApexVersion.V11)
			{
				ar.Serialize(ref refLatitude);
				ar.Serialize(ref refLongitude);
			}
			else
			{
				// Each int passes through this local and is dropped, so the two lists keep
				// whatever value they already had.
				int missing = 0;
				ar.Serialize(ref missing);
				ar.Serialize(ref missing);
			}
			ar.SerializeExFloat(ref refElevation);

			ar.Serialize(ref landTitleNumber);
		}

		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
	}
}
