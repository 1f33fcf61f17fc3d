using Apex;
using System;
using System.Drawing;

namespace MiviVan
{
	/// <summary>
	/// Not all nodes can be processed at once. If they are of this type they will
	/// use RenderLate which happens when the major nodes have completed their Render call.
	/// </summary>
	public abstract class LateThing : IfcNonFileNode, IIfcGlobalID
	{
		internal int version;
		internal Guid id;

		/// <summary>
		/// Renders the node after the major nodes have been rendered.
		/// </summary>
		internal abstract void RenderLate(RenderContext context, in WideMatrix43 solarTransform, Size clientSize);

		/// <summary>
		/// The global id encoded as IFC requires.
		/// </summary>
		public string EncodedGlobalId => EncodeGuid(id);

		/// <summary>In cloud use see IIfcGlobalID.</summary>
		public Guid GlobalId { get => id; set => id = value; }

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			// The version count and id come first, and base fields only from archive version 35,
			// so older archives never hold them.
			ar.SerializeCount(ref version);
			ar.Serialize(ref id);
			if (ar.Version >= ApexVersion.V35)
				base.Serialize(ar);
		}

		/// <summary>
		/// The bounding sphere in world space, if known.
		/// </summary>
		internal virtual WideSphere? BoundingSphereWorld => default;

		/// <summary>
		/// Whether the node is shown.
		/// </summary>
		internal bool Show = true;

	}
}
