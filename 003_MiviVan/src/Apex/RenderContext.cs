/*
 * Carries the per-render state passed through node rendering: the drawing context, the frustum,
 * unit conversions, the root transform, the void stack, stats and flags. Some setters derive
 * further state. RootTransform recomputes RootScale, and ProjectExampleSolarPos raises
 * ExampleSolarPosSet. CurrentRenderProduct discards the BSP random source, so BSPRandom reseeds
 * for the next product. Embed and Unembed keep a list of ancestral draw nodes in step with the
 * display list. The display-list push and pop forward to DDC with this context.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Forms;
using static Apex.Plan;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using MiviVan;
using static MiviVan.IfcPreAndPostStats;
using OptimizedICloneable = System.ICloneable;
using System.Runtime.CompilerServices;
using MiviVan.IFC4;

namespace Apex
{
	public class RenderContext
	{
		public DDC DDC { get; set; }
		public Frustum Frustum { get; set; }
		public bool TestForBigCSGPlanes { get; set; }
		public bool QuickSaving { get; set; }
		public bool AnyProjectMeshes { get; set; }
		public bool DoubleSampling { get; set; }
		public WideMatrix43? DelayedMappingTransform { get { return dmt; } set { dmt = value; } }
		private WideMatrix43? dmt;
		public bool ExampleSolarPosSet { get; set; }
		public WideVector3 ProjectExampleSolarPos
		{
			get
			{
				return projectExampleSolarPos;
			}
			set
			{
				projectExampleSolarPos = value;
				ExampleSolarPosSet = true;
			}
		}
		public Plan.View PlanView { get; set; }

		private WideVector3 projectExampleSolarPos;

		private WideMatrix43 rootTransform;
		public WideMatrix43 RootTransform
		{
			get
			{
				return rootTransform;
			}
			set
			{
				rootTransform = value;
				// RootScale is the reciprocal of the transform's uniform scale, so a transform
				// scaling by 2 gives 0.5; until this setter runs, RootScale stays 0.
				rootScale = 1f / ((Matrix)new Matrix44(in value)).GetUniformScale();
			}
		}

		private Archive gridSerialization;
		public Archive GridSerialization { get { return gridSerialization; } set { gridSerialization = value; } }

		public List<WideLine3> EdgesOfInfinityObjectSpace { get; set; }
		public Stack<WideRange3> PreviousBSPRange = new Stack<WideRange3>();

		public Stack<List<IIfcFeatureElementSubtraction>> Voids { get; set; }

		public double LengthUnitInMetres { get; set; } // This is an example of a coordinate-insensitive value emerging from the coordinate system!
		public double AreaUnitInM2 { get; set; }
		public double VolumeUnitInM3 { get; set; }

		private double angleUnitInRadians;
		public double AngleUnitInRadians { get { return angleUnitInRadians; } set { angleUnitInRadians = value; } }

		internal IfcMapConversion MapConversion { get; set; }

		private float rootScale;
		public float RootScale { get { return rootScale; } }

		internal IIfcProductRoot ProductRoot { get; set; }

		/// <summary>
		/// Per-product offsets added to the BSP seed, keyed by GUID; products absent from it add 0.
		/// </summary>
		private static Dictionary<Guid, int> luckyProductShakes = new Dictionary<Guid, int>(GuidHasher.Instance);

		public Random BSPRandom
		{
			get
			{
				// Built lazily from currentRenderProduct, which must be set before the first
				// access; the seed is the GUID hash plus its shake, so one product always gets the
				// same sequence.
				if (bspRandom == null)
				{
					var guid = currentRenderProduct.GlobalId;
					luckyProductShakes.TryGetValue(guid, out var shake);
					var h = guid.GetHashCode() + shake;
					bspRandom = new Random(h);
				}
				return bspRandom;
			}
		}
		public bool RandomSetYet { get { return bspRandom != null; } }
		public IIfcGlobalID CurrentRenderProduct
		{
			get { return currentRenderProduct; }
			set
			{
				currentRenderProduct = value;
				// Clearing bspRandom makes the next BSPRandom access reseed from the new product.
				bspRandom = null;
			}
		}

		static RenderContext()
		{
			// Gives one specific product a shake of 1, so its seed is its hash plus one.
			luckyProductShakes[IfcNode.DecodeIfcGuid("2B8fHsZd1D4egXMPEUPiNt")] = 1;
		}

		Random bspRandom;
		IIfcGlobalID currentRenderProduct;

		public void Embed(DDC ddc)
		{
			// Pushes the DDC's current node, then has the display list catch up its containment
			// with the whole ancestor list.
			ancestralDrawNodes.Add(ddc.current);
			ddc.DisplayList.CatchUpContainment(ancestralDrawNodes);
		}
		public void Unembed()
		{
			var last = ancestralDrawNodes.Count;
			// Removes the most recent embedded node and does nothing when the list is empty.
			if (last > 0) ancestralDrawNodes.RemoveAt(last - 1);
		}
		public List<Node> ancestralDrawNodes = new List<Node>();

		public void PushDisplayList(DisplayList list)
		{
			DDC.PushDisplayList(list, this);
		}
		public DisplayList PopDisplayList()
		{
			return DDC.PopDisplayList(this);
		}

		public List<CrossSectionStats> LastStats { get; set; }
		public bool BadStats { get; set; }

		/// <summary>
		/// Only DDC and PlanView are set here; units, transforms and the other state keep their
		/// defaults until the caller fills them.
		/// </summary>
		public RenderContext(DDC ddc, Plan.View planView)
		{
			DDC = ddc;
			PlanView = planView;
		}
	}
}
