/*
 * Gives coordinate operations lookups for their source and target children and assigns the select
 * at slot 0. After loading, it links each map conversion to the geometric representation context
 * that is its source.
 */
namespace MiviVan.IFC4 {
	using System.Collections;
	using System.Linq;
	using Apex;

	public abstract class IfcCoordinateOperation : IfcEntity {
		[Apex.ApexResource(310)]
		public IfcCoordinateReferenceSystemSelect SourceCRS {
			get { return IfcNode.GetChild<IfcCoordinateReferenceSystemSelect>(this); }
		}
		[Apex.ApexResource(311)]
		public IfcCoordinateReferenceSystem TargetCRS {
			get { return IfcNode.GetChild<IfcCoordinateReferenceSystem>(this); }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Unlike the base call, the select receives the caller's compress flag.
			IfcSelect.AssignAttributes<IfcCoordinateReferenceSystemSelect>(this, 0, context, compress);
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
		}
		/// <summary>
		/// Needs at least one IfcFileShared node, since First throws when there is none. Every node
		/// in a grouping whose type derives from IfcCoordinateOperation must be an
		/// IfcMapConversion, or the foreach cast throws.
		/// </summary>
		internal static void ConnectGeometricRepContextsToMapConversions(IfcFileData fileData) {
			IfcFileShared shared = fileData.Nodes.OfType<IfcFileShared>().First();
			System.Collections.Generic.IEnumerable<IfcFileGroupingByClass> groupings = shared.Nodes.OfType<IfcFileGroupingByClass>().Where<IfcFileGroupingByClass>((IfcFileGroupingByClass group) => {
						return typeof(IfcCoordinateOperation).IsAssignableFrom(group.ContainsType);
					});
			foreach (IfcFileGroupingByClass grouping in groupings) {
				foreach (IfcMapConversion conversion in grouping.Nodes) {
					IfcNode source = conversion.SourceCRS.Value;
					// Sources that are a coordinate reference system are skipped. A source that is
					// a geometric representation context gets this conversion, and a later
					// conversion with the same source overwrites an earlier one.
					if ((source is IfcCoordinateReferenceSystem) == false) {
						IfcGeometricRepresentationContext representationContext = source 
							as IfcGeometricRepresentationContext;
						if ((representationContext != null)) {
							representationContext.MapConversion = conversion;
						}
					}
				}
			}
		}
	}
}
