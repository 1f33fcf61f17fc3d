/*
 * Describes one layer of a material layer set: a material child, a thickness from attribute 1, and
 * an optional ventilation flag from attribute 2. As a material provider it returns its own
 * material, and it belongs to the Material bucket. Serialize passes the thickness and the flag
 * after the base data.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcMaterialLayer)]
	public class IfcMaterialLayer : IfcEntity, IIfcMaterialProvider
	{
		public const string TypeName = "IFCMATERIALLAYER";

		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcMaterialLayerSet) }; } }


		[ApexResource(301)]
		public IfcMaterial Material
		{
			get
			{
				return GetOptionalChild<IfcMaterial>();
			}
		}

		private double layerThickness;			// MANDATORY		
		[ApexResource(302)]
		public double LayerThickness
		{
			get { return layerThickness; }
		}
		/// <summary>
		/// Null means the optional flag was not given, as distinct from false.
		/// </summary>
		private bool? isVentilated;			// OPTIONAL		
		[ApexResource(303)]
		public bool? IsVentilated
		{
			get { return isVentilated; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);

			// Index 0 is the material reference, which Material resolves from the children
			// instead.
			layerThickness = GetDouble(1);
			isVentilated = GetOptionalBool(2);

			CompressSubNodes();
		}


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// The thickness goes through SerializeExFloat rather than plain Serialize.
			ar.SerializeExFloat(ref layerThickness);
			ar.Serialize(ref isVentilated);
		}
		public IfcMaterial ProvideMaterial()
		{
			// This returns null when no material child exists.
			return Material;
		}

		internal override Bucket Bucket
		{
			get { return Bucket.Material; }
		}
	}
}
