/*
 * Abstract base for representation items, filed under the Representations sub-bucket. It carries
 * an optional styled item that can supply a diffuse colour and passes mouse picks on to
 * ReactToPick. Its default BuildFaceList produces no geometry. A static dictionary shared by all
 * instances records each concrete type that reaches this default.
 */
using Apex;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	public abstract class IfcRepresentationItem : IfcEntity, IIfcRepresentationItem, INode, ISerialize
	{
		private static ConcurrentDictionary<Type, byte> warnings = new ConcurrentDictionary<Type, byte>();

		internal override SubBucket SubBucket
		{
			get
			{
				return SubBucket.Representations;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}

		public IIfcStyledItem StyledItem { get; set; }

		public uint DiffuseOr(uint representationDiffuse)
		{
			// Falls back to the caller's representationDiffuse when StyledItem is null.
			return this.StyledItem?.Diffuse() ?? representationDiffuse;
		}

		public override object OnMouse(PickInfo pick, MouseChord chord)
		{
			return ReactToPick(pick, chord);
		}

		public virtual Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			byte b = default(byte);
			// The first call for a type adds it to the dictionary, and later calls return at once.
			// Both paths return null, so geometry comes only from overrides.
			if (warnings.TryGetValue(base.GetType(), out b))
			{
				return null;
			}
			warnings.TryAdd(base.GetType(), (byte)0);
			return null;
		}

		internal virtual List<IIfcStyledItem> FindMaterialStyleItems()
		{
			// The result is empty when there is no styled item and holds exactly that item
			// otherwise.
			List<IIfcStyledItem> result = new List<IIfcStyledItem>();
			if (this.StyledItem != null)
			{
				result = new List<IIfcStyledItem>
				{
					this.StyledItem
				};
			}
			return result;
		}
	}
}
