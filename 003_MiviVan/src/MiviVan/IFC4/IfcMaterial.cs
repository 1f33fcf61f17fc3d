/*
 * Represents a material whose name, description and category are read from attributes 0 to 2. For
 * the ProvideMaterial chain it returns itself. Its diffuse colour comes from the styled items of
 * its representations.
 */
using Apex;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterial4)]
	public class IfcMaterial : IfcMaterialDefinition
	{
		new public const string TypeName = "IFCMATERIAL";

		private string description, category;

		/// <summary>
		/// AssignAttributes does not fill this, so it stays null until it is set from outside;
		/// Diffuse falls back to white in that case.
		/// </summary>
		[ApexResource(277)]
		public IfcRepresentation[] HasRepresentation { get; set; }

		[ApexResource(309)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[ApexResource(310)]
		public string Description { get { return description; } }

		[ApexResource(311)]
		public string Category { get { return category; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetValue(this, 0, "");
			description = IfcNode.GetOptionalValue(this, 1, "");
			category = IfcNode.GetOptionalValue(this, 2, "");

			if (compress) IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.Serialize(ref category);
		}

		public override IfcMaterial ProvideMaterial()
		{
			return this;
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }

		#region IModelVisual Interface

		/// <summary>
		/// Collects the styled items of every representation in order and takes the first item's
		/// diffuse colour. It returns white when there are no representations or no styled items.
		/// </summary>
		public uint Diffuse()
		{
			var reps = HasRepresentation;
			if (reps == null || reps.Length == 0)
				return Color.White.ARGB();

			var styl = new List<IIfcStyledItem>();
			foreach (var rep in reps)
				styl.AddRange(rep.FindStyleItems());
			return styl.FirstOrDefault()?.Diffuse() ?? Color.White.ARGB();
		}
		#endregion
	}
}
