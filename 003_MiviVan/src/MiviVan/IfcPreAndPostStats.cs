/*
 * Holds the take-off quantities of one IFC element in a flag-tracked struct, computes them from
 * triangle meshes, serialises them and lists them by name. Each property setter sets a bit in
 * statsFlags, and Save, Load and the packet methods write or read only the fields whose bits are
 * set, so the flags word always travels first. The generators move the mesh into world space and
 * clean it with SanitizeGeometry, which welds corners and edges, compacts vertices and drops
 * duplicate triangles. Volumes come from flooding the edge mesh into connected surfaces, roof and
 * skin areas from single triangles, oriented boxes from rotating calipers, and silhouette areas
 * and perimeters from projected contour loops. GeneratePreCSGTakeOffStats fills the gross values
 * and GeneratePostCSGTakeOffStats the net values and bounding boxes. GetQuantity and GetQuantities
 * then expose every non-zero value, plus IFC-supplied quantities held as indices into the product
 * root's shared NamedQuantityDefinitions.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using static System.Math;
using static Apex.Geometry;
using Apex;
using static Apex.DisplayList;
using System.IO;
using static Apex.Plan;
namespace MiviVan
{
	/// <summary>
	/// Quantities, including volumes, areas and dimensions, for an IFC element.
	/// </summary>
	public partial struct IfcPreAndPostStats : ISerializePacket
	{
		/// <summary>
		/// Bit set of QuantityFlags recording which quantities hold values. Each setter below ORs
		/// its bit in, and MaybeStream reads or writes a field only when its bit is set, so this
		/// word decides the stream layout.
		/// </summary>
		uint statsFlags;
		/// <summary>
		/// The Has properties only read flag bits: they say that a setter ran, not that its value
		/// is non-zero.
		/// </summary>
		public bool HasOBBStats { get { return (statsFlags & (uint)QuantityFlags.HorizontalOBBStats) != 0; } }
		public bool HasNetStats { get { return (statsFlags & (uint)QuantityFlags.NetAreaHorizontal) != 0; } }
		public bool HasModelBBox { get { return (statsFlags & (uint)QuantityFlags.ModelBbox) != 0; } }
		/// <summary>
		/// True when either of the two bits is set, so a perimeter stored on its own also counts.
		/// </summary>
		public bool HasHorizontalSilhouette { get { return (statsFlags & ((uint)QuantityFlags.NetAreaHorizontal|(uint)QuantityFlags.PerimeterHorizontal)) != 0; } }
		public bool HasFootprintAngle { get { return (statsFlags & (uint)QuantityFlags.FootprintAngle) != 0; } }
		public bool HasForwardsSilhouette { get { return (statsFlags & (uint)QuantityFlags.ForwardAreasAndPerimeters) != 0; } }
		/// <summary>
		/// Tests the union of the four masks below. ExactGrossVolume, GrossAreas, FootprintAngle,
		/// FlatHullArea, FlatHullPerimeter and FromIfcRepresentation lie outside every mask, so
		/// those bits alone leave this false.
		/// </summary>
		public bool AnyStats { get { return (statsFlags & (uint)(VolumesMask|AreasMask|LengthsMask|AnglesMask)) != 0; } }
		/// <summary>
		/// Only the gross, interior and net volume bits count; ExactGrossVolume is not among them.
		/// </summary>
		public bool AnyVolumeStats { get { return (statsFlags & (uint)(VolumesMask)) != 0; } }

		/// <summary>
		/// The masks group the flags by kind of quantity. ForwardAreasAndPerimeters is both an area
		/// and a length, and RoofAreaAndAngle is both an area and an angle.
		/// </summary>
		static QuantityFlags VolumesMask = QuantityFlags.GrossVolume | QuantityFlags.InteriorVolume | QuantityFlags.NetVolume;
		static QuantityFlags AreasMask = QuantityFlags.RoofAreaAndAngle
										 | QuantityFlags.ForwardAreasAndPerimeters
										 | QuantityFlags.HorizontalOpeningsArea
										 | QuantityFlags.NetAreaHorizontal
										 | QuantityFlags.GrossSkinArea
										 | QuantityFlags.NetSkinArea;
		static QuantityFlags LengthsMask = QuantityFlags.ModelBbox 
										 | QuantityFlags.RelativeStoreyPos
										 | QuantityFlags.ForwardAreasAndPerimeters 
										 | QuantityFlags.PerimeterHorizontal
										 | QuantityFlags.OpeningsPerimeterHorizontal
										 | QuantityFlags.ForwardOBBStats
										 | QuantityFlags.HorizontalOBBStats;
		static QuantityFlags AnglesMask = QuantityFlags.RoofAreaAndAngle;
		/// <summary>
		/// Clears only the flags. The stored values stay, but Save then writes none of them, the
		/// Has properties report nothing and FromIfcRepresentation reads false.
		/// </summary>
		internal void ClearFlags()
		{
			statsFlags = 0;
		}
		/// <summary>
		/// Default dot-product threshold above which two unit normals count as the same direction.
		/// It is used when callers pass 0, and by EnumMergedExternalEdges to find straight runs.
		/// The float literal widens to about 0.99000001.
		/// </summary>
		static double MinSnapDotSimilarity = 0.99f;
		/// <summary>
		/// Offset from a corner of a flat triangle list to the next corner of the same triangle:
		/// corners 0 and 1 step forward, and corner 2 wraps back to corner 0. For corner 5 (5 % 3
		/// == 2) the partner is corner 3.
		/// </summary>
		static readonly int[] windingOffset = new[] { 1, 1, -2 };
		/// <summary>
		/// When set, GeneratePreCSGTakeOffStats and GeneratePostCSGTakeOffStats return before
		/// measuring any geometry.
		/// </summary>
		static bool skipPre = false;
		static bool skipPost = false;
		internal static Func<WideVector3, WideVector3> _unflatten = null;
		/// <summary>
		/// Distance tolerances in world units. tenMicrons is the weld radius in WeldCorners and
		/// WeldEdges and the sliver threshold in CalculatePerimeterShort.
		/// </summary>
		public const double micron = 1e-6;
		public const double tenMicrons = 1e-5;

		/// <summary>
		/// Public quantity names. GetQuantity matches them case-insensitively against the names the
		/// enumerators below emit.
		/// </summary>
		public const string Volume_Net = "Net Volume";
		public const string Volume_Gross = "Gross Volume";
		public const string Volume_Interior = "Interior Volume";
		public const string Volume_GrossExact = "Exact Gross Volume";
		public const string Area_NetHoriz = "Net Horizontal Area";
		public const string Area_OpeningsHoriz = "Openings Horizontal Area";
		public const string Area_GrossHoriz = "Gross Horizontal Area";
		public const string Area_NetForward = "Net Forward Area";
		public const string Area_OpeningsForward = "Openings Forward Area";
		public const string Area_GrossForward = "Gross Forward Area";
		public const string Area_GrossSkin = "Gross Skin Area";
		public const string Area_NetSkin = "Net Skin Area";
		public const string Area_Roof = "Roof Area";
		public const string Length_PerimeterHoriz = "Horizontal Perimeter";
		public const string Length_OpeningsPerimeterHoriz = "Openings Horizontal Perimeter";
		public const string Length_PerimeterForward = "Forward Perimeter";
		public const string Length_OpeningsPerimeterForward = "Forward Openings Perimeter";
		public const string Length_BoundingWidthHoriz = "Bounding Box Horizontal Width";
		public const string Length_BoundingHeightVertical = "Bounding Box Vertical Height";
		public const string Length_BoundingDepthHoriz = "Bounding Box Horizontal Depth";
		public const string Length_BoundingWidthForward = "Forward Bounding Box Width";
		public const string Length_BoundingHeightForward = "Forward Bounding Box Height";
		public const string Length_BoundingDepthForward = "Forward Bounding Box Depth";
		public const string Length_TopHeight = "Top Vertical Position";
		public const string Length_BottomHeight = "Bottom Vertical Position";
		public const string Length_RelativeHeight = "Relative Vertical Position";
		public const string Length_MinHorizontal1 = "Minimum Horizontal Position";
		public const string Length_MaxHorizontal1 = "Maximum Horizontal Position";
		public const string Length_RelativeHorizontal1 = "Relative Horizontal Position";
		public const string Length_MinHorizontal2 = "Minimum Horizontal Position(2)";
		public const string Length_MaxHorizontal2 = "Maximum Horizontal Position(2)";
		public const string Length_RelativeHorizontal2 = "Relative Horizontal Position(2)";
		public const string Angle_Roof = "Roof Angle";
		public const string Angle_RoofAverage = "Roof Average Angle";

		/// <summary>
		/// Bits of statsFlags. The Retired_ names reuse the values of RoofAreaAndAngle, ModelBbox,
		/// RelativeStoreyPos and FootprintAngle (bits 2 to 5), so a bit's meaning depends on the
		/// stored version. Serialize reads those bits as retired single floats only for data older
		/// than version 17.
		/// </summary>
		[Flags]
		private enum QuantityFlags
		{
			ExactGrossVolume = 1 << 0,
			GrossVolume = 1 << 1,
			RoofAreaAndAngle = 1 << 2,
			ModelBbox = 1 << 3,
			RelativeStoreyPos = 1 << 4,
			FootprintAngle = 1 << 5,
			Retired_GrossLargestFaceArea = 1 << 2,
			Retired_GrossOpposingLargestFaceArea = 1 << 3,
			Retired_GrossLargestFaceLength = 1 << 4,
			Retired_Gross2ndLargestFaceLength = 1 << 5,
			Retired_MaxHeight = 1 << 6,
			Retired_MinHeight = 1 << 7,
			GrossAreas = 1 << 8,
			Retired_MinMaxWorldY = 1 << 9,
			ForwardAreasAndPerimeters = 1 << 10,
			Retired_GrossTopFaceArea = 1 << 11,
			Retired_GrossBottomFaceArea = 1 << 12,
			Retired_DoorsArea = 1 << 13,
			Retired_WindowsArea = 1 << 14,
			HorizontalOpeningsArea = 1 << 15,
			PerimeterHorizontal = 1 << 16,
			OpeningsPerimeterHorizontal = 1 << 17,
			Retired_GrossBottomArea = 1 << 18,
			Retired_RelativeHeight = 1 << 19,
			InteriorVolume = 1 << 20,
			ForwardOBBStats = 1 << 21,
			/// <summary>
			/// Bits 22 and 23 appear out of order here; each member's value, not its position,
			/// fixes its bit.
			/// </summary>
			Retired_ConvexHullVolume = 1 << 23,
			NetAreaHorizontal = 1 << 22,
			Retired_ConvexHullArea = 1 << 24,
			HorizontalOBBStats = 1 << 25,
			FlatHullArea = 1 << 26,
			FlatHullPerimeter = 1 << 27,
			GrossSkinArea = 1 << 28,
			NetSkinArea = 1 << 29,
			FromIfcRepresentation = 1 << 30,
			/// <summary>
			/// Bit 31 needs unchecked to fit the signed enum. statsFlags is a uint, so the tests
			/// with &gt; 0 still work for this bit.
			/// </summary>
			NetVolume = unchecked((int)(1 << 31)),
			/// <summary>
			/// Every retired bit together. Serialize clears them after reading old data, so they no
			/// longer mark fields.
			/// </summary>
			RetiredInFewerStatsVersion = Retired_GrossLargestFaceArea | Retired_GrossOpposingLargestFaceArea
				| Retired_GrossLargestFaceLength | Retired_Gross2ndLargestFaceLength
				| Retired_MaxHeight | Retired_MinHeight | Retired_MinMaxWorldY
				| Retired_GrossTopFaceArea | Retired_GrossBottomFaceArea | Retired_DoorsArea | Retired_WindowsArea
				| Retired_GrossBottomArea | Retired_RelativeHeight | Retired_ConvexHullVolume | Retired_ConvexHullArea,
		}
		/// <summary>
		/// Volume of the element.
		/// </summary>
		[ApexResource(4000)]
		public float ExactGrossVolume
		{
			get { return exactGrossVolume; }
			set
			{
				exactGrossVolume = value;
				// Each setter stores the value and sets its bit, so even a zero written here is
				// saved and reported by the Has properties.
				statsFlags |= (uint)QuantityFlags.ExactGrossVolume;
			}
		}
		float exactGrossVolume;
		/// <summary>
		/// This stores the approximate volume of the product before any Boolean operations were performed.
		/// </summary>
		[ApexResource(4001)]
		public float GrossVolume
		{
			get { return grossVolume; }
			set
			{
				grossVolume = value;
				statsFlags |= (uint)QuantityFlags.GrossVolume;
			}
		}
		float grossVolume;
		/// <summary>
		/// Area of roof(s).
		/// </summary>
		public float RoofArea
		{
			get { return roofArea; }
			set
			{
				roofArea = value;
				// RoofArea, RoofAngles and AverageRoofAngle share one bit, so setting any of them
				// makes SerializeRoofStats write all three.
				statsFlags |= (uint)QuantityFlags.RoofAreaAndAngle;
			}
		}
		float roofArea;
		/// <summary>
		/// Up to three roof slopes in whole degrees, most-covered first, as GetRoofStats returns
		/// them. A null array is written as a count of 0.
		/// </summary>
		public byte[] RoofAngles
		{
			get { return roofAngles; }
			set
			{
				roofAngles = value;
				statsFlags |= (uint)QuantityFlags.RoofAreaAndAngle;
			}
		}
		byte[] roofAngles;
		/// <summary>
		/// Area-weighted mean roof slope in whole degrees, as computed by GetRoofStats.
		/// </summary>
		public byte AverageRoofAngle
		{
			get { return averageRoofAngle; }
			set
			{
				averageRoofAngle = value;
				statsFlags |= (uint)QuantityFlags.RoofAreaAndAngle;
			}
		}
		byte averageRoofAngle;
		/// <summary>
		/// Net volume of the element, after Boolean operations.
		/// </summary>
		[ApexResource(4019)]
		public float NetVolume
		{
			get { return netVolume; }
			set
			{
				netVolume = value;
				// The NetVolume bit is the sign bit of the enum, so the cast to uint needs
				// unchecked.
				statsFlags |= unchecked((uint)QuantityFlags.NetVolume);
			}
		}
		float netVolume;

		/// <summary>
		/// Volume of the hollows inside the element.
		/// </summary>
		public float InteriorVolume
		{
			get { return interiorVolume; }
			set
			{
				interiorVolume = value;
				statsFlags |= (uint)QuantityFlags.InteriorVolume;
			}
		}
		float interiorVolume;

		/// <summary>
		/// Whether these stats were taken from the IFC representation.
		/// </summary>
		/// <seealso cref="IHasStats">IHasStats interface</seealso>
		[ApexResource(4023)]
		public bool FromIfcRepresentation
		{
			// Has no field of its own: the value lives only in its flag bit. ClearFlags therefore
			// resets it to false, and it is saved with the flags word.
			get { return 0 != (statsFlags & (uint)QuantityFlags.FromIfcRepresentation); }
			set
			{
				if (value)
				{
					statsFlags |= (uint)QuantityFlags.FromIfcRepresentation;
				}
				else
				{
					statsFlags &= ~(uint)QuantityFlags.FromIfcRepresentation;
				}
			}
		}


		/// <summary>The area of the footprint's projection onto the horizontal floor.</summary>
		[ApexResource(4024)]
		public float FlatHullArea
		{
			get { return flatHullArea; }
			set
			{
				flatHullArea = value;
				statsFlags |= (uint)QuantityFlags.FlatHullArea;
			}
		}
		float flatHullArea;

		/// <summary>The perimeter of the footprint's projection onto the horizontal floor.</summary>
		[ApexResource(4025)]
		public float FlatHullPerimeter
		{
			get { return flatHullPerimeter; }
			set
			{
				flatHullPerimeter = value;
				statsFlags |= (uint)QuantityFlags.FlatHullPerimeter;
			}
		}
		float flatHullPerimeter;

		/// <summary>The sum of the areas of all triangles of the product before Boolean operations.</summary>
		[ApexResource(4027)]
		public float GrossSkinArea
		{
			get { return grossSkinArea; }
			set
			{
				grossSkinArea = value;
				statsFlags |= (uint)QuantityFlags.GrossSkinArea;
			}
		}
		float grossSkinArea;

		/// <summary>The sum of the areas of all triangles of the product after Boolean operations.</summary>
		[ApexResource(4028)]
		public float NetSkinArea
		{
			get { return netSkinArea; }
			set
			{
				netSkinArea = value;
				statsFlags |= (uint)QuantityFlags.NetSkinArea;
			}
		}
		float netSkinArea;

		/// <summary>
		/// Length of each side of the orientated bounding box as seen from the forwards direction.
		/// </summary>
		[ApexResource(4022)]
		public Vector3 ForwardOBBLengths
		{
			get { return forwardOBBLengths; }
			set
			{
				forwardOBBLengths = value;
				statsFlags |= (uint)QuantityFlags.ForwardOBBStats;
			}
		}
		Vector3 forwardOBBLengths;

		/// <summary>
		/// Volume of the forward oriented box, the product of its three side lengths; it is 0 until
		/// ForwardOBBLengths is set.
		/// </summary>
		public float FOBBVolume => forwardOBBLengths[0] * forwardOBBLengths[1] * forwardOBBLengths[2];

		/// <summary>
		/// The length of the <see cref="ForwardsSilhouette">boundary</see> of the shape projected in the forwards direction. 
		/// </summary>
		public float ForwardPerimeter
		{
			get { return forwardPerimeter; }
			set
			{
				forwardPerimeter = value;
				// The four forward silhouette values share one bit, so Serialize writes all four
				// as soon as any one is set.
				statsFlags |= (uint)QuantityFlags.ForwardAreasAndPerimeters;
			}
		}
		float forwardPerimeter;
		/// <summary>The area of the <see cref="ForwardsSilhouette">forwards silhouette</see>.</summary>
		public float ForwardNetArea
		{
			get { return forwardArea; }
			set
			{
				forwardArea = value;
				statsFlags |= (uint)QuantityFlags.ForwardAreasAndPerimeters;
			}
		}
		float forwardArea;

		/// <summary>The sum of the perimeters of any windows or doors that are holes in the <see cref="ForwardsSilhouette">silhouette</see>.</summary>
		public float ForwardOpeningsPerimeter
		{
			get { return forwardOpeningsPerimeter; }
			set
			{
				forwardOpeningsPerimeter = value;
				statsFlags |= (uint)QuantityFlags.ForwardAreasAndPerimeters;
			}
		}
		float forwardOpeningsPerimeter;
		/// <summary>
		/// Sum of the areas of "holes" in the silhouette drawn for this entity (usually windows and doors).
		/// </summary>
		/// <seealso cref="HorizontalOpeningsArea"/>
		public float ForwardOpeningsArea
		{
			get { return forwardOpeningsArea; }
			set
			{
				forwardOpeningsArea = value;
				statsFlags |= (uint)QuantityFlags.ForwardAreasAndPerimeters;
			}
		}
		float forwardOpeningsArea;
		/// <summary>
		/// <see cref="ForwardNetArea"/> plus areas of any windows or doors that are holes in the <see cref="ForwardsSilhouette">silhouette</see>.
		/// </summary>
		/// <seealso cref="HorizontalGrossArea"/>
		/// <seealso cref="HorizontalOpeningsArea"/>
		public float ForwardGrossArea
		{
			get { return forwardGrossArea; }
			set
			{
				forwardGrossArea = value;
				// ForwardGrossArea and HorizontalGrossArea share the GrossAreas bit and are
				// written as a pair.
				statsFlags |= (uint)QuantityFlags.GrossAreas;
			}
		}
		float forwardGrossArea;

		/// <summary>
		/// Length of each side of the orientated bounding box of the <see cref="Footprint">footprint</see> of the product.
		/// </summary>
		[ApexResource(4022)]
		public Vector3 OBBLengths
		{
			get { return horizOBBLengths; }
			set
			{
				horizOBBLengths = value;
				statsFlags |= (uint)QuantityFlags.HorizontalOBBStats;
			}
		}
		Vector3 horizOBBLengths;
		/// <summary>
		/// Product of the three side lengths from ChooseBoundingBoxLengths: the longer plan side,
		/// the height and the shorter plan side.
		/// </summary>
		public float OBBVolume => horizOBBLengths[0] * horizOBBLengths[1] * horizOBBLengths[2];

		/// <summary>
		/// The larger of the horizontal and forward net silhouette areas.
		/// </summary>
		public float GreaterNetArea => (float)Max(HorizontalNetArea, ForwardNetArea);

		/// <summary>The length of the <see cref="Footprint">footprint</see>.</summary>
		[ApexResource(4016)]
		public float HorizontalPerimeter
		{
			get { return horizPerimeter; }
			set
			{
				horizPerimeter = value;
				statsFlags |= (uint)QuantityFlags.PerimeterHorizontal;
			}
		}
		float horizPerimeter;

		/// <summary>The area of the <see cref="Footprint">footprint</see> (excluding openings).</summary>
		/// <seealso cref="ForwardNetArea"/>
		[ApexResource(4026)]
		public float HorizontalNetArea
		{
			get { return horizNetArea; }
			set
			{
				horizNetArea = value;
				statsFlags |= (uint)QuantityFlags.NetAreaHorizontal;
			}
		}
		float horizNetArea;

		/// <summary>The sum of the perimeters of any windows or doors that are holes in the <see cref="Footprint">footprint</see>.</summary>
		[ApexResource(4017)]
		public float HorizontalOpeningsPerimeter
		{
			get { return horizOpeningsPerimeter; }
			set
			{
				horizOpeningsPerimeter = value;
				statsFlags |= (uint)QuantityFlags.OpeningsPerimeterHorizontal;
			}
		}
		float horizOpeningsPerimeter;
		/// <summary>Sum of the areas of "holes" in the <see cref="Footprint">footprint</see> drawn for this 
		/// entity (usually windows and doors).
		/// </summary>
		/// <seealso cref="ForwardOpeningsArea"/>
		[ApexResource(4015)]
		public float HorizontalOpeningsArea
		{
			get { return horizOpeningsArea; }
			set
			{
				horizOpeningsArea = value;
				statsFlags |= (uint)QuantityFlags.HorizontalOpeningsArea;
			}
		}
		float horizOpeningsArea;
		/// <summary><see cref="HorizontalNetArea"/> plus areas of any windows or doors that are holes in the <see cref="Footprint">footprint</see>.</summary>
		/// <seealso cref="ForwardGrossArea"/>
		/// <seealso cref="HorizontalNetArea"/>
		/// <seealso cref="HorizontalOpeningsArea"/>
		public float HorizontalGrossArea
		{
			get { return horizGrossArea; }
			set
			{
				horizGrossArea = value;
				statsFlags |= (uint)QuantityFlags.GrossAreas;
			}
		}
		float horizGrossArea;

		/// <summary>The estimated angle, in radians, of the way this element is orientated in the plan view.
		/// It is found from the smallest rectangle that contains every vertex in its footprint.
		/// </summary>
		/// <seealso cref="W2WEFootprint">Generating a matrix for the plan footprint</seealso>
		public float FootprintAngleRadians
		{
			get { return footprintAngleRadians; }
			set
			{
				footprintAngleRadians = value;
				statsFlags |= (uint)QuantityFlags.FootprintAngle;
			}
		}
		float footprintAngleRadians;

		public Range3 BBoxModel
		{
			get { return bboxModel; }
			set
			{
				bboxModel = value;
				statsFlags |= (uint)QuantityFlags.ModelBbox;
			}
		}
		Range3 bboxModel;
		/// <summary>
		/// Centre of the model box in X and Z, taken at its largest Y; LengthQuantities reports
		/// that Y as the bottom height.
		/// </summary>
		public Vector3 BottomMiddleModel => new Vector3(bboxModel.X.Lerp(.5), bboxModel.Y.Max, bboxModel.Z.Lerp(.5));

		/// <summary>The position of the product relative to 
		/// its <see cref="BuildingStorey"/>.</summary>
		public Vector3 RelativePos
		{
			get { return relativePos; }
			set
			{
				relativePos = value;
				statsFlags |= (uint)QuantityFlags.RelativeStoreyPos;
			}
		}
		Vector3 relativePos;
		/// <summary>
		/// The Y component of RelativePos.
		/// </summary>
		public float RelativeHeight => relativePos.Y;

		/// <summary>
		/// Frames the Save output with its byte count so that Read can take exactly those bytes.
		/// The stats are saved into a memory stream, the stream position gives the length, and the
		/// stream is rewound before copying.
		/// </summary>
		public void Write(WritePacket wp)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				Save(stream);
				int count = (int)stream.Position;
				wp.Write(count);
				stream.Position = 0;
				wp.WriteBytesFromStream(stream, count);
			}
		}
		public void Read(ReadPacket rp)
		{
			// Reads the count first, then the bytes. The header is fixed at load version 49, so
			// packets are read as carrying the flags, the current field layout and the named
			// quantities.
			rp.Read(out int count);
			using (MemoryStream stream = new MemoryStream(count))
			{
				rp.ReadBytesIntoStream(stream, count);
				QuickLoadHeader header = new QuickLoadHeader { LoadVersion = 49 };
				stream.Position = 0;
				Load(stream, header);
			}
		}
		/// <summary>
		/// Reads or writes value only when flag's bit is set in statsFlags. On read, the flags must
		/// already be loaded; an unset bit leaves value unchanged and consumes nothing. The three
		/// overloads differ only in the value type.
		/// </summary>
		private void MaybeStream(bool read, Stream stream, ref uint value, QuantityFlags flag)
		{
			if ((statsFlags & (uint)flag) > 0)
			{
				if (read)
				{
					value = ReadUInt32(stream);
				}
				else
				{
					WriteUInt32(stream, value);
				}
			}
		}
		private void MaybeStream(bool read, Stream stream, ref float value, QuantityFlags flag)
		{
			if ((statsFlags & (uint)flag) > 0)
			{
				if (read)
				{
					value = ReadFloat(stream);
				}
				else
				{
					WriteFloat(stream, value);
				}
			}
		}
		private void MaybeStream(bool read, Stream stream, ref Vector3 value, QuantityFlags flag)
		{
			if ((statsFlags & (uint)flag) > 0)
			{
				if (read)
				{
					value = ReadVector3(stream);
				}
				else
				{
					WriteVector3(stream, value);
				}
			}
		}
		/// <summary>
		/// Writes the flags, then the flagged fields in the current layout, then the named
		/// quantities. Load reads them back in the same order.
		/// </summary>
		public void Save(Stream stream)
		{
			WriteUInt32(stream, statsFlags);
			Serialize(false, stream, QLoadVersion.StoreUnits);
            SerializeNamedQuantities(false, stream);
        }
		internal void Load(Stream stream, QuickLoadHeader header)
		{
			// Versions 12 and 16 or later carry flags and fields; only 16 or later also carry
			// named quantities. Any other version stores nothing, so statsFlags is cleared and
			// every Has property reports false.
			if (header.LoadVersion >= 16 || header.LoadVersion == 12)
			{
				statsFlags = ReadUInt32(stream);
				Serialize(true, stream, (QLoadVersion)header.LoadVersion);
				if (header.LoadVersion >= 16)
				{
					SerializeNamedQuantities(true, stream);
				}
			}
			else
			{
				statsFlags = 0;
			}
		}
		/// <summary>
		/// Streams every flagged field in one fixed order shared by read and write, so changing the
		/// order or inserting a field breaks existing data. For reads older than version 17, the
		/// slots of retired fields are read into dummy and discarded at the positions they had.
		/// This keeps the later fields aligned.
		/// </summary>
		private void Serialize(bool bRead, Stream stream, QLoadVersion version/*for compatibility*/)
		{
			float dummy = 0;
			// Only true when reading; writes always use the current layout, without retired slots.
			bool noMoreRealAreasStoredInThisVersion = bRead && (int)version < 17;
			MaybeStream(bRead, stream, ref exactGrossVolume, QuantityFlags.ExactGrossVolume);
			MaybeStream(bRead, stream, ref grossVolume, QuantityFlags.GrossVolume);
			if(noMoreRealAreasStoredInThisVersion)
			{
				// Old data used bits 2 to 5 for retired single floats, so each of these reads one
				// float even though the same bits now name larger values.
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.RoofAreaAndAngle);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.ModelBbox);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.RelativeStoreyPos);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.FootprintAngle);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_MaxHeight);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_MinHeight);
			}
			MaybeStream(bRead, stream, ref forwardGrossArea, QuantityFlags.GrossAreas); 
			MaybeStream(bRead, stream, ref horizGrossArea, QuantityFlags.GrossAreas);
			if(noMoreRealAreasStoredInThisVersion)
			{
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_MinMaxWorldY);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_MinMaxWorldY);
			}
			MaybeStream(bRead, stream, ref forwardArea, QuantityFlags.ForwardAreasAndPerimeters);
			MaybeStream(bRead, stream, ref forwardPerimeter, QuantityFlags.ForwardAreasAndPerimeters);
			MaybeStream(bRead, stream, ref forwardOpeningsArea, QuantityFlags.ForwardAreasAndPerimeters);
			MaybeStream(bRead, stream, ref forwardOpeningsPerimeter, QuantityFlags.ForwardAreasAndPerimeters);
			if(noMoreRealAreasStoredInThisVersion)
			{
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_GrossTopFaceArea);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_GrossBottomFaceArea);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_DoorsArea);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_WindowsArea);
			}
			MaybeStream(bRead, stream, ref horizOpeningsArea, QuantityFlags.HorizontalOpeningsArea);
			MaybeStream(bRead, stream, ref horizPerimeter, QuantityFlags.PerimeterHorizontal);
			MaybeStream(bRead, stream, ref horizOpeningsPerimeter, QuantityFlags.OpeningsPerimeterHorizontal);
			if(noMoreRealAreasStoredInThisVersion)
			{
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_GrossBottomArea);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_RelativeHeight);
			}
			MaybeStream(bRead, stream, ref interiorVolume, QuantityFlags.InteriorVolume);
			MaybeStream(bRead, stream, ref forwardOBBLengths, QuantityFlags.ForwardOBBStats);
			MaybeStream(bRead, stream, ref horizNetArea, QuantityFlags.NetAreaHorizontal);
			if(noMoreRealAreasStoredInThisVersion)
			{
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_ConvexHullVolume);
				MaybeStream(bRead, stream, ref dummy, QuantityFlags.Retired_ConvexHullArea);
			}
			MaybeStream(bRead, stream, ref horizOBBLengths, QuantityFlags.HorizontalOBBStats);
			MaybeStream(bRead, stream, ref flatHullArea, QuantityFlags.FlatHullArea);
			MaybeStream(bRead, stream, ref flatHullPerimeter, QuantityFlags.FlatHullPerimeter);
			MaybeStream(bRead, stream, ref grossSkinArea, QuantityFlags.GrossSkinArea);
			MaybeStream(bRead, stream, ref netSkinArea, QuantityFlags.NetSkinArea);
			MaybeStream(bRead, stream, ref netVolume, QuantityFlags.NetVolume);

			if (noMoreRealAreasStoredInThisVersion)
			{
				// The retired bits include bits 2 to 5, so clearing them also turns off
				// RoofAreaAndAngle, ModelBbox, RelativeStoreyPos and FootprintAngle. As a result,
				// the reads that follow skip those fields for old data.
				statsFlags &= ~(uint)QuantityFlags.RetiredInFewerStatsVersion;
			}

			// The model box goes out as six floats, one per bound, all guarded by the ModelBbox
			// bit.
			MaybeStream(bRead, stream, ref bboxModel.X.Min, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref bboxModel.X.Max, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref bboxModel.Y.Min, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref bboxModel.Y.Max, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref bboxModel.Z.Min, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref bboxModel.Z.Max, QuantityFlags.ModelBbox);
			MaybeStream(bRead, stream, ref relativePos, QuantityFlags.RelativeStoreyPos);
			MaybeStream(bRead, stream, ref footprintAngleRadians, QuantityFlags.FootprintAngle);
			// Roof values come last and have a variable length, so they must stay at the end of
			// the field block.
			SerializeRoofStats(bRead, stream, version);
		}
		/// <summary>
		/// Layout under the RoofAreaAndAngle bit: the area as a float, the angle count as a uint,
		/// the average angle as a uint, then each angle as a uint, each truncated to a byte on
		/// read. With the bit unset nothing is streamed, and a read leaves roofAngles empty and
		/// averageRoofAngle at 0.
		/// </summary>
		private void SerializeRoofStats(bool bRead, Stream stream, QLoadVersion version)
		{
			MaybeStream(bRead, stream, ref roofArea, QuantityFlags.RoofAreaAndAngle);
			if (bRead)
			{
				uint count = 0;
				MaybeStream(bRead, stream, ref count, QuantityFlags.RoofAreaAndAngle);
				uint tempArray = 0;
				MaybeStream(bRead, stream, ref tempArray, QuantityFlags.RoofAreaAndAngle);
				averageRoofAngle = (byte)tempArray;
				roofAngles = new byte[count];

				for (int i = 0; i < count; i++)
				{
					MaybeStream(bRead, stream, ref tempArray, QuantityFlags.RoofAreaAndAngle);
					roofAngles[i] = (byte)tempArray;
				}
			}
			else
			{
				// A null roofAngles array is written as count 0 with no entries.
				uint count = (uint)(roofAngles?.Length ?? 0);
				MaybeStream(bRead, stream, ref count, QuantityFlags.RoofAreaAndAngle);
				uint tempArray = averageRoofAngle;
				MaybeStream(bRead, stream, ref tempArray, QuantityFlags.RoofAreaAndAngle);
				for (int i = 0; i < count; i++)
				{
					tempArray = roofAngles[i];
					MaybeStream(bRead, stream, ref tempArray, QuantityFlags.RoofAreaAndAngle);
				}
			}
		}
		/// <summary>
		/// Layout: one count byte, then for each entry an index byte and a float value. A null
		/// array is written as count 0; a read always allocates an array, which is empty for count
		/// 0.
		/// </summary>
		private void SerializeNamedQuantities(bool bRead, Stream stream)
		{
			if(bRead)
			{
				byte count = (byte)stream.ReadByte();
				namedQuantities = new IndexedNamedQuantity[count];
				for(int i = 0 ; i < count ; i++)
				{
					namedQuantities[i].index = (byte)stream.ReadByte();
					namedQuantities[i].value = ReadFloat(stream);
				}
			}
			else
			{
				if(this.namedQuantities == null)
				{
					stream.WriteByte(0);
				}
				else
				{
					stream.WriteByte( (byte)namedQuantities.Length );
					for(int i = 0 ; i < namedQuantities.Length ; i++)
					{
						stream.WriteByte( namedQuantities[i].index );
						WriteFloat(stream, namedQuantities[i].value );
					}
				}
			}

		}
        private IndexedNamedQuantity[] namedQuantities;
        /// <summary>
        /// One IFC-supplied quantity on this element. index refers into the product root's
        /// NamedQuantityDefinitions, which holds the name and the dimension.
        /// </summary>
        struct IndexedNamedQuantity
        {
			public byte index;
			public float value;
        }
        /// <summary>
        /// Table of named quantities shared by one product root, while each element stores only an
        /// index into it. Find only appends, so existing indices keep their meaning.
        /// </summary>
        public class NamedQuantityDefinitions
        {
			List<Quantity> quantities = new List<Quantity>();
			public int Count { get { return quantities.Count; } }
			/// <summary>
			/// An out-of-range index returns false with an empty name and dimension 0 instead of
			/// throwing.
			/// </summary>
			public bool Get(int index, out string name, out int dimensions)
			{
				if(index < 0 || index >= quantities.Count)
				{
					name = "";
					dimensions = 0;
					return false;
				}
				name = quantities[index].name;
				dimensions = quantities[index].dimensions;
				return true;
			}
			/// <summary>
			/// Matches on dimension and on the name, compared case-insensitively in the current
			/// culture through Quantity.Equals. When the entry is absent and orAdd is true, it is
			/// appended and its new index returned; with orAdd false the result is -1.
			/// </summary>
			public int Find(string name, int dimensions, bool orAdd = true)
			{
				Quantity q = new Quantity(name, dimensions);
				int index = quantities.IndexOf(q);
				if(index < 0 & orAdd)
				{
					index = quantities.Count;
					quantities.Add(q);
				}
				return index;
			}
			/// <summary>
			/// Layout: the entry count as a uint, then each name as a string and its dimension as a
			/// uint. Reading replaces the whole table.
			/// </summary>
			public void Serialize(bool read, Stream stream)
			{
				if(read)
				{
					int count = (int)ReadUInt32(stream);
Msg.Log( $"{count} named quantities" );
					quantities.Clear();
					for(int i = 0 ; i < count ; i++)
					{
						string name = ReadString(stream);
						int dimensions = (int)ReadUInt32(stream);
						Quantity q = new Quantity(name, dimensions);
						quantities.Add(q);
					}
				}
				else
				{
					WriteUInt32(stream, (uint)quantities.Count);
					for(int i = 0 ; i < quantities.Count ; i++)
					{
						WriteString(stream, quantities[i].name);
						WriteUInt32(stream, quantities[i].dimensions);
					}
				}
			}
			/// <summary>
			/// The dimension follows the codes used by APIQuantity (1 length, 2 area, 3 volume, 4
			/// angle) and is stored as a byte.
			/// </summary>
			class Quantity
			{
				public string name;
				public byte dimensions;
				public Quantity(string name, int dimensions)
				{
					this.name = name;
					this.dimensions = (byte)dimensions;
				}
				public override bool Equals(object obj)
				{
					Quantity q = (Quantity)obj;
					return (dimensions == q.dimensions) 
						&& string.Equals(name, q.name, StringComparison.CurrentCultureIgnoreCase);
				}
				public override int GetHashCode() 
				{
					return name.GetHashCode() ^ dimensions;
				}
			}
        }

		/// <summary>
		/// Replaces each coordinate of each vertex with 0.1 times its rank along that axis, so the
		/// vertices keep their order on every axis but sit on an evenly spaced grid. Three index
		/// arrays are sorted by X, Y and Z, and each axis is rewritten in sorted order. Example: X
		/// values 5, -2 and 7 sort to indices 1, 0, 2 and become 0.1, 0 and 0.2. Equal coordinates
		/// still get different ranks, in whatever order Array.Sort leaves them.
		/// </summary>
		public static void SpaceOutVertices(List<WideVector3> verts)
		{
			int count = verts.Count;
			uint[] xIndices = new uint[count];
			uint[] yIndices = new uint[count];
			uint[] zIndices = new uint[count];
			for (uint i = 0; i < count; i++)
			{
				xIndices[i] = i;
				yIndices[i] = i;
				zIndices[i] = i;
			}
			// Sign turns the double difference into the -1, 0 or 1 that the comparison needs.
			Comparison<uint> xc = (a, b) => Sign(verts[(int)a].X - verts[(int)b].X);
			Comparison<uint> yc = (a, b) => Sign(verts[(int)a].Y - verts[(int)b].Y);
			Comparison<uint> zc = (a, b) => Sign(verts[(int)a].Z - verts[(int)b].Z);
			Array.Sort(xIndices, xc);
			Array.Sort(yIndices, yc);
			Array.Sort(zIndices, zc);

			WideVector3 offset = new WideVector3(0, 0, 0);

			for (uint i = 0; i < count; i++)
			{
				uint index = xIndices[i];
				if (i != 0 && index != xIndices[i - 1])
				{
					offset.X += 0.1;
				}
				verts[(int)index] = new WideVector3(offset.X, verts[(int)index].Y, verts[(int)index].Z);
				index = yIndices[i];
				if (i != 0 && index != yIndices[i - 1])
				{
					offset.Y += 0.1;
				}
				verts[(int)index] = new WideVector3(verts[(int)index].X, offset.Y, verts[(int)index].Z);
				index = zIndices[i];
				if (i != 0 && index != zIndices[i - 1])
				{
					offset.Z += 0.1;
				}
				verts[(int)index] = new WideVector3(verts[(int)index].X, verts[(int)index].Y, offset.Z);
			}
		}
		/// <summary>
		/// Yields the vertices where at least three faces with clearly different normals meet. The
		/// directed edge mesh lists the edges leaving each vertex, and a vertex needs three or more
		/// of them. The normals of their faces are collected, keeping only those whose dot product
		/// with every kept normal is below minDotSimilarity, and three survivors make a corner. A
		/// minDotSimilarity of 0 selects the 0.99 default.
		/// </summary>
		public static IEnumerable<int> EnumExternalCorners(List<uint> inds, List<WideVector3> verts, double minDotSimilarity = 0)
		{
			if (minDotSimilarity == 0)
			{
				minDotSimilarity = MinSnapDotSimilarity;
			}
			EdgeMesh mesh = new EdgeMesh(inds, verts.Count, false);
			DestinationEdgeList[] directedEdgeToFace = mesh.EdgeToFace;
			for (int iVertex = 0; iVertex < verts.Count; iVertex++)
			{
				if (directedEdgeToFace[iVertex] != null && directedEdgeToFace[iVertex].Count >= 3)
				{
					List<WideVector3> normals = new List<WideVector3>();
					foreach (DestinationEdge edge in directedEdgeToFace[iVertex])
					{
						edge.AddDissimilarNormals(normals, inds, verts, minDotSimilarity);
					}
					if (normals.Count >= 3)
					{
						yield return iVertex;
					}
				}
			}
		}
		/// <summary>
		/// The external edges with straight runs joined: where a vertex has exactly two external
		/// edges in line with each other, the two become one edge over it.
		/// </summary>
		public static IEnumerable<System.Drawing.Point> EnumMergedExternalEdges(List<uint> inds, List<WideVector3> verts, double minDotSimilarity = 0)
		{
			// Each external edge is indexed under both of its end vertices, so passThrough can
			// find the vertices that have exactly two edges.
			var edges = EnumExternalEdges(inds, verts, minDotSimilarity).ToList();
			var byVertex = new Dictionary<int, List<int>>();
			void link(int vertex, int edge)
			{
				if (!byVertex.TryGetValue(vertex, out var list)) byVertex[vertex] = list = new List<int>();
				list.Add(edge);
			}
			for (int e = 0; e < edges.Count; e++) { link(edges[e].X, e); link(edges[e].Y, e); }
			int other(int e, int vertex) => edges[e].X == vertex ? edges[e].Y : edges[e].X;
			// A vertex continues a run when it has exactly two external edges pointing in opposite
			// directions, with a cosine of at most -0.99; zero-length edges never qualify.
			// Example: neighbours at offsets (-1,0,0) and (2,0,0) give cosine -1, so the run
			// passes through the vertex.
			bool passThrough(int vertex)
			{
				if (!byVertex.TryGetValue(vertex, out var list) || list.Count != 2) return false;
				var a = verts[other(list[0], vertex)] - verts[vertex];
				var b = verts[other(list[1], vertex)] - verts[vertex];
				double la = a.Length, lb = b.Length;
				return la > 0 && lb > 0 && a.Dot(b) / (la * lb) <= -MinSnapDotSimilarity;
			}
			// done marks edges already absorbed into a run, so each edge ends up inside exactly
			// one yielded edge.
			var done = new bool[edges.Count];
			for (int e = 0; e < edges.Count; e++)
			{
				if (done[e]) continue;
				done[e] = true;
				int[] ends = { edges[e].X, edges[e].Y };
				// Walk outwards from each end for as long as the run carries straight on.
				for (int side = 0; side < 2; side++)
				{
					// guard bounds each walk by the number of edges.
					int guard = edges.Count;
					while (passThrough(ends[side]) && guard-- > 0)
					{
						var list = byVertex[ends[side]];
						// Of the vertex's two edges, the one not yet done is the way on. If both
						// are done, the run has closed into a loop and the walk stops.
						int next = done[list[0]] ? list[1] : list[0];
						if (done[next]) break;
						done[next] = true;
						ends[side] = other(next, ends[side]);
					}
				}
				// The point holds the two end vertex indices of the merged run, not coordinates.
				yield return new System.Drawing.Point(ends[0], ends[1]);
			}
		}

		/// <summary>
		/// Yields each undirected edge that either borders exactly one face or joins faces whose
		/// normals differ (dot below minDotSimilarity), as a pair of vertex indices with the
		/// smaller first. Smooth interior edges, where all faces agree, are skipped. The mesh is
		/// built bidirectional, so each edge appears once, under its lower vertex.
		/// </summary>
		public static IEnumerable<System.Drawing.Point> EnumExternalEdges(List<uint> inds, List<WideVector3> verts, double minDotSimilarity = 0)
		{
			if (minDotSimilarity == 0)
			{
				minDotSimilarity = MinSnapDotSimilarity;
			}
			EdgeMesh mesh = new EdgeMesh(inds, verts.Count, true);
			DestinationEdgeList[] undirectedEdgeToFace = mesh.EdgeToFace;
			for (int iStartVertex = 0; iStartVertex < verts.Count; iStartVertex++)
			{
				if (undirectedEdgeToFace[iStartVertex] == null)
				{
					continue;
				}
				foreach (DestinationEdge edge in undirectedEdgeToFace[iStartVertex])
				{
					if (edge.FaceCount != 1)
					{
						List<WideVector3> normals = new List<WideVector3>(edge.FaceCount);
						edge.AddDissimilarNormals(normals, inds, verts, minDotSimilarity);
						if (normals.Count < 2)
						{
							continue;
						}
					}
					yield return new System.Drawing.Point(iStartVertex, edge.EndVertex);
				}
			}
		}
		/// <summary>
		/// One edge of the edge mesh, stored in the list of its start vertex and identified by its
		/// end vertex, together with the triangles that use it. Faces is filled in two passes:
		/// CountEdgeToFace first raises FaceCount, then AddEdgeToFace sizes Faces from that count
		/// and refills it. FloodColourFaces also uses FaceCount as a cursor, and RestoreFaceCount
		/// resets it.
		/// </summary>
		internal class DestinationEdge : IComparable
		{
			public int StartVertex;
			public int EndVertex;
			public int[] Faces;
			public int FaceCount;
			public DestinationEdge(int v0, int v1)
			{
				StartVertex = v0;
				EndVertex = v1;
			}
			public void RestoreFaceCount()
			{
				FaceCount = Faces.Length;
			}
			/// <summary>
			/// Orders edges by descending EndVertex.
			/// </summary>
			public int CompareTo(object other)
			{
				return ((DestinationEdge)other).EndVertex - EndVertex;
			}
			public override string ToString()
			{
				return string.Format("{0} faces touching the edge from v{1} to v{2}", FaceCount, StartVertex, EndVertex);
			}
			/// <summary>
			/// On the first call, the counted FaceCount sizes the array and FaceCount restarts at
			/// 0; later calls fill the slots in order. If more faces arrive than were counted, the
			/// array is extended with the new face instead, and FaceCount is not raised.
			/// </summary>
			public void AddEdgeToFace(int v0, int v1, int iTri)
			{
				if (Faces == null)
				{
					Faces = new int[FaceCount];
					FaceCount = 0;
					StartVertex = v0;
				}
				if (Faces.Length == FaceCount)
				{
					Faces = Faces.ExtendedBy(iTri);
				}
				else
				{
					Faces[FaceCount++] = iTri;
				}
			}
			/// <summary>
			/// Drops every occurrence of face and resets FaceCount to the new array length.
			/// </summary>
			public void RemoveFace(int face)
			{
				Faces = Faces.Where(f => f != face).ToArray();
				RestoreFaceCount();
			}
			/// <summary>
			/// Adds the unit normal of each of this edge's first FaceCount faces, unless an already
			/// collected normal has a dot product of at least minDotSimilarity with it.
			/// Near-parallel faces therefore add a single normal, while opposite normals (dot -1)
			/// count as different.
			/// </summary>
			public void AddDissimilarNormals(List<WideVector3> normals, List<uint> inds, List<WideVector3> verts, double minDotSimilarity)
			{
				for (int iFace = 0; iFace < FaceCount; iFace++)
				{
					int indOffset = 3 * Faces[iFace];
					WideVector3 faceNormal = WideTriangle3.UnitNormal(verts[(int)inds[indOffset]], verts[(int)inds[indOffset + 1]], verts[(int)inds[indOffset + 2]]);
					WideVector3 unitNormal = faceNormal;
					bool similarNotFound = normals.All(n => n.Dot(unitNormal) < minDotSimilarity);
					if (similarNotFound)
					{
						normals.Add(unitNormal);
					}
				}
			}
		}
		/// <summary>
		/// The edges leaving one vertex. ToString lists their end vertices, adding face counts
		/// above one, for example "4, 7(x2)".
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("{ToString()}")]
		internal class DestinationEdgeList : List<DestinationEdge>
		{
			public DestinationEdgeList(int count) : base(count)
			{
			}
			/// <summary>
			/// True when some edge has more than two faces; IsManifold treats that as non-manifold.
			/// </summary>
			public bool HasTJunctionOrWorse => this.Any(edge => edge.FaceCount > 2);
			public override string ToString()
			{
				var builder = new StringBuilder();
				int iPrint = 0;
				foreach (DestinationEdge edge in this)
				{
					if (iPrint++ > 0)
					{
						builder.Append(", ");
					}
					builder.Append(edge.EndVertex);
					if (edge.FaceCount > 1)
					{
						builder.Append(string.Format("(x{0})", edge.FaceCount));
					}
				}
				return builder.ToString();
			}
			/// <summary>
			/// Linear search for the first edge ending at vTo, returning null when there is none.
			/// The edge stays in the list.
			/// </summary>
			public DestinationEdge ExtractEdge(int vTo)
			{
				int count = this.Count;
				DestinationEdge edge = null;
				for (int i = 0; i < count; i++)
				{
					if (this[i].EndVertex == vTo)
					{
						edge = this[i];
						break;
					}
				}
				return edge;
			}
		}
		/// <summary>
		/// Adjacency from triangles to edges: edgeToFace[v] holds the edges that start at v, each
		/// with the triangles that use it, and is null for a vertex that starts none. Directed
		/// meshes key each edge by its winding order. Bidirectional meshes key it by the lower
		/// vertex, so both windings share one record.
		/// </summary>
		internal class EdgeMesh
		{
			DestinationEdgeList[] edgeToFace;
			public DestinationEdgeList[] EdgeToFace
			{
				get
				{
					return edgeToFace;
				}
			}
			/// <summary>
			/// False when any edge has more than two faces; vertices without edges are skipped.
			/// </summary>
			public bool IsManifold => !edgeToFace.Any(edgeList => (edgeList?.HasTJunctionOrWorse ?? false));
			public EdgeMesh(DestinationEdgeList[] e2f)
			{
				this.edgeToFace = e2f;
			}
			/// <summary>
			/// Builds in two passes over the triangles: the first only counts faces per edge, and
			/// the second allocates each Faces array at that size and fills it. countsOnly stops
			/// after the first pass, leaving FaceCount set and Faces null. Indices are read three
			/// at a time, and any extra indices beyond a multiple of three are ignored.
			/// </summary>
			public EdgeMesh(List<uint> inds, int vertCount, bool bidirectional, bool countsOnly = false)
			{
				var triCount = inds.Count / 3;
				edgeToFace = new DestinationEdgeList[vertCount];
				for (int iTri = 0; iTri < triCount; iTri++)
				{
					int iIndex = iTri * 3;
					var v0 = (int)inds[iIndex];
					var v1 = (int)inds[iIndex + 1];
					var v2 = (int)inds[iIndex + 2];
					CountEdgeToFace(iTri, v0, v1, bidirectional);
					CountEdgeToFace(iTri, v1, v2, bidirectional);
					CountEdgeToFace(iTri, v2, v0, bidirectional);
				}
				// store each edge in its source vertex's list
				if (countsOnly)
				{
					return;
				}
				for (int iTri = 0; iTri < triCount; iTri++)
				{
					int iIndex = iTri * 3;
					var v0 = (int)inds[iIndex];
					var v1 = (int)inds[iIndex + 1];
					var v2 = (int)inds[iIndex + 2];
					AddEdgeToFace(iTri, v0, v1, bidirectional);
					AddEdgeToFace(iTri, v1, v2, bidirectional);
					AddEdgeToFace(iTri, v2, v0, bidirectional);
				}
			}
			/// <summary>
			/// Registers each triangle under all six directed edges, both windings of each side, so
			/// a lookup in either direction finds every face on that side whatever its winding.
			/// FloodColourFaces needs this to reach wrongly wound neighbours when flipping them.
			/// The returned mesh shares its edge array with rv.
			/// </summary>
			public static EdgeMesh BuildEdgesFromTrisDuplex(List<uint> inds, int vertCount)
			{
				var triCount = inds.Count / 3;
				var e2f = new DestinationEdgeList[vertCount];
				var rv = new EdgeMesh(e2f);
				for (int iTri = 0; iTri < triCount; iTri++)
				{
					int iIndex = iTri * 3;
					var v0 = (int)inds[iIndex];
					var v1 = (int)inds[iIndex + 1];
					var v2 = (int)inds[iIndex + 2];
					rv.CountEdgeToFace(iTri, v0, v1, bidirectional: false);
					rv.CountEdgeToFace(iTri, v1, v2, bidirectional: false);
					rv.CountEdgeToFace(iTri, v2, v0, bidirectional: false);
					rv.CountEdgeToFace(iTri, v1, v0, bidirectional: false);
					rv.CountEdgeToFace(iTri, v2, v1, bidirectional: false);
					rv.CountEdgeToFace(iTri, v0, v2, bidirectional: false);
				}
				// store each edge in its source vertex's list
				for (int iTri = 0; iTri < triCount; iTri++)
				{
					int iIndex = iTri * 3;
					var v0 = (int)inds[iIndex];
					var v1 = (int)inds[iIndex + 1];
					var v2 = (int)inds[iIndex + 2];
					rv.AddEdgeToFace(iTri, v0, v1, bidirectional: false);
					rv.AddEdgeToFace(iTri, v1, v2, bidirectional: false);
					rv.AddEdgeToFace(iTri, v2, v0, bidirectional: false);
					rv.AddEdgeToFace(iTri, v1, v0, bidirectional: false);
					rv.AddEdgeToFace(iTri, v2, v1, bidirectional: false);
					rv.AddEdgeToFace(iTri, v0, v2, bidirectional: false);
				}
				return new EdgeMesh(e2f);
			}
			/// <summary>
			/// Collects, without repeats, the faces on the edges that start at v; in a directed
			/// mesh, every triangle containing v has one such edge. Expects edgeToFace[v] to be
			/// non-null.
			/// </summary>
			public List<int> FacesTouchingVertex(int v)
			{
				var faceHash = new HashSet<int>();
				foreach (DestinationEdge edge in edgeToFace[v])
				{
					for (int i = 0; i < edge.FaceCount; i++)
					{
						faceHash.Add(edge.Faces[i]);
					}
				}
				return faceHash.ToList();
			}
			/// <summary>
			/// Splits the faces around v into groups joined through shared edges. The faces are
			/// copied into a small index list, flooded with a predicate that always allows
			/// crossing, and the local face numbers are then mapped back to the original triangle
			/// numbers. Several groups mean that the faces around v are not all joined by
			/// consistently wound shared edges.
			/// </summary>
			public List<List<int>> GetStarFacePartitions(List<uint> inds, int vertCount, int v)
			{ // assert faces are triangles
				List<int> faces = FacesTouchingVertex(v);
				List<uint> newInds = new List<uint>(faces.Count * 3);
				for (int i = 0; i < faces.Count; i++)
				{
					int iCorner = faces[i] * 3;
					newInds.Add(inds[iCorner]);
					newInds.Add(inds[iCorner + 1]);
					newInds.Add(inds[iCorner + 2]);
				}
				var newGeom = new EdgeMesh(newInds, vertCount, false);
				List<List<int>> rv = newGeom.FloodColourFaces(newInds, (f0, f1, v0, v1) => true);
				foreach (List<int> face in rv)
				{
					for (int i = 0; i < face.Count; i++)
					{
						face[i] = faces[face[i]];
					}
				}
				return rv;
			}
			/// <summary>
			/// Resets every edge's FaceCount from its Faces length after FloodColourFaces has used
			/// the counts up, and returns the largest count.
			/// </summary>
			private int RestoreFaceCounts()
			{
				int maxFaceCount = 0;
				foreach (DestinationEdgeList edges in edgeToFace)
				{
					if (edges != null)
					{
						foreach (DestinationEdge edge in edges)
						{
							edge.RestoreFaceCount();
							if (maxFaceCount < edge.FaceCount)
							{
								maxFaceCount = edge.FaceCount;
							}
						}
					}
				}
				return maxFaceCount;
			}
			private void AddEdgeToFace(int iTri, int v0, int v1, bool bidirectional)
			{
				if (bidirectional && v0 > v1)
				{
					int temp = v0;
					v0 = v1;
					v1 = temp;
				}
				var edge = ExtractEdge(v0, v1);
				edge.AddEdgeToFace(v0, v1, iTri);
			}
			/// <summary>
			/// Moves the last counted face into the removed slot and marks the vacated slot with
			/// -1; the array keeps its length.
			/// </summary>
			private void RemoveEdgeFromFace(int iTri, int v0, int v1)
			{
				var edge = ExtractEdge(v0, v1);
				for (int i = 0; i < edge.FaceCount; i++)
				{
					if (edge.Faces[i] == iTri)
					{
						edge.Faces[i] = edge.Faces[--edge.FaceCount];
						edge.Faces[edge.FaceCount] = -1;
						break;
					}
				}
			}
			public DestinationEdge ExtractEdge(int vFrom, int vTo)
			{
				DestinationEdgeList edges = edgeToFace[vFrom];
				return edges?.ExtractEdge(vTo);
			}
			/// <summary>
			/// Predicate deciding whether the flood may cross from one face to a neighbour through
			/// the edge from vFrom to vTo.
			/// </summary>
			public delegate bool ShouldFlood(int iFaceFrom, int iFaceTo, int vFrom, int vTo);
			/// <summary>
			/// True when the triangle's winding contains the directed step from v0 to v1, at any of
			/// its three rotations.
			/// </summary>
			private static bool WindingIsV0V1_(List<uint> inds, int iTri, int v0, int v1)
			{
				int iFirst = iTri * 3;
				if (inds[iFirst] == v0)
				{
					return inds[iFirst + 1] == v1;
				}
				if (inds[iFirst + 1] == v0)
				{
					return inds[iFirst + 2] == v1;
				}
				return inds[iFirst + 2] == v0 && inds[iFirst] == v1;
			}
			/// <summary>
			/// Groups triangles into connected pieces by a breadth-first flood: each unqueued face
			/// seeds a new piece, and each face explores its three edges. A face winding v0 to v1
			/// reaches neighbours through the reverse edge v1 to v0, so in a directed mesh only
			/// consistently wound neighbours are joined. Exploring an edge uses its FaceCount as a
			/// cursor, so each edge's faces are visited once. RestoreFaceCounts puts the counts
			/// back at the end; until then the mesh cannot answer other queries correctly.
			/// </summary>
			public List<List<int>> FloodColourFaces(List<uint> inds, ShouldFlood shouldFlood, bool flipBackFacesToo = false)
			{
				int triCount = inds.Count / 3;
				List<int> facesThisColour = null;
				// faceQueued marks a face when it is queued, not when it is processed, so no face
				// enters the queue twice.
				BitArray faceQueued = new BitArray(triCount);
				Queue<int> queue = new Queue<int>();
				BitArray flipFace = new BitArray(triCount);
				int flipCount = 0;
				int visited = 0;
				Action<int, int, int> _exploreEdge = (iFaceFrom, v0, v1) =>
				{
					DestinationEdge edge = ExtractEdge(v1, v0); // going backwards
					if (edge == null)
					{
						return;
					}
					// Counting down empties the edge as it goes and leaves FaceCount at -1, so a
					// later visit through the same edge finds nothing.
					while (edge.FaceCount-- > 0)
					{
						int iFaceTo = edge.Faces[edge.FaceCount];
						if (!faceQueued[iFaceTo] && shouldFlood(iFaceFrom, iFaceTo, v1, v0))
						{
							// With flipBackFacesToo, a neighbour that also runs v0 to v1 is wound
							// against the current face. Reversing its first two corners makes the
							// pair agree before it is explored.
							if (flipBackFacesToo && WindingIsV0V1_(inds, iFaceTo, v0, v1))
							{
								FlipTris(inds, iFaceTo, 1);
								flipFace[iFaceTo] = true;
								flipCount++;
							}
							queue.Enqueue(iFaceTo);
							faceQueued[iFaceTo] = true;
						}
					}
				};
				Action<int> _addFaceToColourly_andGoRecursive = (iFaceFrom) =>
				{
					visited++;
					facesThisColour.Add(iFaceFrom);

					var offs = iFaceFrom * 3;
					int v0 = (int)inds[offs],
						v1 = (int)inds[offs + 1],
						v2 = (int)inds[offs + 2];

					_exploreEdge(iFaceFrom, v0, v1);
					_exploreEdge(iFaceFrom, v1, v2);
					_exploreEdge(iFaceFrom, v2, v0);
				};
				List<List<int>> rv = new List<List<int>>();
				facesThisColour = new List<int>();
				for (int iFaceNext = 0; iFaceNext < triCount; iFaceNext++)
				{
					if (!faceQueued[iFaceNext])
					{
						faceQueued[iFaceNext] = true;
						_addFaceToColourly_andGoRecursive(iFaceNext);
						while (queue.Count > 0)
						{
							_addFaceToColourly_andGoRecursive(queue.Dequeue());
						}
						rv.Add(facesThisColour);
						facesThisColour = new List<int>();
					}
				}
				// Every face is seeded or queued exactly once, so the processed count must equal
				// the triangle count; any difference throws.
				if (visited != triCount)
				{
					throw new Exception("flood failure");
				}
				RestoreFaceCounts();
				return rv;
			}

			/// <summary>
			/// First-pass counting: raises the count of an existing edge or appends a new one with
			/// count 1. In bidirectional mode the vertices are swapped so that the lower one keys
			/// the edge; for example, edge 7 to 3 is counted under vertex 3 as 3 to 7.
			/// </summary>
			private void CountEdgeToFace(int iTri, int v0, int v1, bool bidirectional)
			{
				if (bidirectional && v0 > v1)
				{
					int temp = v0;
					v0 = v1;
					v1 = temp;
				}
				if (edgeToFace[v0] == null)
				{
					edgeToFace[v0] = new DestinationEdgeList(2);
				}
				else
				{
					DestinationEdge edge = ExtractEdge(v0, v1);
					if (edge != null)
					{
						edge.FaceCount++;
						return;
					}
				}
				edgeToFace[v0].Add(new DestinationEdge(v0, v1) { FaceCount = 1 });
			}

			/// <summary>
			/// Sums the faces on both directed forms of the side v0–v1. In a bidirectional mesh
			/// only one of the two lookups can find it.
			/// </summary>
			public int CountFacesOfBidirectionalEdge(int v0, int v1)
			{
				int count = 0;
				if (edgeToFace[v0] != null)
				{
					count += ExtractEdge(v0, v1)?.FaceCount ?? 0;
				}
				if (edgeToFace[v1] != null)
				{
					count += ExtractEdge(v1, v0)?.FaceCount ?? 0;
				}
				return count;
			}

			/// <summary>
			/// Uses the same two lookups as CountFacesOfBidirectionalEdge but returns the face
			/// numbers from the Faces arrays.
			/// </summary>
			public List<int> FacesOfBidirectionalEdge(int v0, int v1)
			{
				List<int> result = new List<int>();
				if (edgeToFace[v0] != null)
				{
					int[] tmp = ExtractEdge(v0, v1)?.Faces;
					if (tmp != null)
					{
						result.AddRange(tmp);
					}
				}
				if (edgeToFace[v1] != null)
				{
					int[] tmp = ExtractEdge(v1, v0)?.Faces;
					if (tmp != null)
					{
						result.AddRange(tmp);
					}
				}
				return result;
			}
			/// <summary>
			/// True when at least two faces touch the side v0–v1, in either direction, and all of
			/// them carry the same colour. A colour change marks a region boundary and returns
			/// false at once. Example: two faces coloured 2 and 2 give true, colours 2 and 3 give
			/// false, and a single face gives false.
			/// </summary>
			public bool IsBidirectionalEdgeInternal(int v0, int v1, int[] faceColours)
			{
				int count0 = 0, count1 = 0, origcolour = 0;
				if (edgeToFace[v0] != null)
				{
					int[] faces = ExtractEdge(v1, v0)?.Faces;
					count0 = faces?.Length ?? 0;
					if (count0 > 0)
					{
						origcolour = faceColours[faces[0]];
						for (int i = 1; i < faces.Length; i++)
						{
							if (faceColours[faces[i]] != origcolour)
							{
								return false; // must be external
							}
						}
					}
				}
				if (edgeToFace[v1] != null)
				{
					int[] faces = ExtractEdge(v0, v1)?.Faces;
					count1 = faces?.Length ?? 0;
					if (count1 > 0)
					{
						if (count0 == 0)
						{
							origcolour = faceColours[faces[0]];
						}
						for (int i = 0; i < faces.Length; i++)
						{
							if (faceColours[faces[i]] != origcolour)
							{
								return false; // must be external
							}
						}
					}
				}
				return (count1 + count0) > 1; // cannot be internal if only 1 face touches it
			}
		}
		/// <summary>
		/// Removes triangles with a repeated index by overwriting each with the last live triangle
		/// and shrinking the live range. The position is not advanced, so the triangle moved in is
		/// checked next. triCount counts indices, not triangles, and triangle order is not
		/// preserved. Example: [0,0,1, 2,3,4] becomes [2,3,4].
		/// </summary>
		public static void RemoveCollapsedTriangleIndices(List<uint> inds)
		{
			int triCount = inds.Count;
			for (int iFirstCorner = 0; iFirstCorner < triCount;)
			{
				if ((inds[iFirstCorner] == inds[iFirstCorner + 1])
					   || (inds[iFirstCorner + 1] == inds[iFirstCorner + 2])
					   || (inds[iFirstCorner + 2] == inds[iFirstCorner]))
				{
					triCount -= 3;
					inds[iFirstCorner] = inds[triCount];
					inds[iFirstCorner + 1] = inds[triCount + 1];
					inds[iFirstCorner + 2] = inds[triCount + 2];
				}
				else
				{
					iFirstCorner += 3;
				}
			}
			if (triCount < inds.Count)
			{
				inds.RemoveRange(triCount, inds.Count - triCount);
			}
		}
		/// <summary>
		/// Uses the same swap-with-last removal as RemoveCollapsedTriangleIndices, but tests
		/// Triangle3.HasArea instead of index equality.
		/// </summary>
		public static void RemoveArealessTriangleIndices(List<uint> inds, List<Vector3> verts)
		{
			int triCount = inds.Count;
			for (int iFirstCorner = 0; iFirstCorner < triCount;)
			{
				var v0 = verts[(int)inds[iFirstCorner]];
				var v1 = verts[(int)inds[iFirstCorner + 1]];
				var v2 = verts[(int)inds[iFirstCorner + 2]];
				if (!(Triangle3.HasArea(v0, v1, v2)))
				{
					triCount -= 3;
					inds[iFirstCorner] = inds[triCount];
					inds[iFirstCorner + 1] = inds[triCount + 1];
					inds[iFirstCorner + 2] = inds[triCount + 2];
				}
				else
				{
					iFirstCorner += 3;
				}
			}
			if (triCount < inds.Count)
			{
				inds.RemoveRange(triCount, inds.Count - triCount);
			}
		}
		/// <summary>
		/// Wide-vector version of the same removal.
		/// </summary>
		public static void RemoveArealessTriangleIndices(List<uint> inds, List<WideVector3> verts)
		{
			int triCount = inds.Count;
			for (int iFirstCorner = 0; iFirstCorner < triCount;)
			{
				var v0 = verts[(int)inds[iFirstCorner]];
				var v1 = verts[(int)inds[iFirstCorner + 1]];
				var v2 = verts[(int)inds[iFirstCorner + 2]];
				if (!WideTriangle3.HasArea(v0, v1, v2))
				{
					triCount -= 3;
					inds[iFirstCorner] = inds[triCount];
					inds[iFirstCorner + 1] = inds[triCount + 1];
					inds[iFirstCorner + 2] = inds[triCount + 2];
				}
				else
				{
					iFirstCorner += 3;
				}
			}
			if (triCount < inds.Count)
			{
				inds.RemoveRange(triCount, inds.Count - triCount);
			}
		}
		/// <summary>
		/// Key for a triangle that ignores which corner comes first but keeps the winding: the
		/// corners are rotated so that the smallest index leads. (5,2,7), (2,7,5) and (7,5,2) all
		/// become (2,7,5), while (2,5,7), the opposite winding, stays a different key. Equality is
		/// the default field-by-field struct comparison.
		/// </summary>
		private struct DerotatedTriangle
		{
			uint a, b, c;
			public override int GetHashCode()
			{
				return (int)(a ^ b ^ c);
			}
			public DerotatedTriangle(uint i0, uint i1, uint i2)
			{
				if (i0 <= i1 && i0 <= i2)
				{
					a = i0;
					b = i1;
					c = i2;
				}
				else if (i0 > i1 && i1 <= i2)
				{
					a = i1;
					b = i2;
					c = i0;
				}
				else
				{
					a = i2;
					b = i0;
					c = i1;
				}
			}
		}
		private struct TripleUint
		{
			public uint a;
			public uint b;
			public uint c;
			public TripleUint(uint a, uint b, uint c)
			{
				this.a = a;
				this.b = b;
				this.c = c;
			}
		}
		/// <summary>
		/// Keeps the first copy of each triangle and removes later copies, comparing with
		/// DerotatedTriangle so that rotations of the same winding match. Each copy is overwritten
		/// with the last live triangle, which is then rechecked. faceColours, when given, holds one
		/// entry per triangle and is moved in step. Returns the number removed. Example: [0,1,2,
		/// 1,2,0, 3,4,5] keeps [0,1,2, 3,4,5] and returns 1.
		/// </summary>
		internal static int RemoveDuplicatedTriangles(List<uint> inds, List<uint> faceColours = null)
		{
			int tricount = 0;
			HashSet<DerotatedTriangle> floats = new HashSet<DerotatedTriangle>();
			int triargcount = inds.Count;
			int trargtricount = 0;
			if (faceColours != null)
			{
				trargtricount = faceColours.Count;
			}
			int faceTriCount = 0;
			for (int i = 0; i < triargcount;)
			{
				DerotatedTriangle hold = new DerotatedTriangle(inds[i], inds[i + 1], inds[i + 2]);
				if (!floats.Add(hold))
				{
					tricount++;
					triargcount -= 3;
					inds[i] = inds[triargcount];
					inds[i + 1] = inds[triargcount + 1];
					inds[i + 2] = inds[triargcount + 2];
					if (faceColours != null)
					{
						faceColours[faceTriCount] = faceColours[--trargtricount];
					}
				}
				else
				{
					faceTriCount++;
					i += 3;
				}
			}
			// triargcount plus the removed indices equals the original length, so this cuts
			// exactly the tail left behind.
			inds.RemoveRange(triargcount, tricount * 3);
			if (faceColours != null)
			{
				faceColours.RemoveRange(trargtricount, tricount);
			}
			return tricount;
		}
		/// <summary>
		/// The footprint is always viewed along world +Y; o2w is not used.
		/// </summary>
		public static WideVector3 FootprintSilhouetteWorldDirection(in WideMatrix43 o2w)
		{
			return new WideVector3(0, 1, 0);
		}
		/// <summary>
		/// Returns the object's local Z axis in world space, normalised. When that axis is within
		/// about 8 degrees of vertical (|dot| of at least 0.99 with +Y), the direction comes from
		/// the footprint angle instead: a rotation about Y by pi minus that angle, taking its Z
		/// direction. That angle must already be set on statsHaver.Stats.
		/// </summary>
		public static WideVector3 ForwardsSilhouetteWorldDirection(IHasStats statsHaver, RenderContext context, in WideMatrix43 o2w)
		{
			WideVector3 rv = o2w.TransformPlaneNormal(new WideVector3(0, 0, 1), normalise: true);
			WideVector3 up = FootprintSilhouetteWorldDirection(o2w);
			if (Abs(rv.Dot(up)) >= 0.99)
			{
				return WideMatrix43.RotatedY(PI - statsHaver.Stats.FootprintAngleRadians).ZDirection;
			}
			return rv;
		}
		/// <summary>
		/// Projects the stub's mesh to world X and Z, finds its smallest enclosing rectangle and
		/// stores the plan angle through stub.Stats. It then builds the footprint and forward
		/// world-to-view matrices; the angle is set first because the forward matrix may depend on
		/// it.
		/// </summary>
		public static (WideMatrix43, WideMatrix43) GetSilhouetteMatrices(IfcStub stub, RenderContext context)
		{
			stub.GetMeshData(out var _, out var localVerts);
			var transform = stub.Obj2World;
			var worldVerts = transform.Wide.TransformNarrowCoordsXZ(localVerts);
			var obbParameters = RotatingCalipers.BestRectangleFor(worldVerts);
			stub.Stats.GenerateFootprintAngleRadiansFromOBB(obbParameters);

			return (W2WEFootprint(stub.Obj2World.Wide),
				W2WEForwards(stub, context, stub.Obj2World.Wide));
		}
		/// <summary>
		/// View matrix looking along the footprint direction.
		/// </summary>
		public static WideMatrix43 W2WEFootprint(in WideMatrix43 o2w)
		{
			WideVector3 footprintSilhouetteWorldDirection = FootprintSilhouetteWorldDirection(o2w);
			return footprintSilhouetteWorldDirection.GetExampleTransformMatrixGood(true);
		}
		/// <summary>
		/// Axes of the forward view: Y is the world up direction, Z is the forward direction and X
		/// is their cross product, so projecting onto X and Y gives the forward silhouette.
		/// </summary>
		public static WideMatrix43 W2WEForwards(IHasStats statsHaver, RenderContext context, in WideMatrix43 o2w)
		{
			WideMatrix43 rv = new WideMatrix43();
			WideVector3 forwardsSilhouetteWorldDirection = ForwardsSilhouetteWorldDirection(statsHaver, context, o2w);
			WideVector3 footprintSilhouetteWorldDirection = FootprintSilhouetteWorldDirection(o2w);
			rv.XDirection = footprintSilhouetteWorldDirection.Cross(forwardsSilhouetteWorldDirection);
			rv.YDirection = footprintSilhouetteWorldDirection;
			rv.ZDirection = forwardsSilhouetteWorldDirection;
			return rv;
		}
		public partial class RotatingCalipers
		{
			private List<WideVector2> Points;
			private int NumPoints;
			/// <summary>
			/// Empty input gives four zero corners. Otherwise the 2D convex hull is taken, its
			/// points are sorted by angle round the centre of their bounding range, repeated points
			/// are dropped, and every hull edge direction is tried. The result is the four corners
			/// of the smallest-area rectangle, in order round it.
			/// </summary>
			public static WideVector2[] BestRectangleFor(List<WideVector2> xzVerts)
			{
				if (!xzVerts.Any())
				{
					return new WideVector2[4];
				}
				List<WideVector2> hull = Apex.Hull.Get2DConvexHullPoints(xzVerts).ToList();
				SortAllegedlyConvexVertices(hull);
				FixConvexLoop(hull);
				RotatingCalipers calipers = new RotatingCalipers(hull);
				return calipers.BestRectangle;
			}
			/// <summary>
			/// The smallest-area rectangle round a convex loop: one of its sides always lies along
			/// an edge of the loop, so each edge direction is tried.
			/// </summary>
			public RotatingCalipers(List<WideVector2> convexLoop)
			{
				Points = convexLoop;
				NumPoints = convexLoop.Count;
				// Starts above any real area, so the first direction tried is always kept.
				SmallestArea = double.MaxValue;
				BestRectangle = new WideVector2[4];
				if (NumPoints == 0)
					return;
				// The axis-aligned box is the first candidate, so a loop without edges still gets one.
				TryDirection(new WideVector2(1, 0));
				for (int i = 0; i < NumPoints; i++)
				{
					// Wrapping with % closes the loop, pairing the last point with the first.
					// Zero-length edges from repeated points are skipped.
					var edge = Points[(i + 1) % NumPoints] - Points[i];
					double length = Sqrt(edge.Dot(edge));
					if (length > 0)
						TryDirection(edge * (1 / length));
				}
			}

			/// <summary>
			/// Projects every point onto the unit direction along and onto its perpendicular, and
			/// keeps the rectangle spanned by the two ranges if its area is strictly smaller than
			/// the best so far; on a tie the earlier rectangle stays. Example: points (0,0), (2,0),
			/// (2,1), (0,1) with along (1,0) give ranges 0..2 and 0..1, area 2, and corners (0,0),
			/// (2,0), (2,1), (0,1).
			/// </summary>
			void TryDirection(in WideVector2 along)
			{
				var across = new WideVector2(-along.Y, along.X);
				double minA = double.MaxValue, maxA = double.MinValue, minB = double.MaxValue, maxB = double.MinValue;
				foreach (var p in Points)
				{
					double a = p.Dot(along), b = p.Dot(across);
					minA = Min(minA, a); maxA = Max(maxA, a);
					minB = Min(minB, b); maxB = Max(maxB, b);
				}
				double area = (maxA - minA) * (maxB - minB);
				if (area >= SmallestArea)
					return;
				SmallestArea = area;
				BestRectangle = new[] {
					along * minA + across * minB, along * maxA + across * minB,
					along * maxA + across * maxB, along * minA + across * maxB };
			}

			public WideVector2[] BestRectangle { get; private set; }
			private double SmallestArea;
			/// <summary>
			/// Finds the indices of the points with the smallest and largest X and Y; strict
			/// comparisons keep the first point on ties. Needs at least one point.
			/// </summary>
			private void GetExtremePointIndices(out int minxi, out int maxxi, out int minyi, out int maxyi)
			{
				double minx = Points[0].X;
				double maxx = minx;
				double miny = Points[0].Y;
				double maxy = miny;
				minxi = 0;
				maxxi = 0;
				minyi = 0;
				maxyi = 0;
				for (int i = 1; i < NumPoints; i++)
				{
					if (minx > Points[i].X)
					{
						minx = Points[i].X;
						minxi = i;
					}
					if (maxx < Points[i].X)
					{
						maxx = Points[i].X;
						maxxi = i;
					}
					if (miny > Points[i].Y)
					{
						miny = Points[i].Y;
						minyi = i;
					}
					if (maxy < Points[i].Y)
					{
						maxy = Points[i].Y;
						maxyi = i;
					}
				}
			}
		}
		/// <summary>
		/// Orders points by their angle round the centre (counter-clockwise from the -X direction).
		/// </summary>
		static int ConvexSort(in WideVector2 a, in WideVector2 b, in WideVector2 center) =>
			Atan2(a.Y - center.Y, a.X - center.X).CompareTo(Atan2(b.Y - center.Y, b.X - center.X));

		/// <summary>
		/// Drops repeated points from a sorted loop (neighbours, and a last point equal to the first).
		/// </summary>
		static void FixConvexLoop(List<WideVector2> loop)
		{
			// Walking backwards lets RemoveAt run without skipping the neighbour that moves down.
			for (int i = loop.Count - 1; i > 0; i--)
				if (loop[i].Equals(loop[i - 1]))
					loop.RemoveAt(i);
			if (loop.Count > 1 && loop[loop.Count - 1].Equals(loop[0]))
				loop.RemoveAt(loop.Count - 1);
		}

		/// <summary>
		/// The plan angle of the footprint: the direction of the longer side of its smallest
		/// rectangle (X and Z), between 0 and pi. Nothing is set without a rectangle.
		/// </summary>
		public void GenerateFootprintAngleRadiansFromOBB(WideVector2[] obb)
		{
			// Needs three corners to get two adjacent sides. Example: sides (3,4) and (-4,3) have
			// equal length, so side1 is used and the angle is atan2(4,3), about 0.93. A longer
			// side along (1,-1) gives -pi/4, which is shifted by pi to 3pi/4.
			if (obb == null || obb.Length < 3)
				return;
			var side1 = obb[1] - obb[0];
			var side2 = obb[2] - obb[1];
			var along = side1.Dot(side1) >= side2.Dot(side2) ? side1 : side2;
			double angle = Atan2(along.Y, along.X);
			// Atan2 returns values from -pi to pi. Adding pi to negative angles and subtracting it
			// from exactly pi folds both directions of a side into the range 0 up to pi.
			if (angle < 0) angle += PI;
			if (angle >= PI) angle -= PI;
			FootprintAngleRadians = (float)angle;
		}

		/// <summary>
		/// Lengths of the oriented box: the longer and shorter sides of the footprint's smallest
		/// rectangle (X, Z) and the height along Y.
		/// </summary>
		static Vector3 ChooseBoundingBoxLengths(List<WideVector3> worldVerts, GetOBBFn getOBB)
		{
			// getOBB is called once; a missing or short rectangle gives 0 for both sides. The
			// height is the Y range of all vertices. Example: sides 4 and 2 with Y from 0 to 3
			// give (4, 3, 2).
			var obb = getOBB();
			var height = WideRange1.Empty;
			foreach (var v in worldVerts)
				height.Include(v.Y);
			double side1 = obb == null || obb.Length < 3 ? 0 : Sqrt((obb[1] - obb[0]).Dot(obb[1] - obb[0]));
			double side2 = obb == null || obb.Length < 3 ? 0 : Sqrt((obb[2] - obb[1]).Dot(obb[2] - obb[1]));
			return new Vector3((float)Max(side1, side2), (float)height.Size, (float)Min(side1, side2));
		}

		/// <summary>
		/// Sorts the upward-facing triangles (outward normal above the horizontal; world Y points
		/// down, so the normal is taken the other way round) by their slope in whole degrees: twice
		/// the area per slope, the total, and the slope-weighted total.
		/// </summary>
		static void AnalyzeAnglesByArea(List<uint> inds, List<WideVector3> verts, out Dictionary<int, double> angleToAreaX2, out double totalAreaX2, out double totalAngleXAreaX2)
		{
			angleToAreaX2 = new Dictionary<int, double>();
			totalAreaX2 = 0;
			totalAngleXAreaX2 = 0;
			for (int iTri = 0; iTri + 2 < inds.Count; iTri += 3)
			{
				var v0 = verts[(int)inds[iTri]];
				// The cross product is taken in reverse corner order, so its length is twice the
				// triangle area and its direction is the normal of the reversed winding.
				var normal = WideVector3.Cross(verts[(int)inds[iTri + 2]] - v0, verts[(int)inds[iTri + 1]] - v0);
				double areaX2 = normal.Length;
				if (areaX2 == 0 || normal.Y <= 0)
					continue;
				// The slope is the angle between that normal and +Y, rounded to whole degrees; for
				// example, normal (0,1,1) gives 45. Min keeps Acos from receiving a ratio that
				// rounding error has pushed above 1. Rounding happens before the 90 test, so 89.6
				// degrees becomes 90 and is skipped.
				int angle = (int)Round(Acos(Min(1, normal.Y / areaX2)) * 180 / PI);
				if (angle >= 90)
					continue;
				angleToAreaX2.TryGetValue(angle, out double sum);
				angleToAreaX2[angle] = sum + areaX2;
				totalAreaX2 += areaX2;
				totalAngleXAreaX2 += angle * areaX2;
			}
		}

		/// <summary>
		/// Sorts by angle round the centre of the bounding range, then runs one bubble pass as a
		/// check. If that pass swaps anything, the order was not consistent, and a comb sort then
		/// sorts the list fully.
		/// </summary>
		public static void SortAllegedlyConvexVertices(List<WideVector2> verts)
		{
			WideVector2 center = new WideRange2(verts).Lerp(0.5);
			verts.Sort((a, b) => ConvexSort(a, b, center));
			if (!BubbleSort(verts, (a, b) => ConvexSort(a, b, center), singlePass: true))
			{
				CombSort(verts, (a, b) => ConvexSort(a, b, center));
			}
		}
		/// <summary>
		/// Returns true when the last pass swapped nothing, meaning the list is in order. With
		/// singlePass only one pass runs, so true means the list was already sorted.
		/// </summary>
		public static bool BubbleSort<T>(List<T> list, Comparison<T> comp, bool singlePass = false)
		{
			int count = list.Count;
			bool swapped;
			do
			{
				swapped = false;
				for (int i = 1; i < count; i++)
				{
					if (comp(list[i - 1], list[i]) > 0)
					{
						T swap = list[i - 1];
						list[i - 1] = list[i];
						list[i] = swap;
						swapped = true;
					}
				}
			} while (swapped && !singlePass);
			return !swapped;
		}
		/// <summary>
		/// The gap shrinks by a factor of 1.3 each pass, rounded down but never below 1. Passes
		/// continue while the gap is above 1 or a pass swapped. For 10 items the gaps run 7, 5, 3,
		/// 2, 1, then stay at 1 until no swaps remain.
		/// </summary>
		public static void CombSort<T>(List<T> list, Comparison<T> comp)
		{
			int count = list.Count;
			int gap = count;

			bool swapped;
			do
			{
				gap = Max((int)Floor(gap / (double)1.3), 1);
				swapped = gap > 1;
				for (int i = gap; i < count; i++)
				{
					if (comp(list[i - gap], list[i]) > 0)
					{
						T swap = list[i - gap];
						list[i - gap] = list[i];
						list[i] = swap;
						swapped = true;
					}
				}
			} while (swapped);
		}
		/// <summary>
		/// True when every index is below vertCount.
		/// </summary>
		private static bool IndicesInRange(List<uint> inds, int vertCount)
		{
			for (int i = 0; i < inds.Count; i++)
			{
				if (inds[i] < 0)
				{
					return false;
				}
				if (inds[i] >= vertCount)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Half of the summed doubled unsigned areas of the triangles.
		/// </summary>
		private static double GetSkinArea(List<uint> inds, List<WideVector3> verts)
		{
			double result = 0;
			for (int iTri = 0; iTri < inds.Count; iTri += 3)
			{
				var v0 = verts[(int)inds[iTri]];
				var v1 = verts[(int)inds[iTri + 1]];
				var v2 = verts[(int)inds[iTri + 2]];
				result += WideTriangle3.UnsignedAreaX2(v0, v1, v2);
			}
			return result * 0.5;
		}
		/// <summary>
		/// Slopes covering at least 1% of the upward area are candidates; at most three are kept,
		/// and the smallest is replaced when a fourth arrives. Empty slots are padded with the
		/// sentinel angle -1. Angles are returned only when the kept ones cover half the upward
		/// area, sorted by area, then by smaller angle, stopping at the first non-positive area.
		/// Example: doubled areas of 60 at 30 degrees and 40 at 0 give angles 30 and 0, average
		/// round(1800/100) = 18, and area 50.
		/// </summary>
		public static (double, byte[], byte) GetRoofStats(List<uint> inds, List<WideVector3> verts)
		{
			AnalyzeAnglesByArea(inds, verts, out Dictionary<int, double> angleToAreaX2, out double totalAreaX2, out double totalAngleXAreaX2);
			int[] bestAngles = new int[4];
			int countOfBest = 0;
			double minRecordArea = 0.01 * totalAreaX2;
			foreach (KeyValuePair<int, double> angleAndArea in angleToAreaX2)
			{
				if (!(angleAndArea.Value < minRecordArea))
				{
					bestAngles[countOfBest++] = angleAndArea.Key;
					if (countOfBest > 3)
					{
						int leastBestAngle = 0;
						if (angleToAreaX2[bestAngles[1]] < angleToAreaX2[bestAngles[leastBestAngle]])
						{
							leastBestAngle = 1;
						}
						if (angleToAreaX2[bestAngles[2]] < angleToAreaX2[bestAngles[leastBestAngle]])
						{
							leastBestAngle = 2;
						}
						if (angleToAreaX2[bestAngles[3]] < angleToAreaX2[bestAngles[leastBestAngle]])
						{
							leastBestAngle = 3;
						}
						// The fourth slot's angle overwrites the smallest of the four, which may
						// be itself, and the count drops back to three.
						bestAngles[leastBestAngle] = bestAngles[3];
						countOfBest--;
					}
				}
			}
			// Sentinel entry so that the padded -1 angles can be looked up; each padded slot
			// lowers the coverage sum by 1.
			angleToAreaX2[-1] = -1;
			while (countOfBest <= 3)
			{
				bestAngles[countOfBest++] = -1;
			}
			List<byte> bestAngleSubset = new List<byte>();
			if (bestAngles.Sum(i => angleToAreaX2[i]) >= 0.5 * totalAreaX2)
			{
				Array.Sort(bestAngles, (a, b) =>
				{
					int result = Sign(angleToAreaX2[b] - angleToAreaX2[a]);
					if (result != 0) { return result; }
					return a - b;
				});
				for (int iBest = 0; iBest < 3; iBest++)
				{
					if (angleToAreaX2[bestAngles[iBest]] <= 0)
					{
						break;
					}
					bestAngleSubset.Add((byte)bestAngles[iBest]);
				}
			}
			double averageAngle = 0;
			if (totalAreaX2 > 0)
			{
				// Area-weighted mean slope, rounded to a whole degree before the cast to byte.
				averageAngle = Round(totalAngleXAreaX2 / totalAreaX2);
			}
			return (totalAreaX2 * 0.5, bestAngleSubset.ToArray(), (byte)averageAngle);
		}
		/// <summary>
		/// Stores the larger of the two closed-surface volume totals as the gross volume; the
		/// interior total is not kept here.
		/// </summary>
		private void CalculateVolumes(List<uint> inds, List<WideVector3> verts, RenderContext context, double volumeScale)
		{
			CalculateSignVolumes(null, inds, verts, out double positiveVolume, out double negativeVolume);
			GrossVolume = (float)Abs(positiveVolume);
		}
		/// <summary>
		/// Splits the mesh into connected surfaces and sums each surface's signed volume, adding
		/// positive totals to one side and negated negative totals to the other. If the negative
		/// side is larger the two are swapped, so the outer shell counts as positive whichever way
		/// the mesh is wound. Empty or non-manifold meshes give 0 for both. Example: a unit cube
		/// shell with an oppositely wound 0.5 cube hollow inside gives 1 and 0.125.
		/// </summary>
		public static void CalculateSignVolumes(IHasStats statsHaver, List<uint> inds, List<WideVector3> worldVerts, out double positiveVolume, out double negativeVolume)
		{
			positiveVolume = 0;
			negativeVolume = 0;
			if (!inds.Any())
			{
				return;
			}
			EdgeMesh um = new EdgeMesh(inds, worldVerts.Count, false);
			if (!um.IsManifold)
			{
				return;
			}
			List<List<int>> things = um.FloodColourFaces(inds, (fa, fb, v1, v2) => true);
			foreach (List<int> surface in things)
			{
				// The first corner of the surface's first face is the apex of every tetrahedron;
				// for a closed surface the sum does not depend on the apex.
				double thisTotalVolumeX6 = GetSignedSurfaceVolumeX6(surface, inds, worldVerts, worldVerts[(int)inds[surface[0] * 3]]);
				if (thisTotalVolumeX6 > 0)
				{
					positiveVolume += thisTotalVolumeX6;
				}
				else
				{
					negativeVolume -= thisTotalVolumeX6;
				}
			}
			if (negativeVolume > positiveVolume)
			{
				double swapTest = negativeVolume;
				negativeVolume = positiveVolume;
				positiveVolume = swapTest;
			}
			positiveVolume /= 6;
			negativeVolume /= 6;
		}
		/// <summary>
		/// Copies the three indices of each listed face, in list order.
		/// </summary>
		internal static List<uint> SurfaceToIndices(List<int> surface, List<uint> indsIn)
		{
			int count = surface.Count;
			List<uint> result = new List<uint>(count * 3);
			for (int i = 0; i < count; i++)
			{
				int offs = surface[i] * 3;
				result.Add(indsIn[offs]);
				result.Add(indsIn[offs + 1]);
				result.Add(indsIn[offs + 2]);
			}
			return result;
		}
		/// <summary>
		/// Six times the signed volume enclosed by the surface, as the sum of the tetrahedra from
		/// each triangle to center.
		/// </summary>
		private static double GetSignedSurfaceVolumeX6(List<int> surface, List<uint> inds, List<WideVector3> worldVerts, in WideVector3 center)
		{
			int count = surface.Count;
			double signedVolumeAcc = 0;
			for (int i = 0; i < count; i++)
			{
				var offs = surface[i] * 3;
				int v0 = (int)inds[offs],
					v1 = (int)inds[offs + 1],
					v2 = (int)inds[offs + 2];

				signedVolumeAcc += WideVector3.SignedVolumeOfTetrahedronX6(worldVerts[v0], worldVerts[v1], worldVerts[v2], center);
			}
			return signedVolumeAcc;
		}
		/// <summary>
		/// Turns silhouette contours into loops. Each extracted loop is a list of segment index
		/// pairs; the corners of all loops are welded together, zero-length segments are removed,
		/// and the remaining pairs become LoopEdges over the contour's vertex list. Loops that the
		/// cleanup empties are skipped, and the face number is -1.
		/// </summary>
		private static IEnumerable<LoopOnFace> TessToLoopLists(SilhouetteContours boundaries, IDC traceDC)
		{
			if (boundaries == null)
			{
				yield break;
			}
			List<uint>[] lineIndexLists = boundaries.ExtractLoops(false).ToArray();
			List<WideVector3> outputVerts = boundaries.GetVertexPositionsList();
			WeldCorners(lineIndexLists, outputVerts, out int unused);
			for (int i = 0; i < lineIndexLists.Length; i++)
			{
				var currInds = lineIndexLists[i];
				RemoveDegeneratePolyLineIndices(currInds);
				if (currInds.Count == 0)
				{
					continue;
				}
				LoopEdge[] edges = new LoopEdge[currInds.Count / 2];
				for (int j = 0; j < currInds.Count; j += 2)
				{
					edges[j / 2] = new LoopEdge((int)currInds[j], (int)currInds[j + 1]);
				}
				LoopOnFace lof = new LoopOnFace(edges, -1, outputVerts);
				yield return lof;
			}
		}
		/// <summary>
		/// Colours faces by region, with colour equal to the list index plus one, and 0 for faces
		/// in no list. The lists are painted from last to first, so a face in several lists ends
		/// with the colour of the lowest list.
		/// </summary>
		internal static int[] PaintFacesWithRegionColours(int triCount, List<List<int>> faceListsForPerimeter)
		{
			var faceColours = new int[triCount];
			for (int iList = faceListsForPerimeter.Count - 1; iList >= 0; iList--)
			{
				var hereAreMyFaces = faceListsForPerimeter[iList];
				int faceCount = hereAreMyFaces.Count;
				for (int iFace = 0; iFace < faceCount; iFace++)
				{
					int index = hereAreMyFaces[iFace];
					faceColours[index] = iList + 1;
				}
			}
			return faceColours;
		}
		/// <summary>
		/// Measures each silhouette loop with GetLoopAreaAndPerimeter and sorts it by the sign of
		/// its doubled area. Positive loops add to positivePerimeter and positiveArea; negative
		/// loops add to the negative pair as positive numbers. unionArea is left at 0.
		/// </summary>
		internal static void CalculatePerimeterShort(IDC traceDC, out double positivePerimeter, out double negativePerimeter, out double positiveArea, out double negativeArea, out double unionArea, SilhouetteContours silhouette, Action<LoopOnFace> drawLoopFn = null)
		{
			positivePerimeter = 0;
			negativePerimeter = 0;
			positiveArea = 0;
			negativeArea = 0;
			unionArea = 0;
			bool allowCollectionDCMessages = false;
			foreach (var loop in TessToLoopLists(silhouette, traceDC).ToList())
			{
				GetLoopAreaAndPerimeter(loop.Edges, loop.WorldVerts, null, out var twiceArea, out var perimeter, allowCollectionDCMessages);
				// Drops loops that are too short or too thin: a loop needs a perimeter of at least
				// 2e-5, and a doubled area of at least 1e-5 times about half its perimeter.
				// Example: a unit square (perimeter 4, doubled area 2) passes. A strip 10 long and
				// 1e-6 wide (perimeter about 20, doubled area 2e-5) fails, since 1e-5 times 10 is
				// 1e-4.
				var halfPerim = perimeter * 0.5 - tenMicrons;
				var sound = tenMicrons * halfPerim;
				if (sound < 0 || sound > Abs(twiceArea))
				{
					continue;
				}
				drawLoopFn?.Invoke(loop);
				// Four times the square root of the doubled area; perimeters over a thousand times
				// this are reported to the trace console.
				var noext = Sqrt(Abs(twiceArea)) * 4;
				if (perimeter > noext * 1000 && traceDC != null)
				{
					traceDC.ConsoleWriteLine("  square perim over actual " + (noext / perimeter));
				}
				if (twiceArea > 0)
				{
					positivePerimeter += perimeter;
					positiveArea += twiceArea / 2;
				}
				else if (twiceArea < 0)
				{
					negativePerimeter += perimeter;
					negativeArea -= twiceArea / 2;
				}
			}
		}
		/// <summary>
		/// Chains loose edges into closed loops by reordering the array in place. After edge i, the
		/// next edge that starts where i ends is swapped into place i+1; with bothDirections, an
		/// edge that ends there is reversed and swapped in instead. When the run's last edge
		/// returns to the start of its first edge, the run is yielded as a loop. An edge with no
		/// continuation restarts the run after it, and edges left over after the final closed run
		/// are yielded one loop each.
		/// </summary>
		internal static IEnumerable<LoopOnFace> EdgesToLoops(int iFace, LoopEdge[] edges, bool bothDirections, List<WideVector3> worldVerts)
		{
			int dotCount = 0;
			int loopStart = 0, loopEnd = 0;
			for (int i = 0; i < edges.Length; i++)
			{
				bool nosuchNext = true;
				for (int j = i + 1; j < edges.Length; j++)
				{
					if (edges[i].toVert == edges[j].fromVert)
					{
						var inter = edges[i + 1];
						edges[i + 1] = edges[j];
						edges[j] = inter;
						loopEnd = i + 1;
						nosuchNext = false;
						break;
					}
					if (bothDirections && edges[i].toVert == edges[j].toVert)
					{
						int inter = edges[j].fromVert;
						edges[j].fromVert = edges[j].toVert;
						edges[j].toVert = inter;
						var inter2 = edges[i + 1];
						edges[i + 1] = edges[j];
						edges[j] = inter2;
						loopEnd = i + 1;
						nosuchNext = false;
						break;
					}
				}
				if (nosuchNext)
				{
					loopStart = i + 1;
					loopEnd = loopStart;
				}
				else if (edges[loopEnd].toVert == edges[loopStart].fromVert)
				{
					// A one-edge run that closes goes from a vertex to itself, so it is only
					// counted.
					int dataCount = loopEnd - loopStart + 1;
					if (dataCount == 1)
					{
						dotCount++;
					}
					else
					{
						LoopEdge[] loop1 = new LoopEdge[dataCount];
						for (int j = loopStart; j <= loopEnd; j++)
						{
							loop1[j - loopStart] = edges[j];
						}
						LoopOnFace il = new LoopOnFace(loop1, iFace, worldVerts);
						yield return il;
					}
					loopStart = loopEnd + 1;
					i = loopEnd;
					loopEnd = loopStart;
				}
			}
			if (loopStart < edges.Length)
			{
				while (loopStart < edges.Length)
				{
					LoopEdge[] loop1 = { edges[loopStart] };
					LoopOnFace il = new LoopOnFace(loop1, iFace, worldVerts);
					yield return il;
					loopStart++;
				}
			}
		}
		/// <summary>
		/// A loop of edges over a shared vertex list, together with the face it came from, or -1.
		/// </summary>
		internal class LoopOnFace
		{
			private LoopEdge[] edges;
			private int iFace;
			public List<WideVector3> WorldVerts { get; private set; }
			public LoopEdge[] Edges => edges;
			public int Face => iFace;
			public LoopOnFace(LoopEdge[] edges, int iFace, List<WideVector3> worldVerts)
			{
				this.edges = edges;
				this.iFace = iFace;
				WorldVerts = worldVerts;
			}
			public override string ToString()
			{
				return string.Format("{0} edges", Edges.Length);
			}
			/// <summary>
			/// Reverses the edge order and swaps the ends of each edge, so A→B, B→C becomes C→B,
			/// B→A.
			/// </summary>
			public LoopOnFace Reversed
			{
				get
				{
					int edgeCount = edges.Length;
					LoopEdge[] newEdges = new LoopEdge[edgeCount];

					for (int i = 0; i < edgeCount; i++)
					{
						newEdges[edgeCount - i - 1] = new LoopEdge(edges[i].toVert, edges[i].fromVert);
					}
					return new LoopOnFace(newEdges, iFace, WorldVerts);
				}
			}
			/// <summary>
			/// Splits a loop that passes through a vertex twice. iEdgeBeforePlusOne[v] holds one
			/// more than the index of the edge last seen leaving v, or 0 for none. When another
			/// edge leaves v, the edges since then form a closed subloop, which is yielded and cut
			/// out by shifting later edges down. Example: A→B, B→C, C→B, B→D, D→A yields B→C, C→B,
			/// then A→B, B→D, D→A. The edges array is changed in place.
			/// </summary>
			public IEnumerable<LoopOnFace> Subloops()
			{
				int[] iEdgeBeforePlusOne = new int[WorldVerts.Count];
				int mainLoopLen = edges.Length;
				for (int i = 0; i < mainLoopLen; i++)
				{
					int fromVert = edges[i].fromVert;
					if (iEdgeBeforePlusOne[fromVert] > 0)
					{
						// there is a subloop
						int jStart = iEdgeBeforePlusOne[fromVert] - 1;
						int subLoopLength = (i - 1) - jStart + 1;
						LoopEdge[] subLoopEdges = new LoopEdge[subLoopLength];

						for (int j = 0; j < subLoopLength; j++)
						{
							subLoopEdges[j] = edges[jStart + j];
							iEdgeBeforePlusOne[subLoopEdges[j].fromVert] = 0;
						}
						yield return new LoopOnFace(subLoopEdges, iFace, WorldVerts);

						for (int j = jStart; j < mainLoopLen - subLoopLength; j++)
						{
							edges[j] = edges[j + subLoopLength];
						}
						mainLoopLen -= subLoopLength;
						// Steps i back over the removed edges, so the walk continues at the
						// shifted entry; the current edge's start mark is then set to its new
						// position.
						i -= subLoopLength;
					}
					iEdgeBeforePlusOne[fromVert] = i + 1;
				}
				if (mainLoopLen > 0)
				{
					LoopEdge[] edges1 = new LoopEdge[mainLoopLen];
					for (int j = 0; j < mainLoopLen; j++)
					{
						edges1[j] = edges[j];
					}
					yield return new LoopOnFace(edges1, iFace, WorldVerts);
				}
			}
			/// <summary>
			/// Signed area in the X–Z plane, found by fanning triangles from the first vertex over
			/// every edge; the sign follows the winding.
			/// </summary>
			public double AreaXZ
			{
				get
				{
					WideVector2 from = WorldVerts[edges[0].fromVert].XZ;
					return edges.Sum(e => WideVector2.SignedAreaOfTriangleX2(from, WorldVerts[e.fromVert].XZ, WorldVerts[e.toVert].XZ)) * 0.5;
				}
			}
		}

		internal struct LoopEdge
		{
			internal int fromVert;
			internal int toVert;
			public LoopEdge(int from, int to)
			{
				fromVert = from;
				toVert = to;
			}
			public override string ToString()
			{
				return string.Format("{0} to {1}", fromVert, toVert);
			}
		}
		/// <summary>
		/// For a soup in which each triangle owns its three vertices, emits a line pair from each
		/// corner that starts an external edge to the next corner of the same triangle.
		/// </summary>
		private static List<uint> GetExternalEdgesIndices(FlatTriangleSoup soup)
		{
			List<uint> rettyLines = new List<uint>();
			var vertCount = soup.VertexCount;
			for (uint i = 0; i < vertCount; i++)
			{
				if (soup.StartsExternalEdge((int)i))
				{
					uint j = (uint)(i + windingOffset[i % 3]);
					rettyLines.Add(i);
					rettyLines.Add(j);
				}
			}
			return rettyLines;
		}
		/// <summary>
		/// Loops with negative doubled area count as outlines and positive ones as openings. Gross
		/// area is the outline total, and net area is the outline total less the openings: an
		/// outline of area 10 with a hole of area 2 stores 10 gross, 2 openings and 8 net. The plan
		/// angle is then taken from the smallest rectangle round the hull of the silhouette's
		/// vertices.
		/// </summary>
		internal void StoreSilhouetteStatsAsHorizontals(RenderContext context, SilhouetteContours silhouette, System.Action<LoopOnFace> _draw = null)
		{
			CalculatePerimeterShort(context.DDC.dc, out var positivePerimeter, out var negativePerimeter, out var positiveArea, out var negativeArea, out var unionArea, silhouette, _draw);
			HorizontalGrossArea = (float)negativeArea;
			HorizontalPerimeter = (float)negativePerimeter;
			HorizontalNetArea = (float)(negativeArea - positiveArea);
			HorizontalOpeningsPerimeter = (float)positivePerimeter;
			HorizontalOpeningsArea = (float)positiveArea;

			var worldVerts = Apex.Hull.Get2DConvexHullPoints(silhouette.GetVertexXYList()).ToList();
			var obbParameters = RotatingCalipers.BestRectangleFor(worldVerts);
			GenerateFootprintAngleRadiansFromOBB(obbParameters);
		}
		/// <summary>
		/// Applies the same mapping as the horizontal version, stored in the forward fields; no
		/// angle is derived.
		/// </summary>
		internal void StoreSilhouetteStatsAsForwards(RenderContext context, SilhouetteContours silhouette, System.Action<LoopOnFace> _draw = null)
		{
			CalculatePerimeterShort(context.DDC.dc, out var positivePerimeter, out var negativePerimeter, out var positiveArea, out var negativeArea, out var _unchecked, silhouette, _draw);

			ForwardGrossArea = (float)negativeArea;
			ForwardPerimeter = (float)negativePerimeter;
			ForwardNetArea = (float)(negativeArea - positiveArea);
			ForwardOpeningsPerimeter = (float)positivePerimeter;
			ForwardOpeningsArea = (float)positiveArea;
		}
		/// <summary>
		/// Delegates for vertex lists and rectangles computed on demand.
		/// </summary>
		public delegate List<WideVector2> GetWorldVertXZsFn();
		public delegate WideVector2[] GetOBBFn();
		/// <summary>
		/// Computes the net quantities from world-space triangles. Bounding boxes come first when
		/// requested; then, under GenerateNetStats, a cleaned copy of the mesh feeds roof stats,
		/// net and interior volume, net skin area and the optional silhouettes. A wait cursor is
		/// shown meanwhile, and the previous cursor is restored at the end. An empty index list
		/// returns at once.
		/// </summary>
		public void GenerateStubOnlyTakeOffStats(IHasStats statsHaver, List<uint> inds, List<WideVector3> worldVerts, RenderContext context, in WideMatrix43 o2w, StatsOptions options, ClassID statsID, bool horizontalSilhouette = true, bool forwardSilhouette = true) 
		{
			if(inds.Count < 1)
			{
				return;
			}
			Cursor previousCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			IDC traceDC = context.DDC.dc;
			GetWorldVertXZsFn floorPlan = () => worldVerts.Select(v => v.XZ).ToList();
			WideVector2[] horizOBB = null;
			// Computes the footprint rectangle on its first call and caches it in horizOBB, so the
			// box lengths, the angle and the forward matrix share one calculation.
			GetOBBFn findOBB = () =>
			{
				horizOBB = horizOBB ?? RotatingCalipers.BestRectangleFor(floorPlan());
				return horizOBB;
			};
			WideMatrix43? forwardsMatrix = null;
			// The in parameter is copied because a local function cannot capture an in parameter.
			var o2wCopy = o2w;
			WideMatrix43 getForwardsMatrix() => W2WEForwards(statsHaver, context, o2wCopy);
			if (options.GenerateBoundingBoxStats)
			{
				options.Time(StatsArea.BoundingBox, true);
				OBBLengths = ChooseBoundingBoxLengths(worldVerts, findOBB);
				// horizOBB was filled by the findOBB call inside ChooseBoundingBoxLengths, so the
				// angle is set before the forward matrix, which may use it.
				GenerateFootprintAngleRadiansFromOBB(horizOBB);
				forwardsMatrix = getForwardsMatrix();
				var fwVerts = forwardsMatrix.Value.TransformCoords(worldVerts);
				static WideVector2 toXZ(WideVector3 v) => v.XZ;
				GetOBBFn getForwardsOBB = () =>
				{
					return RotatingCalipers.BestRectangleFor(fwVerts.Select(toXZ).ToList());
				};
				ForwardOBBLengths = ChooseBoundingBoxLengths(fwVerts, getForwardsOBB);
				options.Time(StatsArea.BoundingBox, false);
			}
			if (options.GenerateNetStats)
			{
				// Cleaning works on a copy, so the caller's index list is left alone.
				// SanitizeGeometry does compact worldVerts in place, so the later steps pair
				// net_inds with the compacted list.
				var net_inds = new List<uint>(inds);
				SanitizeGeometry(ref net_inds, worldVerts, traceDC, false, options);
				options.Time(StatsArea.Roof, true);
				var roofStats = GetRoofStats(net_inds, worldVerts);
				RoofArea = (float)roofStats.Item1;
				RoofAngles = roofStats.Item2;
				AverageRoofAngle = roofStats.Item3;
				options.Time(StatsArea.Roof, false);

				options.Time(StatsArea.Net, true);
				CalculateSignVolumes(statsHaver, net_inds, worldVerts, out double positiveNetVolume, out double negativeNetVolume);
				// The outer shell volume less the hollows. With the cube example of
				// CalculateSignVolumes, the net volume is 0.875 and the interior volume 0.125.
				NetVolume = (float)(positiveNetVolume - negativeNetVolume);
				InteriorVolume = (float)negativeNetVolume;
				NetSkinArea = (float)GetSkinArea(net_inds, worldVerts);

				Action<LoopOnFace> _draw = null;
				if (horizontalSilhouette)
				{
					options.Time(StatsArea.HorizontalSilhouette, true);
					SilhouetteContours silhouette = SilhouetteContours.GetSilhouetteFast(context, net_inds, worldVerts, false, W2WEFootprint(o2w), null);

					if (silhouette != null)
					{
						StoreSilhouetteStatsAsHorizontals(context, silhouette, _draw);
					}
					options.Time(StatsArea.HorizontalSilhouette, false);
				}
				if (forwardSilhouette)
				{
					options.Time(StatsArea.ForwardSilhouette, true);
					// Without the bounding box step, the angle and the forward matrix are not yet
					// known, so they are computed here.
					if (!forwardsMatrix.HasValue)
					{
						GenerateFootprintAngleRadiansFromOBB(findOBB());
						forwardsMatrix = getForwardsMatrix();
					}
					SilhouetteContours silhouette = SilhouetteContours.GetSilhouetteFast(context, net_inds, worldVerts, false, forwardsMatrix.Value, null);
					StoreSilhouetteStatsAsForwards(context, silhouette, _draw);
					options.Time(StatsArea.ForwardSilhouette, false);
				}
				options.Time(StatsArea.Net, false);
			}
			Cursor.Current = previousCursor;
		}
		/// <summary>
		/// Points the indices of every list at one vertex per position: vertices closer than ten
		/// microns to an earlier one are replaced by it. Returns the vertex map (old to kept) and
		/// how many vertices are now unused.
		/// </summary>
		private static int[] WeldCorners(List<uint>[] indexLists, List<WideVector3> verts, out int vertsRemoveable)
		{
			int[] map = Enumerable.Range(0, verts.Count).ToArray();
			// Vertices are visited in X order, and each looks ahead only while X stays within the
			// tolerance, so the search is a sliding window rather than all pairs. A vertex already
			// mapped away neither absorbs others nor is absorbed again. Positions are left
			// unchanged; only indices move.
			int[] byX = Enumerable.Range(0, verts.Count).OrderBy(i => verts[i].X).ToArray();
			double toleranceSq = tenMicrons * tenMicrons;
			vertsRemoveable = 0;
			for (int a = 0; a < byX.Length; a++)
			{
				int i = byX[a];
				if (map[i] != i)
					continue;
				for (int b = a + 1; b < byX.Length && verts[byX[b]].X - verts[i].X <= tenMicrons; b++)
				{
					int j = byX[b];
					// Each surviving vertex absorbs the later vertices within ten microns of
					// itself. Example: vertices on a line at X 0, 0.000004 and 0.000012: the first
					// absorbs the second, and the third, 12 microns from the first, stays.
					if (map[j] == j && verts[i].DistanceSquared(verts[j]) <= toleranceSq)
					{
						map[j] = i;
						vertsRemoveable++;
					}
				}
			}
			foreach (var list in indexLists)
				for (int k = 0; k < list.Count; k++)
					list[k] = (uint)map[(int)list[k]];
			return map;
		}

		/// <summary>
		/// Mends T-junctions: a triangle with a vertex of the mesh lying inside one of its edges
		/// (within ten microns) is split there, so neighbouring triangles share their edges. Face
		/// colours are repeated for the pieces.
		/// </summary>
		private static void WeldEdges(ref List<uint> inds, List<WideVector3> verts, ref List<uint> faceColours, IDC traceDC, bool pre)
		{
			// Used vertices are sorted by X, so each edge tests only the vertices in its X range
			// plus the tolerance, found by binary search.
			var used = inds.Distinct().OrderBy(v => verts[(int)v].X).ToArray();
			var outInds = new List<uint>(inds.Count);
			var outColours = faceColours == null ? null : new List<uint>(faceColours.Count);
			var pending = new Stack<(uint, uint, uint, uint)>();
			int splits = 0;
			// Triangles are pushed in reverse so they pop in their original order.
			for (int t = inds.Count / 3 - 1; t >= 0; t--)
				pending.Push((inds[3 * t], inds[3 * t + 1], inds[3 * t + 2], faceColours == null ? 0 : faceColours[t]));
			while (pending.Count > 0)
			{
				var (i0, i1, i2, colour) = pending.Pop();
				uint[] corners = { i0, i1, i2 };
				bool split = false;
				for (int e = 0; e < 3 && !split; e++)
				{
					uint from = corners[e], to = corners[(e + 1) % 3], other = corners[(e + 2) % 3];
					var edge = new WideLine3(verts[(int)from], verts[(int)to]);
					double minX = Min(edge.Start.X, edge.End.X) - tenMicrons, maxX = Max(edge.Start.X, edge.End.X) + tenMicrons;
					int lo = 0, hi = used.Length;
					while (lo < hi) { int mid = (lo + hi) / 2; if (verts[(int)used[mid]].X < minX) lo = mid + 1; else hi = mid; }
					for (int k = lo; k < used.Length && verts[(int)used[k]].X <= maxX; k++)
					{
						uint v = used[k];
						if (v == from || v == to || v == other)
							continue;
						double along = edge.TOf(verts[(int)v]);
						// Only vertices strictly between the two ends and within ten microns of
						// the segment count.
						if (along <= 0 || along >= 1 || verts[(int)v].DistanceSquaredToLineSegment(edge) > tenMicrons * tenMicrons)
							continue;
						// Splitting at v gives two triangles that share the opposite corner and
						// keep the winding. Both go back on the stack, so further vertices on
						// either half split them again. Example: v midway along A→B of (A,B,C)
						// gives (A,v,C) and (v,B,C).
						pending.Push((from, v, other, colour));
						pending.Push((v, to, other, colour));
						split = true;
						splits++;
						break;
					}
				}
				if (split)
					continue;
				outInds.Add(i0); outInds.Add(i1); outInds.Add(i2);
				outColours?.Add(colour);
			}
			if (splits > 0)
				traceDC?.ConsoleWriteLine($"Welded {splits} edge junctions" + (pre ? " (before)" : ""));
			inds = outInds;
			faceColours = outColours;
		}

		/// <summary>
		/// Twice the signed area of a loop (positive when it winds counter-clockwise about the
		/// normal, by default about +Z, i.e. in X and Y) and its perimeter.
		/// </summary>
		static void GetLoopAreaAndPerimeter(LoopEdge[] edges, List<WideVector3> verts, WideVector3? normal, out double twiceArea, out double perimeter, bool allowCollectionDCMessages)
		{
			var newell = WideVector3.Zero;
			perimeter = 0;
			foreach (var edge in edges)
			{
				var a = verts[edge.fromVert];
				var b = verts[edge.toVert];
				// Newell's sum: the cross products of successive corners add up to twice the area
				// vector. Example: the square (0,0), (1,0), (1,1), (0,1), wound counter-clockwise,
				// gives z terms 0, 1, 1, 0, so twiceArea is 2 and the perimeter is 4.
				newell += a.Cross(b);
				perimeter += a.Distance(b);
			}
			twiceArea = newell.Dot(normal ?? WideVector3.ZAxis);
		}

		/// <summary>
		/// Single-list form of the corner weld.
		/// </summary>
		private static int[] WeldCorners(List<uint> inds, List<WideVector3> verts, out int vertsRemoveable)
		{
			return WeldCorners(new[] { inds }, verts, out vertsRemoveable);
		}
		/// <summary>
		/// Removes triangles with a repeated index, walking from the end. Each is overwritten by
		/// the last triangle, which has already been checked, and the tail is cut off at once, with
		/// faceColours (one per triangle) kept in step.
		/// </summary>
		private static void RemoveDegenerateTriangleListIndices(List<uint> inds, List<uint> faceColours = null)
		{
			int triCount = inds.Count;
			int triArgCount = triCount / 3;
			for (int iFirstCorner = triCount - 3; iFirstCorner >= 0; iFirstCorner -= 3)
			{
				if ((inds[iFirstCorner] == inds[iFirstCorner + 1])
					   || (inds[iFirstCorner + 1] == inds[iFirstCorner + 2])
					   || (inds[iFirstCorner + 2] == inds[iFirstCorner]))
				{
					triCount -= 3;
					inds[iFirstCorner] = inds[triCount];
					inds[iFirstCorner + 1] = inds[triCount + 1];
					inds[iFirstCorner + 2] = inds[triCount + 2];
					inds.RemoveRange(triCount, 3);
					if (faceColours != null)
					{
						triArgCount--;
						faceColours[iFirstCorner / 3] = faceColours[triArgCount];
						faceColours.RemoveAt(triArgCount);
					}
				}
			}
		}
		/// <summary>
		/// Keeps each line pair whose two ends differ, compacting in place and keeping order.
		/// </summary>
		private static void RemoveDegeneratePolyLineIndices(List<uint> inds)
		{
			int originalCount = inds.Count;
			int lineCount = 0;
			for (int iFirstVert = 0; iFirstVert < inds.Count; iFirstVert += 2)
			{
				if (inds[iFirstVert] != inds[iFirstVert + 1])
				{
					inds[lineCount++] = inds[iFirstVert];
					inds[lineCount++] = inds[iFirstVert + 1];
				}
			}
			inds.RemoveRange(lineCount, originalCount - lineCount);
		}
		/// <summary>
		/// Reverses every triangle's winding by swapping its first two corners.
		/// </summary>
		internal static void FlipAllTris(List<uint> inds)
		{
			int count = inds.Count;
			for (int iTri = 0; iTri < count; iTri += 3)
			{
				uint swap = inds[iTri];
				inds[iTri] = inds[iTri + 1];
				inds[iTri + 1] = swap;
			}
		}
		/// <summary>
		/// Applies the same swap to count triangles starting at iFirstTri.
		/// </summary>
		internal static void FlipTris(List<uint> inds, int iFirstTri, int count)
		{
			for (int iTri = iFirstTri; iTri < iFirstTri + count; iTri++)
			{
				int iFirstCorner = iTri * 3;
				uint swap = inds[iFirstCorner];
				inds[iFirstCorner] = inds[iFirstCorner + 1];
				inds[iFirstCorner + 1] = swap;
			}
		}
		/// <summary>
		/// Makes windings agree within each connected piece, relative to that piece's
		/// lowest-numbered face, and returns the pieces. The duplex mesh lets the flood reach
		/// neighbours of either winding, so wrongly wound neighbours are found and flipped.
		/// </summary>
		internal static List<List<int>> CorrectFlippedNormalsForWeldedGeometry(List<uint> indices, List<WideVector3> vertices)
		{
			EdgeMesh geom = EdgeMesh.BuildEdgesFromTrisDuplex(indices, vertices.Count);
			return geom.FloodColourFaces(indices, (fa, fb, v1, v2) => true, true);
		}
		/// <summary>
		/// Marks both ends of every side that only one face uses. Each corner's side runs to the
		/// next corner of its triangle, with corner 2 wrapping back to corner 0. When the first two
		/// faces of a side point almost opposite (dot below -0.999), the side's count drops by one,
		/// so back-to-back sheets also mark seams.
		/// </summary>
		private static BitArray GetSeamPoints(List<uint> inds, int vertCount, List<WideVector3> verts)
		{
			EdgeMesh mesh = new EdgeMesh(inds, vertCount, bidirectional: false);
			BitArray seams = new BitArray(vertCount);
			for (int corner = 0; corner < inds.Count; corner++)
			{
				bool negativeEdge = corner % 3 == 2;
				int v0 = (int)inds[corner],
					v1 = (int)inds[corner + (negativeEdge ? -2 : 1)];
				var faces = mesh.FacesOfBidirectionalEdge(v0, v1);
				int countCount = faces.Count;
				if (countCount > 1)
				{
					int offset = faces[0] * 3;
					WideVector3 unitNormal = WideTriangle3.UnitNormal(verts[(int)inds[offset]],
						verts[(int)inds[offset + 1]], verts[(int)inds[offset + 2]]);
					offset = faces[1] * 3;
					WideVector3 unitNormal2 = WideTriangle3.UnitNormal(verts[(int)inds[offset]],
						verts[(int)inds[offset + 1]], verts[(int)inds[offset + 2]]);
					if (unitNormal.Dot(unitNormal2) < -0.999)
					{
						countCount--;
					}
				}
				if (countCount == 1)
				{
					seams[v0] = true;
					seams[v1] = true;
				}
			}
			return seams;
		}
		/// <summary>
		/// Variant without face colours.
		/// </summary>
		public static void SanitizeGeometry(ref List<uint> inds, List<WideVector3> worldVerts, IDC traceDC, bool pre, StatsOptions statsOptions)
		{
			List<uint> unusedFaceColours = null;
			SanitizeGeometry(ref inds, worldVerts, traceDC, pre, statsOptions, ref unusedFaceColours);
		}
		/// <summary>
		/// Cleans the mesh in a fixed order. Corners within ten microns are welded onto one index,
		/// identical and unused vertices are compacted away, duplicate triangles are dropped,
		/// T-junctions are split, and then the compaction and duplicate removal run again on the
		/// split result. Both inds and worldVerts are rewritten, and inds and faceColours may be
		/// replaced by new lists.
		/// </summary>
		public static void SanitizeGeometry(ref List<uint> inds, List<WideVector3> worldVerts, IDC traceDC, bool pre, StatsOptions statsOptions, ref List<uint> faceColours)
		{
			statsOptions.Time(StatsArea.Sanitize, true);
			// The weld only redirects indices; the vertices it orphans become unused and disappear
			// in the compaction that follows.
			WeldCorners(inds, worldVerts, out int vertsRemoveable);

			CompactIdenticalVertices(inds, worldVerts, true, faceColours);
			RemoveDuplicatedTriangles(inds, faceColours);
			WeldEdges(ref inds, worldVerts, ref faceColours, traceDC, pre);
			CompactIdenticalVertices(inds, worldVerts, true, faceColours);
			RemoveDuplicatedTriangles(inds, faceColours);
			statsOptions.Time(StatsArea.Sanitize, false);
		}
		/// <summary>
		/// Narrows each vertex and transforms it with a Matrix44 built from o2w.
		/// </summary>
		private static Vector3[] TransformAndNarrow(in WideMatrix43 o2w, List<WideVector3> vertsObjectSpace)
		{
			Matrix44 xform = new Matrix44(o2w);
			int vertCount = vertsObjectSpace.Count();
			Vector3[] results = new Vector3[vertCount];
			for (int i = 0; i < vertCount; i++)
			{
				results[i] = xform.TransformCoord(vertsObjectSpace[i].Narrow);
			}
			return results;
		}
		public static void CompactIdenticalVertices<T>(List<uint> inds, List<T> verts, bool removeUnusedVerts = true, List<uint> faceColours = null) where T : IVec3<T>
		{
			CompactIdenticalVerticesMany<T>(new List<uint>[] { inds }, verts, removeUnusedVerts, faceColours);
		}

		/// <summary>
		/// Always false.
		/// </summary>
		public static bool PoolTest => false;
		/// <summary>
		/// Merges vertices with equal positions across several index lists. Unused vertices are
		/// first overwritten with the last referenced vertex, so they merge into it.
		/// GroupVerticesAdjustingIndices then places equal vertices next to each other. A pass
		/// keeps the first of each run of equal neighbours and maps every position to its kept
		/// slot, and the index lists are rewritten through that map. Example: grouped vertices P,
		/// P, Q become P, Q with remap 0, 0, 1.
		/// </summary>
		private static void CompactIdenticalVerticesMany<T>(List<uint>[] indexLists, List<T> verts, bool removeUnusedVerts = true, List<uint> faceColours = null) where T : IVec3<T>
		{
			int vCount = verts.Count;
			if (removeUnusedVerts)
			{
				BitArray vertsUsed = new BitArray(vCount);
				int vertAnyIndex = -1;
				for (int iIndexList = 0; iIndexList < indexLists.Length; iIndexList++)
				{
					var inds = indexLists[iIndexList];
					for (int iCount = inds.Count, iCorner = 0; iCorner < iCount; iCorner++)
					{
						vertAnyIndex = (int)inds[iCorner];
						vertsUsed[vertAnyIndex] = true;
					}
				}
				if (vertAnyIndex >= 0)
				{
					for (int iVert = 0; iVert < vCount; iVert++)
					{
						if (!vertsUsed[iVert])
						{
							verts[iVert] = verts[vertAnyIndex];
						}
					}
				}
			}
			GroupVerticesAdjustingIndices(indexLists, verts, out vCount);
			uint[] remap = new uint[vCount];
			int countWas = 0;
			for (int i = 0; i < vCount; i++)
			{
				if (i > 0)
				{
					if (verts[i].CompareTo(verts[i - 1]) != 0)
					{
						verts[++countWas] = verts[i];
					}
				}
				remap[i] = (uint)countWas;
			}
			// The tail is trimmed only when more than one distinct position remains.
			if (countWas > 0)
			{
				verts.RemoveRange(countWas + 1, vCount - (countWas + 1));
			}
			for (int iIndexList = 0; iIndexList < indexLists.Length; iIndexList++)
			{
				var inds = indexLists[iIndexList];
				for (int iCount = inds.Count, iCorner = 0; iCorner < iCount; iCorner++)
				{
					inds[iCorner] = remap[inds[iCorner]];
				}
			}
		}
		/// <summary>
		/// Least-significant-digit radix sort on the raw bits of the coordinates: for each of the
		/// eight byte positions, a stable counting pass runs on X, then Y, then Z. Identical
		/// coordinates share every byte and end up adjacent; the order follows bit patterns, not
		/// numeric value. After 24 buffer swaps, the result sits in the array that was passed in.
		/// </summary>
		private static WideVector3[] GroupViaRadix(WideVector3[] verts)
		{
			int count = verts.Length;
			WideVector3[] scratch = new WideVector3[count]; // no clearing required, every index is set
			int[] bucketCounts = new int[256];
			int[] bucketOffsets = new int[256];
			// Eight passes, one per byte of a double.
			int histogramPasses = (int)Ceiling(sizeof(double) * 8 / 8.0);
			const int ByteMask = 0xff;

			Action zeroCounts = () =>
			{
				for (int i = 0; i < bucketCounts.Length; i++)
				{
					bucketCounts[i] = 0;
				}
			};
			// Exclusive prefix sum: each bucket starts after the items of all smaller buckets. For
			// example, counts 2, 0, 3 give offsets 0, 2, 2.
			Action setOffsetsAfterCounts = () =>
			{
				bucketOffsets[0] = 0;
				for (int i = 1; i < bucketCounts.Length; i++)
				{
					bucketOffsets[i] = bucketOffsets[i - 1] + bucketCounts[i - 1];
				}
			};
			for (int iTable = 0, shifts = 0; iTable < histogramPasses; iTable++, shifts += 8)
			{
				zeroCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					// Shifting then masking takes one byte of the 64-bit pattern; the ushort cast
					// does not change the low byte.
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].X) >> shifts)) & ByteMask;
					bucketCounts[shifted]++;
				}

				setOffsetsAfterCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].X) >> shifts)) & ByteMask;
					scratch[bucketOffsets[shifted]++] = verts[iVert];
				}
				// swap the buffers
				var swap = verts;
				verts = scratch;
				scratch = swap;

				zeroCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].Y) >> shifts)) & ByteMask;
					bucketCounts[shifted]++;
				}
				setOffsetsAfterCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].Y) >> shifts)) & ByteMask;
					scratch[bucketOffsets[shifted]++] = verts[iVert];
				}
				// swap the buffers
				swap = verts;
				verts = scratch;
				scratch = swap;

				zeroCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].Z) >> shifts)) & ByteMask;
					bucketCounts[shifted]++;
				}
				setOffsetsAfterCounts();
				for (int iVert = 0; iVert < count; iVert++)
				{
					int shifted = ((ushort)(BitConverter.DoubleToInt64Bits(verts[iVert].Z) >> shifts)) & ByteMask;
					scratch[bucketOffsets[shifted]++] = verts[iVert];
				}
				// swap the buffers
				swap = verts;
				verts = scratch;
				scratch = swap;
			}
			return verts;
		}
		/// <summary>
		/// Sorts vertices with a comparison of old indices, rewrites the index lists through the
		/// old-to-new remap, then permutes the vertex list in place by following cycles. Example:
		/// remap 2, 0, 1 moves vertex 0 to slot 2, vertex 1 to slot 0 and vertex 2 to slot 1 in two
		/// swaps.
		/// </summary>
		private static void SortVerticesAdjustingIndices(List<uint>[] indexLists, List<WideVector3> verts, Comparison<uint> _compare, out int vCount)
		{
			vCount = verts.Count;
			uint[] remap = new uint[vCount];
			uint[] toOldIndices = new uint[vCount];
			for (uint i = 0; i < vCount; i++)
			{
				toOldIndices[i] = i;
			}
			Array.Sort(toOldIndices, _compare);
			for (uint i = 0; i < vCount; i++)
			{
				remap[toOldIndices[i]] = i;
			}
			for (int iIndexList = 0; iIndexList < indexLists.Length; iIndexList++)
			{
				var inds = indexLists[iIndexList];
				for (int iCount = inds.Count, iCorner = 0; iCorner < iCount; iCorner++)
				{
					inds[iCorner] = remap[inds[iCorner]];
				}
			}
			for (int i = 0; i < vCount;)
			{
				var newIndex = remap[i];
				if (newIndex == i)
				{
					i++;
					continue;
				}
				// Swaps vertex i into its destination and takes over the destination's pending
				// target, marking the destination done. i stays put until its slot holds its own
				// vertex.
				var swap = verts[(int)newIndex];
				verts[(int)newIndex] = verts[i];
				verts[i] = swap;
				remap[i] = remap[newIndex];
				remap[newIndex] = newIndex;
			}
		}
		/// <summary>
		/// Uses the same remap and in-place cycle permutation as SortVerticesAdjustingIndices, with
		/// the order taken from GroupVertices.
		/// </summary>
		private static void GroupVerticesAdjustingIndices<T>(List<uint>[] indexLists, List<T> verts, out int vCount) where T : IVec3<T>
		{
			vCount = verts.Count;
			uint[] remap = new uint[vCount];
			uint[] groupedOldIndices = GroupVertices(verts, vCount);
			uint count;
			for (count = 0; count < vCount; count++)
			{
				remap[groupedOldIndices[count]] = count;
			}
			for (int iIndexList = 0; iIndexList < indexLists.Length; iIndexList++)
			{
				var inds = indexLists[iIndexList];
				for (int iCount = inds.Count, iCorner = 0; iCorner < iCount; iCorner++)
				{
					inds[iCorner] = remap[inds[iCorner]];
				}
			}
			for (int i = 0; i < vCount;)
			{
				var newIndex = remap[i];
				if (newIndex == i)
				{
					i++;
					continue;
				}
				var swap = verts[(int)newIndex];
				verts[(int)newIndex] = verts[i];
				verts[i] = swap;
				remap[i] = remap[newIndex];
				remap[newIndex] = newIndex;
			}
		}
		/// <summary>
		/// Returns, for each new position, the old index of the vertex to place there. Vertices are
		/// bucketed by hash code: a bucket with one vertex stores its index as a boxed int, and a
		/// second arrival turns it into a list. Lists are sorted with CompareTo, so equal vertices
		/// in the same bucket sit together; buckets follow the dictionary's enumeration order.
		/// </summary>
		public static uint[] GroupVertices<T>(List<T> verts, int vCount) where T : IVec3<T>
		{
			Dictionary<int, object> hashBuckets = new Dictionary<int, object>(vCount * 2);
			for (var i = 0; i < vCount; i++)
			{
				int index = verts[i].GetHashCode();
				if (!hashBuckets.TryGetValue(index, out var list))
				{
					hashBuckets[index] = i;
					continue;
				}
				if (!(list is List<int> chain))
				{
					chain = new List<int> { (int)list };
					hashBuckets[index] = chain;
				}
				chain.Add(i);
			}
			int maxChain = 0;
			uint[] remap = new uint[vCount];
			uint count = 0;
			foreach (object list in hashBuckets.Values)
			{
				if (list is List<int> chain)
				{
					maxChain = Max(maxChain, chain.Count);
					chain.Sort((a, b) => verts[a].CompareTo(verts[b]));
					for (int iIndex = 0; iIndex < chain.Count; iIndex++)
					{
						remap[count++] = (uint)chain[iIndex];
					}
				}
				else
				{
					remap[count++] = (uint)(int)list;
				}
			}
			return remap;
		}

		/// <summary>
		/// Looks up a quantity by name, case-insensitively in the current culture, among the
		/// non-zero quantities, IFC-supplied ones included. Returns 0 when nothing matches, so a
		/// zero value and a missing name look alike. productsRoot must be an IfcQuickLoad to supply
		/// the model transform.
		/// </summary>
		public float GetQuantity(string name, IIfcProductRoot productsRoot, Apex.Plan.View planView)
		{
			WideMatrix43 modelToWorld = (productsRoot as IfcQuickLoad).modelMetaData.ModelToWorld;
			APIQuantity quantity = NonZeroQuantities(productsRoot, modelToWorld, planView)
				.Where(q => q.name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
				.FirstOrDefault();
			if (quantity == null)
			{
				return 0;
			}
			return quantity.value;
		}
		/// <summary>
		/// Passes no product root, so IFC-supplied named quantities are not searched.
		/// </summary>
		public float GetQuantity(string name, in WideMatrix43 modelToWorld, Apex.Plan.View planView)
		{
			APIQuantity quantity = NonZeroQuantities(null, modelToWorld, planView)
				.Where(q => q.name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
				.FirstOrDefault();
			if (quantity == null)
			{
				return 0;
			}
			return quantity.value;
		}
		/// <summary>
		/// Copies the non-zero quantities into parallel arrays and returns their count;
		/// precalculated marks IFC-supplied values.
		/// </summary>
		public int GetQuantities(out string[] names, out float[] values, out int[] dimensions, out bool[] precalculated, IIfcProductRoot productsRoot, Apex.Plan.View planView, in WideMatrix43 modelToWorld)
		{
			APIQuantity[] quantities = NonZeroQuantities(productsRoot, modelToWorld, planView).ToArray();
			int count = quantities.Length;
			names = new string[count];
			values = new float[count];
			dimensions = new int[count];
			precalculated = new bool[count];
			for (int i = 0; i < count; i++)
			{
				names[i] = quantities[i].name;
				values[i] = quantities[i].value;
				dimensions[i] = quantities[i].dimension;
				precalculated[i] = quantities[i].ifcSupplied;
			}
			return count;
		}
		public int CountQuantities(IIfcProductRoot productsRoot, Apex.Plan.View planView)
		{
			WideMatrix43 modelToWorld = (productsRoot as IfcQuickLoad).modelMetaData.ModelToWorld;
			return NonZeroQuantities(productsRoot, modelToWorld, planView).Count();
		}
		/// <summary>
		/// Concatenates volumes, areas, lengths, angles and every named quantity, then drops zero
		/// values. The first three are asked for no named quantities, because NamedQuantities(0,
		/// ...) adds all of them once at the end.
		/// </summary>
		private IEnumerable<APIQuantity> NonZeroQuantities(IIfcProductRoot productsRoot, WideMatrix43 modelToWorld, Apex.Plan.View planView)
		{
			return VolumeQuantities(null, false)
				.Concat(AreaQuantities(productsRoot, false))
				.Concat(LengthQuantities(productsRoot, modelToWorld, planView, false))
				.Concat(AngleQuantities(productsRoot))
				.Concat(NamedQuantities(0, productsRoot))
				.Where(q => q.value != 0);
		}
		/// <summary>
		/// Dimension codes used throughout: 1 length, 2 area, 3 volume, 4 angle.
		/// </summary>
		private IEnumerable<APIQuantity> VolumeQuantities(IIfcProductRoot productsRoot, bool namedQuantities = true)
		{
			yield return new APIQuantity(Volume_Net, NetVolume, 3);
			yield return new APIQuantity(Volume_Gross, GrossVolume, 3);
			yield return new APIQuantity(Volume_Interior, InteriorVolume, 3);
			if (namedQuantities && productsRoot != null)
			{
				foreach (APIQuantity quantity in NamedQuantities(3, productsRoot))
				{
					yield return quantity;
				}
			}
		}
		private IEnumerable<APIQuantity> AreaQuantities(IIfcProductRoot productsRoot, bool namedQuantities = true)
		{
			yield return new APIQuantity(Area_NetHoriz, HorizontalNetArea, 2);
			yield return new APIQuantity(Area_OpeningsHoriz, HorizontalOpeningsArea, 2);
			yield return new APIQuantity(Area_GrossHoriz, HorizontalGrossArea, 2);
			yield return new APIQuantity(Area_NetForward, ForwardNetArea, 2);
			yield return new APIQuantity(Area_OpeningsForward, ForwardOpeningsArea, 2);
			yield return new APIQuantity(Area_GrossForward, ForwardGrossArea, 2);
			yield return new APIQuantity(Area_GrossSkin, GrossSkinArea, 2);
			yield return new APIQuantity(Area_NetSkin, NetSkinArea, 2);
			yield return new APIQuantity(Area_Roof, RoofArea, 2);
			if (namedQuantities && productsRoot != null)
			{
				foreach (APIQuantity quantity in NamedQuantities(2, productsRoot))
				{
					yield return quantity;
				}
			}
		}
		private IEnumerable<APIQuantity> LengthQuantities(IIfcProductRoot productsRoot, WideMatrix43 modelToWorld, Apex.Plan.View planView, bool namedQuantities = true)
		{
			yield return new APIQuantity(Length_PerimeterHoriz, HorizontalPerimeter, 1);
			yield return new APIQuantity(Length_OpeningsPerimeterHoriz, HorizontalOpeningsPerimeter, 1);
			yield return new APIQuantity(Length_PerimeterForward, ForwardPerimeter, 1);
			yield return new APIQuantity(Length_OpeningsPerimeterForward, ForwardOpeningsPerimeter, 1);
			// The horizontal box lengths come from ChooseBoundingBoxLengths, so index 0 is the
			// longer plan side, 1 the height and 2 the shorter plan side.
			yield return new APIQuantity(Length_BoundingWidthHoriz, horizOBBLengths[0], 1);
			yield return new APIQuantity(Length_BoundingHeightVertical, horizOBBLengths[1], 1);
			yield return new APIQuantity(Length_BoundingDepthHoriz, horizOBBLengths[2], 1);
			yield return new APIQuantity(Length_BoundingWidthForward, forwardOBBLengths[0], 1);
			yield return new APIQuantity(Length_BoundingHeightForward, forwardOBBLengths[1], 1);
			yield return new APIQuantity(Length_BoundingDepthForward, forwardOBBLengths[2], 1);
			if (HasModelBBox)
			{
				WideVector3 relative, min, max;
				CookModelBBoxQuantities(modelToWorld, planView, out relative, out min, out max);
				// Each model box value is rounded to three decimals. min.Y is reported as the top
				// and max.Y as the bottom.
				yield return new APIQuantity(Length_MinHorizontal1, (float)Round(min.X, 3), 1);
				yield return new APIQuantity(Length_MaxHorizontal1, (float)Round(max.X, 3), 1);
				yield return new APIQuantity(Length_MinHorizontal2, (float)Round(min.Z, 3), 1);
				yield return new APIQuantity(Length_MaxHorizontal2, (float)Round(max.Z, 3), 1);
				yield return new APIQuantity(Length_TopHeight, (float)Round(min.Y, 3), 1);
				yield return new APIQuantity(Length_BottomHeight, (float)Round(max.Y, 3), 1);
				yield return new APIQuantity(Length_RelativeHorizontal1, (float)Round(relative.X, 3), 1);
				yield return new APIQuantity(Length_RelativeHorizontal2, (float)Round(relative.Z, 3), 1);
				yield return new APIQuantity(Length_RelativeHeight, (float)Round(relative.Y, 3), 1);
			}
			if (namedQuantities && productsRoot != null)
			{
				foreach (APIQuantity quantity in NamedQuantities(1, productsRoot))
				{
					yield return quantity;
				}
			}
		}
		/// <summary>
		/// Transforms the storey-relative position with the model-to-world matrix, and the model
		/// box into world bounds. With a plan view, both bounds go through WorldToFlippedSolar and
		/// the relative height is negated.
		/// </summary>
		private void CookModelBBoxQuantities(in WideMatrix43 modelToWorld, Apex.Plan.View planView, out WideVector3 relativeVectorWorld, out WideVector3 min, out WideVector3 max)
		{
			WideMatrix43 transform = modelToWorld;
			relativeVectorWorld = transform.TransformNorm(RelativePos.Wide);
			WideRange3 bounds = bboxModel.Wide.BoundsOfOBB(modelToWorld);
			min = bounds.Min;
			max = bounds.Max;
			if (planView != null)
			{
				double x, y, z;
				planView.WorldToFlippedSolar(min, out x, out y, out z);
				min = new WideVector3(x, y, z);
				planView.WorldToFlippedSolar(max, out x, out y, out z);
				max = new WideVector3(x, y, z);
				relativeVectorWorld.Y = -relativeVectorWorld.Y;
			}
		}
		/// <summary>
		/// Names the roof angles Roof Angle, Roof Angle(2), Roof Angle(3) and so on, then adds the
		/// average whenever the roof bit is set, even when it is 0.
		/// </summary>
		private IEnumerable<APIQuantity> AngleQuantities(IIfcProductRoot productsRoot)
		{
			if (roofAngles != null)
			{
				for (int i = 0; i < roofAngles.Length; i++)
				{
					string name = i == 0 ? Angle_Roof : string.Format("{0}({1})", Angle_Roof, i + 1);
					yield return new APIQuantity(name, RoofAngles[i], 4);
				}
			}
			if ((statsFlags & (uint)QuantityFlags.RoofAreaAndAngle) > 0)
			{
				yield return new APIQuantity(Angle_RoofAverage, AverageRoofAngle, 4);
			}
		}
		/// <summary>
		/// Resolves each stored index through the product root's definitions, skipping indices the
		/// table does not know; dimension 0 matches every dimension. Nothing is returned unless
		/// both the local array and the root's table exist.
		/// </summary>
		private IEnumerable<APIQuantity> NamedQuantities(int dimension, IIfcProductRoot productsRoot)
		{
			if (namedQuantities == null || productsRoot?.NamedQuantities == null)
			{
				yield break;
			}
			foreach (IndexedNamedQuantity quantity in namedQuantities)
			{
				string name;
				int quantityDimension;
				if (productsRoot.NamedQuantities.Get(quantity.index, out name, out quantityDimension)
					&& (dimension == 0 || quantityDimension == dimension))
				{
					yield return new APIQuantity(name, quantity.value, (byte)quantityDimension, true);
				}
			}
		}
		internal string VolumesString(IIfcProductRoot productsRoot)
		{
			return NonZeroQuantitiesString(VolumeQuantities(productsRoot, true));
		}
		internal string AreasString(IIfcProductRoot productsRoot)
		{
			return NonZeroQuantitiesString(AreaQuantities(productsRoot, true));
		}
		internal string LengthsString(IIfcProductRoot productsRoot, Apex.Plan.View planView)
		{
			WideMatrix43 modelToWorld = (productsRoot as IfcQuickLoad).modelMetaData.ModelToWorld;
			return NonZeroQuantitiesString(LengthQuantities(productsRoot, modelToWorld, planView, true));
		}
		/// <summary>
		/// Unlike the other string methods, this one keeps zero values.
		/// </summary>
		internal string AnglesString(IIfcProductRoot productsRoot)
		{
			return string.Join("\r\n", AngleQuantities(productsRoot));
		}
		/// <summary>
		/// One quantity per line, formatted by APIQuantity.ToString and joined with CR LF.
		/// </summary>
		private static string NonZeroQuantitiesString(IEnumerable<APIQuantity> quantities)
		{
			return string.Join("\r\n", quantities.Where(q => q.value != 0));
		}
		/// <summary>
		/// Reports only the representation flag, for example "From Rep True".
		/// </summary>
		public override string ToString()
		{
			return "From Rep " + FromIfcRepresentation;
		}
		/// <summary>
		/// Collects the element's IFC quantity sets (IFC2x3 or IFC4) into local indexed values,
		/// registering each name and dimension in the product root's shared table, which is created
		/// on first use. Area quantities get dimension 2, volume quantities 3, and every other
		/// simple quantity 1. The local array is replaced, not merged.
		/// </summary>
		public void InitNamedQuantitiesFromProduct(IIfcProduct product)
		{
			IIfcProductRoot productsRoot = (product as IfcNode).GetAncestral<Apex.Document>().LocateFileProducts();
			if (productsRoot.NamedQuantities == null)
			{
				productsRoot.NamedQuantities = new NamedQuantityDefinitions();
			}
			NamedQuantityDefinitions quantitiesMentioned = productsRoot.NamedQuantities;
			List<IndexedNamedQuantity> usedLocally = new List<IndexedNamedQuantity>();
			Action<string, double, int> addQuantity = (name, value, dimension) =>
			{
				int index = quantitiesMentioned.Find(name, dimension, true);
				usedLocally.Add(new IndexedNamedQuantity { index = (byte)index, value = (float)value });
			};
			IFC2x3.IfcElement element2x3 = product as IFC2x3.IfcElement;
			if (element2x3 != null)
			{
				IFC2x3.IfcElementQuantity elementQuantity = element2x3.ElementQuantity;
				if (elementQuantity != null)
				{
					foreach (IFC2x3.IfcPhysicalSimpleQuantity quantity in elementQuantity.Quantities.OfType<IFC2x3.IfcPhysicalSimpleQuantity>())
					{
						int dimension = 1;
						if (quantity is IFC2x3.IfcQuantityArea)
						{
							dimension = 2;
						}
						if (quantity is IFC2x3.IfcQuantityVolume)
						{
							dimension = 3;
						}
						addQuantity(quantity.Name, quantity.ScaledValue, dimension);
					}
				}
			}
			IFC4.IfcElement element4 = product as IFC4.IfcElement;
			if (element4 != null)
			{
				IFC4.IfcElementQuantity elementQuantity = element4.ElementQuantity;
				if (elementQuantity != null)
				{
					foreach (IFC4.IfcPhysicalSimpleQuantity quantity in elementQuantity.Quantities.OfType<IFC4.IfcPhysicalSimpleQuantity>())
					{
						int dimension = 1;
						if (quantity is IFC4.IfcQuantityArea)
						{
							dimension = 2;
						}
						if (quantity is IFC4.IfcQuantityVolume)
						{
							dimension = 3;
						}
						addQuantity(quantity.Name, quantity.ScaledValue, dimension);
					}
				}
			}
			namedQuantities = usedLocally.ToArray();
		}
		/// <summary>
		/// Builds a fresh stats value with the named quantities and the representation flag. When
		/// gross stats are requested, it cleans the world-space mesh and stores the gross skin area
		/// and gross volume. If skipPre is set or the geometry has no indices, it returns early
		/// with only those first values.
		/// </summary>
		public static IfcPreAndPostStats GeneratePreCSGTakeOffStats(IIfcProduct product, Apex.Geometry fullGeom, RenderContext context, bool fromRepresentation, in WideMatrix43 o2w, StatsOptions statsOptions, ClassID statsID)
		{
			IfcPreAndPostStats stats = new IfcPreAndPostStats();
			stats.InitNamedQuantitiesFromProduct(product);
			stats.FromIfcRepresentation = fromRepresentation;
			if (skipPre)
			{
				return stats;
			}
			IDC traceDC = context.DDC.dc;
			fullGeom.GetIndicesAndVertices(out List<uint> inds, out List<WideVector3> objectVerts);
			if (inds.Count < 1)
			{
				return stats;
			}
			WideMatrix43 transform = o2w;
			List<WideVector3> worldVerts = transform.TransformCoords(objectVerts);
			if (statsOptions.Generating(StatsArea.Gross))
			{
				SanitizeGeometry(ref inds, worldVerts, traceDC, true, statsOptions);
				statsOptions.Time(StatsArea.Gross, true);
				stats.GrossSkinArea = (float)GetSkinArea(inds, worldVerts);
				double linearScale = 1 / context.RootScale;
				double volumeScale = linearScale * linearScale * linearScale;
				stats.CalculateVolumes(inds, worldVerts, context, volumeScale);
				statsOptions.Time(StatsArea.Gross, false);
			}
			return stats;
		}
		/// <summary>
		/// Computes net stats without the horizontal or forward silhouettes, and returns at once
		/// when skipPost is set.
		/// </summary>
		public void GeneratePostCSGTakeOffStats(IIfcProduct product, MeshEmitter emitter, RenderContext context, in WideMatrix43 o2w, StatsOptions statsOptions, ClassID statsID)
		{
			if (skipPost)
			{
				return;
			}
			GenerateStubOnlyTakeOffStats(product as IfcNode, emitter.Indexes, emitter.Vertices, context, o2w, statsOptions, statsID, false, false);
		}
		/// <summary>
		/// Empty body; passing it as a draw callback draws nothing.
		/// </summary>
		internal static void DrawLoop(LoopOnFace loop)
		{
		}
		/// <summary>
		/// Transforms the object-space vertices to world space and passes them on, with the node as
		/// the stats holder.
		/// </summary>
		internal void GenerateStubOnlyTakeOffStats(IfcNode node, List<uint> inds, List<WideVector3> objectVerts, RenderContext context, in WideMatrix43 o2w, StatsOptions options, ClassID statsID, bool horizontalSilhouette = true, bool forwardSilhouette = true)
		{
			WideMatrix43 transform = o2w;
			List<WideVector3> worldVerts = transform.TransformCoords(objectVerts);
			GenerateStubOnlyTakeOffStats(node as IHasStats, inds, worldVerts, context, o2w, options, statsID, horizontalSilhouette, forwardSilhouette);
		}
		/// <summary>
		/// Returns a stub's extra rotation, otherwise a product's internal rotation resolved for
		/// the context, otherwise the identity.
		/// </summary>
		internal static WideMatrix43 GetExtraRotation(RenderContext context, IHasStats statsHaver)
		{
			IfcStub stub = statsHaver as IfcStub;
			if (stub != null)
			{
				return stub.ExtraRotationTransform.Wide;
			}
			IIfcProduct product = statsHaver as IIfcProduct;
			if (product != null)
			{
				IIfcInternalRotation rotation = product.GetInternalRotation();
				if (rotation != null)
				{
					return rotation.Transform(context);
				}
			}
			return WideMatrix43.Identity;
		}
		/// <summary>
		/// A name, value and dimension code, plus whether the value came from the IFC file.
		/// </summary>
		public class APIQuantity
		{
			public string name { get; private set; }
			public float value { get; private set; }
			public byte dimension { get; private set; }
			public bool ifcSupplied { get; private set; }
			public APIQuantity(string name, float value, byte dimension, bool ifcPassthrough = false)
			{
				this.name = name;
				this.value = value;
				this.dimension = dimension;
				ifcSupplied = ifcPassthrough;
			}
			public override string ToString()
			{
				return ToStringBuilder().ToString();
			}
			/// <summary>
			/// Formats as name, space, value and unit. IFC-supplied names are quoted, and the unit
			/// is ° for dimension 4, m³ for 3, m² for 2 and m otherwise. Example: "Net Volume
			/// 2.5m³".
			/// </summary>
			public StringBuilder ToStringBuilder()
			{
				StringBuilder builder = new StringBuilder();
				if (ifcSupplied)
				{
					builder.Append('"').Append(name).Append('"');
				}
				else
				{
					builder.Append(name);
				}
				builder.Append(' ').Append(value).Append(dimension == 4 ? "°" : dimension == 3 ? "m³" : dimension == 2 ? "m²" : "m");
				return builder;
			}
		}
		/// <summary>
		/// Plain holder for a set of faces with their area and normal.
		/// </summary>
		private class MeshRegion
		{
			public List<int> Faces { get; set; }
			public double Area { get; set; }
			public WideVector3 Normal { get; set; }
		}
	}
}
