#pragma warning disable 1591

namespace MiviVan.IFC2x3
{
	using System;
	using System.Collections.Generic;
	
	using System.Linq;
	using Apex;

	using MiviVan;

		///
    /// <summary>
    /// An arc-, circle- or ellipse-shaped profile.
    /// </summary>
    ///
		[ApexResource(Apex.ClassID.IfcCircleProfileDef)]
    public class IfcCircleProfileDef : IfcParameterizedProfileDef
    {
            public const string TypeName = "IFCCIRCLEPROFILEDEF";
		private double radius ;
    /// <summary>
	/// Radius or major- and minor radii of the arc or circle, respectively.
	/// </summary>
	[ApexResource(320)]
	public double Radius {
		get {
			return radius;
		}
	}

    public override bool IsSmooth {
      get {
        return true;
      }
    }
			
				public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
				{
					base.AssignAttributes (parent, context, compress); // Fill in supertype attributes
					// Assign each attribute from this class
					this.radius = IfcNode.GetDouble(this, 3, 1.0);
					// Collapse sub-nodes if we are required to do so
					if (compress)
					{
						CompressSubNodes(this);
					}
				}

        public override void Serialize(Archive ar) {
        	base.Serialize(ar);
					ar.SerializeExFloat(ref this.radius);
        }

      /// <summary>
      /// Scale factor that makes a regular polygon inscribed in a circle have the same area as the
      /// circle. Each of the sides triangles has area sin(2π/sides)/2 on a unit radius, and the
      /// square root turns the area ratio into a radius ratio. For sides = 4 the polygon area is 2,
      /// so the factor is sqrt(π/2) ≈ 1.2533.
      /// </summary>
      internal static double InflatePoly(int sides) {
        // Area of the unit circle. Radius 1 is used throughout, so the result is a pure ratio that
        // does not depend on the real radius.
        var circleArea = System.Math.PI;
        // Area of one triangle between the centre and two neighbouring vertices: ½·r²·sin(central
        // angle) with r = 1. sides must be at least 3 here, or the area is zero or negative and
        // the square root is meaningless.
        var triangleArea = System.Math.Sin(2 * System.Math.PI / sides) * 0.5;
        var polygonArea = sides * triangleArea;
        return System.Math.Sqrt(circleArea / polygonArea);
      }

      /// <summary>
      /// Builds a flat triangle mesh for an ellipse (a circle when both radii are equal) in the
      /// profile plane, already moved into place by transform. Both radii are scaled by
      /// InflatePoly, so the faceted outline keeps the area of the true ellipse rather than
      /// shrinking inside it.
      /// </summary>
      internal static FlatTriangleSoup DefineEllipseCrossSection(DDC ddc, in WideMatrix43 transform, double radius1, double radius2) {
        // The point count depends on the full turn and the larger radius, so bigger ellipses get
        // more points. The last point is at angle 2π and so lies on the first point.
        var pointCount = IfcConic.PointCount(2 * System.Math.PI, System.Math.Max(radius1, radius2));
        // The first point is repeated at the end, so there is one segment fewer than there are
        // points.
        var segments = pointCount - 1;
        var angleStep = 2 * System.Math.PI / segments;
        var inflate = InflatePoly(segments);
        radius1 *= inflate;
        radius2 *= inflate;
        var points = new WideVector3[pointCount];
        var mesh = new FlatTriangleSoup(false, pointCount + 1);
        for (var index = 0; index < pointCount; index++) {
          var angle = angleStep * index;
          // Y is negated, so the points run clockwise in the local plane.
          var local = new WideVector2(System.Math.Cos(angle) * radius1, -System.Math.Sin(angle) * radius2);
          points[index] = transform.TransformCoord(local);
        }
        // Marks points that have already been passed to the mesh as a start or middle corner. Only
        // the first such use passes true as the second argument of AddVertex.
        var bits = new System.Collections.BitArray(pointCount);
        // Triangulates the outline level by level. step doubles on every pass (1, 2, 4, …), and
        // each pass joins every second point left over from the pass before. With pointCount = 5
        // the passes give (0,1,2) and (2,3,4), then (0,2,4). The pass with step 4 yields nothing.
        for (var step = 1; step < pointCount; step <<= 1) {
          for (var first = 0; first + step < pointCount; first += step + step) {
            var start = first;
            var middle = first + step;
            var end = first + step + step;
            // The last triangle of a pass may run past the end of the array. It then closes back
            // onto point 0.
            if (end >= pointCount) {
              // When even the first triangle of a pass would wrap, that pass has only one span
              // left. Wrapping there would give a triangle whose end and start are both point 0,
              // so the pass is skipped.
              if (first is 0) {
                continue;
              }
              end = 0;
            }
            mesh.AddVertex(in points[start], !bits[start], false);
            mesh.AddVertex(in points[middle], !bits[middle], false);
            // The end corner never passes true. It becomes a start or middle corner in a later
            // triangle or pass, and is marked there.
            mesh.AddVertex(in points[end], false, false);
            bits[start] = bits[middle] = true;
          }
        }
        return mesh;
      }
      /// <summary>
      /// A circle is an ellipse with equal radii. Its position comes from the profile's own
      /// placement.
      /// </summary>
      internal override FlatTriangleSoup DefineCrossSection(RenderContext context) {
        var ddc = context.DDC;
        var matrix = Transform(context);
        return DefineEllipseCrossSection(ddc, matrix, Radius, Radius);
      }
    }
    ///
    /// <summary>
    /// A surface model built from sets of connected faces.
    /// </summary>
		[ApexResource(Apex.ClassID.IfcFaceBasedSurfaceModel)]
    public class IfcFaceBasedSurfaceModel : IfcGeometricRepresentationItem
    {
            public const string TypeName = "IFCFACEBASEDSURFACEMODEL";
    /// <summary>
	/// Set of connected faces.
	/// </summary>
	[ApexResource(301)]
	public IfcConnectedFaceSet[] FbsmFaces {
		get {
			// Reads the face sets from the flattened children on each call, so every access builds
			// a new array.
			return this.FlatChilds<IfcConnectedFaceSet>().ToArray();
		}
	}
			
        /// <summary>
        /// Only the connected face sets are collapsed. The base attributes are not assigned here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
		        CompressSubNodes(this, ChildsForCompression<IfcConnectedFaceSet>());
	        }

		/// <summary>
		/// Nothing is drawn here. Geometry for display comes through BuildFaceList.
		/// </summary>
		protected override void Render(RenderContext context) { }

    public override object OnMouse(PickInfo pick, MouseChord chord) {
      return ReactToPick(pick, chord);
    }

    /// <summary>
    /// Colours cascade from the outside in. A face uses its own diffuse colour, or failing that its
    /// face set's colour, or failing that the colour passed in. All faces end up in one geometry
    /// object.
    /// </summary>
    internal static Apex.Geometry BuildFaceList(IEnumerable<IfcConnectedFaceSet> sets, RenderContext context, uint colour) {
			var mesh = new Apex.Geometry();
			foreach (var s in sets) {
				var sdf = s.DiffuseOr(colour);
				foreach (var f in s.CfsFaces) {
					var cc = f.DiffuseOr(sdf);
					f.AppendPointsTo(context, mesh, cc);
				}
			}
			return mesh;
		}
		/// <summary>
    /// For viewer.
    /// </summary>
    public override Apex.Geometry BuildFaceList(uint representationDiffuse, RenderContext context) {
			// This model's own colour overrides the representation colour before it is handed down
			// to the face sets.
			return BuildFaceList(FbsmFaces, context, DiffuseOr(representationDiffuse));
		}
	}

    ///
    /// <summary>
    /// Part of the 3D EXPRESS visible types: A boundary representation of a 3D solid (its volume, shell or skin) that is geometrically closed, orientable, always 2-manifold and provides information concerning all the faces of the polyhedron (faces).
    /// </summary>
    /// <remarks>
    /// A faceted BREP is a manifold brep that has faces determined by polygons  (IfcPolyLoop) that represent the boundaries of all the faces and the edges of the boundaries.
    /// </remarks>
		[ApexResource(Apex.ClassID.IfcFacetedBrep)]
    internal class IfcFacetedBrep : IfcManifoldSolidBrep
    {
            public const string TypeName = "IFCFACETEDBREP";
    }
    ///
    /// <summary>
    /// Base class for all profile definitions that are defined by user-specific values.
    /// </summary>
    ///
		public abstract class IfcParameterizedProfileDef : IfcProfileDef
    { 
		/// <summary>
		/// Position of the 2D curve and its parent element within the coordinate system of that parent - when given. It always comprises a cartesian point (setting the location); the direction attributes are mandatory for three-dimensional space.
		/// </summary>
        [ApexResource(310)]
        public IfcAxis2Placement2D Position {
            get {
                return IfcNode.GetChild<IfcAxis2Placement2D>(this);
            }
        }

				/// <summary>
				/// Cached placement matrix. It stays null until the first call to Transform.
				/// </summary>
				protected System.Nullable<Apex.WideMatrix43> transform;

				/// <summary>
				/// Computes the placement once per profile and keeps it. Later calls return the
				/// first result whatever context they pass, so the cache must be cleared if
				/// Position changes. A missing Position gives the identity matrix.
				/// </summary>
				public Apex.WideMatrix43 Transform(RenderContext context) {
					if (transform is null) {
						transform = Position?.Transform(context) ?? Apex.WideMatrix43.Identity;
					}
					return transform.Value;
				}
    }
    ///
    /// <summary>
    /// A product representation that defines the shape of a product.
    /// From IFC2x3 onwards, it provides an inverse relationship to the IfcSpaceBoundary class.
    /// </summary>
    ///
			[ApexResource(Apex.ClassID.IfcProductDefinitionShape)]
    public class IfcProductDefinitionShape : IfcProductRepresentation, IIfcProductDefinitionShape
    {
            public const string TypeName = "IFCPRODUCTDEFINITIONSHAPE";
    }
    ///
    /// <summary>
    /// Provides the 3D or 2D context for a sub context or target view.
    /// ====
    /// Target View
    /// Target view contexts typically contain one representation, e.g. the plan view of the building.Representation subcontexts of type "ModelView" are created by applications as needed to represent geometry in different representations.
    /// ====
    /// </summary>
		/// <remarks>
		/// Inherits all geometric representation context attributes.
		/// </remarks>
		[ApexResource(Apex.ClassID.IfcGeometricRepresentationSubContext)]
    public class IfcGeometricRepresentationSubContext : IfcGeometricRepresentationContext
    {
            public const string TypeName = "IFCGEOMETRICREPRESENTATIONSUBCONTEXT";
    /// <summary>
	/// The geometric description context of type IfcGeometricRepresentationContext that has been specialized by this geometric description sub context.
	/// </summary>
	[ApexResource(321)]
	public IfcGeometricRepresentationContext ParentContext {
		get {
			return IfcNode.GetChild<IfcGeometricRepresentationContext>(this);
		}
	}
    /// <summary>
	/// The scale to which the geometric representation shall be drawn.Typical values are "1:50" in scale or the inverse values, "50.0", or "0.02".
	/// </summary>
	[ApexResource(322)]
	public double? TargetScale {
		get {
			return this.targetScale;
		}
	}
    /// <summary>
	/// The view type that shall be shown in this representation context.This can be a list of: GRAPH_VIEW, SKETCH_VIEW, MODEL_VIEW, PLAN_VIEW, REFLECTED_PLAN_VIEW, SECTION_VIEW, ELEVATION_VIEW, USERDEFINED.The user-defined view is to be specified by UserDefinedTargetView.
	/// </summary>
	[ApexResource(323)]
	public IfcGeometricProjectionEnum TargetView {
		get {
			return (IfcGeometricProjectionEnum)this.geometricProjection;
		}
	}
    /// <summary>
	/// Definition of the view type (only if "USERDEFINED" is choosen in TargetView).
	/// </summary>
	[ApexResource(324)]
	public string UserDefinedTargetView {
		get {
			return this.userDefinedTargetView;
		}
	}
			
				public override System.Type[] ParentTypes {
					get {
						return new System.Type[] {
							typeof(MiviVan.IFC2x3.IfcProject), 
							typeof(MiviVan.IFC2x3.IfcGeometricRepresentationContext), 
						};
					}
				}
		private sbyte geometricProjection ;
        private double? targetScale ;
        private string userDefinedTargetView ;
			
				public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
				{
					// Compression is switched off for the base call. This class compresses after
					// it has read its own attributes, so sub-nodes are never collapsed before
					// attributes 7 to 9 are read.
					base.AssignAttributes (parent, context, false);  
					// Assign each attribute from this class
					this.targetScale = IfcNode.GetOptionalDouble(this, 7);
					this.geometricProjection = IfcNode.GetEnum<IfcGeometricProjectionEnum>(this, 8);
					// A missing user-defined view is read as the default value given here, not as
					// null.
					this.userDefinedTargetView = IfcNode.GetOptionalValue(this, 9, ""); 
					// Collapse sub-nodes if we are required to do so
					if (compress)
					{
						CompressSubNodes(this);
					}
				}

        /// <summary>
        /// Order of the fields must stay the same for storing and loading, because the archive is
        /// read back in the order it was written.
        /// </summary>
        public override void Serialize(Archive ar) {
        	base.Serialize(ar);
			ar.Serialize(ref this.geometricProjection); 
			ar.SerializeExFloat(ref this.targetScale);
			ar.Serialize(ref this.userDefinedTargetView); 
        }
    }
    ///
    /// <summary>
    /// The placement of an object is defined through, potentially recursive, relative placements.
    /// ====
    /// Object Placement
    /// The local placement is a local coordinate system to be used to establish the global location of elements.
    /// ====
    /// </summary>
    ///
		[ApexResource(Apex.ClassID.IfcLocalPlacement)]
    public class IfcLocalPlacement : IfcObjectPlacement
    {
            public const string TypeName = "IFCLOCALPLACEMENT";
    /// <summary>
	/// The relative placement to which the local placement is with respect.
	/// Recalculation of combined relative placements is required when this attribute is modified because the last known values are cached otherwise.
	/// </summary>
	[ApexResource(301)]
	public IfcObjectPlacement PlacementRelTo {
		get {
			return IfcNode.GetOptionalChild<IfcObjectPlacement>(this);
		}
	}
    /// <summary>
	/// The relative placement defined by the coordinate system between the related object and its relative placement.
	/// </summary>
	[ApexResource(302)]
	public IfcPlacement RelativePlacement {
		get {
			return IfcNode.GetChild<IfcPlacement>(this);
		}
	}

	/// <summary>
	/// Cache state for the combined placement. It is kept out of the serialize test and is not
	/// written by Serialize.
	/// </summary>
	[DontSerializeTest] bool transformCalculated;
	[DontSerializeTest] Apex.WideMatrix43 cumulativeTransform;
			
				public override System.Type[] ParentTypes {
					get {
						return parentTypes;
					}
				}
				private static System.Type[] parentTypes = new System.Type[] { typeof(MiviVan.IFC2x3.IfcProduct), };


        /// <summary>
        /// The base attributes are not assigned here. Only the sub-nodes are collapsed, and always,
        /// whatever compress says.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
		      CompressSubNodes(this);
	      }

		/// <summary>
		/// The relative placement, then the placement it is relative to, in the model's own units.
		/// </summary>
		public override Apex.WideMatrix43 UncachedCumulativeTransform(RenderContext context) {
			var relative = RelativePlacement?.Transform(context) ?? Apex.WideMatrix43.Identity;
			return relative.Then(PlacementRelTo?.UncachedCumulativeTransform(context) ?? Apex.WideMatrix43.Identity);
		}

		/// <summary>
		/// The combined placement followed by the context's root transform, worked out once.
		/// </summary>
		public override Apex.WideMatrix43 CumulativeTransform(RenderContext context) {
			if (!transformCalculated) {
				cumulativeTransform = UncachedCumulativeTransform(context).Then(context.RootTransform);
				transformCalculated = true;
			}
			return cumulativeTransform;
		}

		/// <summary>
		/// Shows the relative placement, followed by the parent placement when there is one.
		/// </summary>
		public override string ToString() {
      var text = base.ToString();
			if (PlacementRelTo is null)
				return text + "=" + (RelativePlacement?.ToString());
			else
				return text + "=[" + (RelativePlacement?.ToString() + " rel to " + PlacementRelTo?.ToString()) + "]";
		}
				
    }
    ///
    /// <summary>
    /// This class is similar to IfcCartesianTransformationOperator3D but differs in the scaling of the axes. 
    /// </summary>
    /// 
    /// <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    ///  A Cartesian transformation allows for different scale factors per axis. It is assumed that the X axis of the original coordinate system will be scaled by the factor Scale and the Y axis by the factor Scale2 and the Z axis by the factor Scale3.
    /// <img src="IFC2X3_TC1_EXAMPLE_F_31.GIF"/>
    /// 
    /// 		</item>
    /// 	</list>
    /// </remarks>
    [ApexResource(Apex.ClassID.IfcCartesianTransformationOperator3DnonUniform)]
    public class IfcCartesianTransformationOperator3DnonUniform : IfcCartesianTransformationOperator3D
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR3DNONUNIFORM";
        private double scale2 ;
        /// <summary>
	/// The factor for scaling along the second axis.
	/// </summary>
	[ApexResource(320)]
	public override double Scale2 {
		get {
			return scale2;
		}
	}
        private double scale3 ;
        /// <summary>
	/// The factor for scaling the third axis.
	/// </summary>
	[ApexResource(321)]
	public override double Scale3 {
		get {
			return scale3;
		}
	}
			
        /// <summary>
        /// Compression is switched off for the base call, and this class never compresses
        /// afterwards either.
        /// </summary>
        public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
        {
            base.AssignAttributes (parent, context, false);  
            // Assign each attribute from this class
            this.scale2 = IfcNode.GetDouble(this, 5, 1.0);
            this.scale3 = IfcNode.GetDouble(this, 6, 1.0);
        }

        /// <summary>
        /// The fields are written after the base fields and in this order. Loading depends on the
        /// same order.
        /// </summary>
        public override void Serialize(Archive ar) {
        	base.Serialize(ar);
		ar.SerializeExFloat(ref this.scale2);
				ar.SerializeExFloat(ref this.scale3);
        }
    }
    /// <summary>
    /// This class defines the operator to transform between two Cartesian 3-space coordinate systems with possibly different scaling of the axes. If no scaling differences are included (i.e. the optional attribute Scale2 is NULL), the direction attributes of type IfcDirection are extended to the Z-axis orthogonal to the plane of the X- and Y-axis.
    /// </summary>
    /// 
    /// <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    ///  Cartesian transformation shall be used to transform points or directions from one Cartesian coordinate system into another. They also allow for different scale factors per axis. The exact scheme of the transformation depends either on whether the attribute Scale and Scale2 are given or whether the attributes Axis1 and Axis2 have been set.
    /// <br /><br/>
    /// <img src="IFC2X3_TC1_EXAMPLE_F_28.GIF"/>
    /// <br /><br/>
    /// <ul><li>Direction (0, 1, 0) is equivalent to direction (-0.5, 0.8660254, 0)</li>
    /// <li>Direction (-0.5, 0.8660254, 0) is equivalent to direction (0, -1, 0)</li></ul>
    /// 
    /// 		</item>
    /// 	</list>
    /// </remarks>
    [ApexResource(Apex.ClassID.IfcCartesianTransformationOperator3D)]
    public class IfcCartesianTransformationOperator3D : IfcCartesianTransformationOperator
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR3D";
        /// <summary>
	/// Optional third axis, if different to Z.
	/// </summary>
	[ApexResource(310)]
	public IfcDirection Axis3 {
		get {
			// Reads attribute 4 as an optional direction. A null value in the model gives null.
			return IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 4) as IfcDirection;
		}
	}
			
				/// <summary>
				/// Unlike the 2D and non-uniform subtypes, this passes the caller's compress flag
				/// straight to the base.
				/// </summary>
				public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
				{
					base.AssignAttributes (parent, context, compress); 
					IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 4);
				}
				
    }
    ///
    /// <summary>
    /// This class is similar to IfcCartesianTransformationOperator2D but differs in the scaling of the axes. 
    /// </summary>
    /// 
    /// <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    ///  A Cartesian transformation allows for different scale factors per axis. It is assumed that the X axis of the original coordinate system will be scaled by the factor Scale and the Y axis by the factor Scale2.
    /// <img src="IFC2X3_TC1_EXAMPLE_F_31.GIF"/>
    /// 
    /// 		</item>
    /// 	</list>
    /// </remarks>
    [ApexResource(Apex.ClassID.IfcCartesianTransformationOperator2DnonUniform)]
    public class IfcCartesianTransformationOperator2DnonUniform : IfcCartesianTransformationOperator2D
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR2DNONUNIFORM";
        private double scale2 ;
        /// <summary>
	/// The factor for scaling along the second axis.
	/// </summary>
	[ApexResource(310)]
	public override double Scale2 {
		get {
			return scale2;
		}
	}
		/// <summary>
		/// A 2D operator has no third axis, so Z keeps a factor of 1 whatever the other scales are.
		/// </summary>
		public override double Scale3 {
      get {
        return 1;
      }
    }
			
        public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
        {
            // Compression is off for the base call. It is done below, once scale2 has been read.
            base.AssignAttributes (parent, context, false);  
            // Assign each attribute from this class
            this.scale2 = IfcNode.GetDouble(this, 4, 1.0);
            // Collapse sub-nodes if we are required to do so
            if (compress)
            {
              // Compress only attributes that are set, to limit unfavourable size overhead
              var axis1 = Axis1;
              var axis2 = Axis2;
              if ((axis1 != null) && (axis2 != null)) {
                CompressSubNodes(this, new IfcNode[] { axis1, axis2 });
              } else if (axis1 != null) {
                CompressSubNodes(this, new IfcNode[] { axis1 });
              } else if (axis2 != null) {
                CompressSubNodes(this, new IfcNode[] { axis2 });
              } else {
                CompressSubNodes(this);
              }
            }
        }

        public override void Serialize(Archive ar) {
        	base.Serialize(ar);
		ar.SerializeExFloat(ref this.scale2);
        }
    }
    ///
    /// <summary>
    /// This class defines the operator to transform between two Cartesian 2-space coordinate systems with possibly different scaling of the axes.If no scaling differences are included(i.e.the optional attribute Scale2 is NULL), the direction attributes of type IfcDirection must not be given.
    /// </summary>
    /// 
    /// <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    ///  Cartesian transformation shall be used to transform points or directions from one Cartesian coordinate system into another. They also allow for different scale factors per axis. The exact scheme of the transformation depends either on whether the attribute Scale and Scale2 are given or whether the attributes Axis1 and Axis2 have been set.
    /// <br /><br/>
    /// <img src="IFC2X3_TC1_EXAMPLE_F_28.GIF"/>
    /// <br /><br/>
    /// <ul><li>Direction (0, 1) is equivalent to direction (-0.5, 0.8660254)</li>
    /// <li>Direction (-0.5, 0.8660254) is equivalent to direction (0, -1)</li></ul>
    /// 
    /// 		</item>
    /// 	</list>
    /// </remarks>
    [ApexResource(Apex.ClassID.IfcCartesianTransformationOperator2D)]
    public class IfcCartesianTransformationOperator2D : IfcCartesianTransformationOperator
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR2D";
			
        /// <summary>
        /// The base is called with the caller's compress flag. Compression then runs again here,
        /// restricted to the axes that are set.
        /// </summary>
        public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
        {
            base.AssignAttributes (parent, context, compress);  
            if (compress)
            {
              // Compress only attributes that are set, to limit unfavourable size overhead
              var axis1 = Axis1;
              var axis2 = Axis2;
              if ((axis1 != null) && (axis2 != null)) {
                CompressSubNodes(this, new IfcNode[] { axis1, axis2 });
              } else if (axis1 != null) {
                CompressSubNodes(this, new IfcNode[] { axis1 });
              } else if (axis2 != null) {
                CompressSubNodes(this, new IfcNode[] { axis2 });
              } else {
                CompressSubNodes(this);
              }
            }
        }
    }
    ///
    /// <summary>
    /// This class defines the operators to transform between two Cartesian coordinate systems with possibly different scaling of the axes. The type for the location (2D or 3D) is defined by the subtypes IfcCartesianTransformationOperator2D or IfcCartesianTransformationOperator3D only.
    /// ====
    /// Non-proportional scaling
    /// A Cartesian transformation allows for different scale factors per axis. It is assumed that the X axis of the original coordinate system may be scaled by a scaling factor, the Y axis by a (possibly different) scaling factor, and (in the 3D case) the Z axis by a third scaling factor.
    /// ====
    /// </summary>
    ///   <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    /// Cartesian transformation shall be used to transform points or directions from one Cartesian coordinate system into another. They also allow for different scale factors per axis.
    /// For example, defining a style with a mapping source IfcRepresentationMap in the ProductDefinitionShape for a window and using (mirrored) the map target for placing it twice for a symmetric window.
    /// </item>
    /// 	</list>
    /// </remarks>
    public abstract  partial class IfcCartesianTransformationOperator : IfcGeometricRepresentationItem
    {   
		/// <summary>
		/// Origin copied from the LocalOrigin child when attributes are assigned. It stays at zero
		/// when there is no such child.
		/// </summary>
		private Apex.WideVector3 localOrigin ;
		protected double scale ;
    /// <summary>
	/// The placement of the origin of the target coordinate system relative to the source coordinate system.
	/// </summary>
	[ApexResource(293)]
	public Apex.WideVector3 LocalOriginAsWideVector3 {
		get {
			return localOrigin;
		}
	}
  private IfcDirection axis1;    
    /// <summary>
	/// Direction along the X axis.
	/// ====
	/// Target View
	/// The directions need to be orthogonal.
	/// ====
	/// </summary>
	[ApexResource(301)]
	public IfcDirection Axis1 {
		get {
			return axis1;
		}
	}
    private IfcDirection axis2;    
    /// <summary>
	/// Direction along the Y axis.
	/// ====
	/// Target View
	/// The directions need to be orthogonal.
	/// ====
	/// </summary>
	[ApexResource(302)]
	public IfcDirection Axis2 {
		get {
			return axis2;
		}
	}
    /// <summary>
	/// LocalOrigin of the target system.
	/// </summary>
	[ApexResource(303)]
	public IfcCartesianPoint LocalOrigin {
		get {
			return GetChild<IfcCartesianPoint>();
		}
	}
    /// <summary>
	/// If not set, the default scale value is 1.0.
	/// </summary>
	[ApexResource(304)]
	public double Scale {
		get {
			return scale;
		}
	}
			
			public override System.Type[] ParentTypes {
				get {
					return parentTypes;
				}
			}
			private static System.Type[] parentTypes = new System.Type[] { typeof(MiviVan.IFC2x3.IfcMappedItem), };

        /// <summary>
        /// The base attributes are not assigned here. Scale falls back to 1.0 when attribute 3 is
        /// missing, and either axis may end up null.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {

          // Assign position
          if (LocalOrigin is not null) {
            localOrigin = LocalOrigin.ToWideVector3();
          }

          // Assign axes
          axis1 = IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 0) as IfcDirection;
          axis2 = IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 1) as IfcDirection;
          scale = IfcNode.GetDouble(this, 3, 1.0);
        }
		
    public override void Serialize(Apex.Archive ar) {
      base.Serialize(ar);
      localOrigin.Serialize(ar);
      ar.SerializeExFloat(ref scale);
      // Axes are stored only from archive version 55 on. Loading an older archive leaves both axes
      // null.
      if (ar.Version >= ApexVersion.V55) {
        ar.Serialize(ref axis1);
        ar.Serialize(ref axis2);
      }
    }

		public override string ToString() {
			return string.Format("{0}={1}", base.ToString(), Transform);
		}

		/// <summary>
		/// The operator as a matrix (see the IFC4 operator).
		/// </summary>
		public Apex.WideMatrix43 Transform => MiviVan.IFC4.IfcCartesianTransformationOperator.Matrix(axis1?.DirectionRatiosAsWideVector3,
			(this as IfcCartesianTransformationOperator3D)?.Axis3?.DirectionRatiosAsWideVector3, localOrigin, scale, Scale2, Scale3);

		/// <summary>
		/// Without a separate second factor the scaling is uniform, so Scale2 and Scale3 both
		/// repeat Scale. The non-uniform subtypes override them.
		/// </summary>
		public virtual double Scale2 {
			get {
				return scale;
			}
		}

		public virtual double Scale3 {
			get {
				return scale;
			}
		}
		
	}
    /// <summary>
    /// Base class for the placement of an object.
    /// </summary>
    public abstract class IfcObjectPlacement : IfcEntity
    {
		/// <summary>
		/// Transform of the object without accounting for recalculation of combined relative placements.
		/// </summary>
		public virtual Apex.WideMatrix43 UncachedCumulativeTransform(RenderContext context) {
			// Base placement with no parent contributes no transform of its own.
			return Apex.WideMatrix43.Identity;
		}

		/// <summary>
		/// Transform of the object including recalculation of combined relative placements.
		/// </summary>
		public virtual Apex.WideMatrix43 CumulativeTransform(RenderContext context) {
			// Without an override, a placement sits at the context's root transform.
			return context.RootTransform;
		} //	CumulativeTransform

		internal override SubBucket SubBucket {
			get {
				return SubBucket.Placements;
			}
		}
	}
    ///
    /// <summary>
    /// Explicit definition of a rectangle area including semantics.
    /// </summary>
    ///
			[ApexResource(Apex.ClassID.IfcRectangleProfileDef)]
    public class IfcRectangleProfileDef : IfcParameterizedProfileDef
    {
            public const string TypeName = "IFCRECTANGLEPROFILEDEF";
    /// <summary>
	/// Length measured along x-direction of the 2D position coordinate system of the rectangle.
	/// </summary>
	[ApexResource(330)]
	public double XDim {
		get {
			return xDim;
		}
	}
		private double xDim ;
    /// <summary>
	/// Length measured along y-direction of the 2D position coordinate system of the rectangle.
	/// </summary>
	[ApexResource(331)]
	public double YDim {
		get {
			return yDim;
		}
	}
		private double yDim ;
			
				public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
				{
					base.AssignAttributes (parent, context, false);  
					// Assign each attribute from this class
					this.xDim = IfcNode.GetDouble(this, 3, 0.0);
					this.yDim = IfcNode.GetDouble(this, 4, 0.0);
					// Collapse sub-nodes if we are required to do so
					if (compress)
					{
						CompressSubNodes(this);
					}
				}

        public override void Serialize(Archive ar) {
        	base.Serialize(ar);
		ar.SerializeExFloat(ref this.xDim); 
		ar.SerializeExFloat(ref this.yDim); 
        }

    /// <summary>
    /// Rectangle centred on the profile origin, with half sizes on each side. An XDim of 4 gives
    /// corners at x = ±2. The four corners are given as one contour and triangulated by the
    /// tessellator.
    /// </summary>
    internal override FlatTriangleSoup DefineCrossSection(RenderContext context) {
      var cx = XDim * 0.5;
      var cy = YDim * 0.5;
      var matrix = Transform(context);
      // The tessellation normal is the negated Z of the placement, which matches the corner order
      // below.
      var n = -matrix.ZDirection;
      var p = new WideVector2[] {
        new(+cx, -cy),
        new(-cx, -cy),
        new(-cx, +cy),
        new(+cx, +cy),
      }.TransformedBy(matrix);
      var dc = context.DDC.dc;
      dc.StartTess3((uint)p.Length, 0, false, n);
      dc.AddTessContour3(p, (uint)p.Length);
      // 9 is only a size hint for the result. A quad tessellates to two triangles.
      var faces = new FlatTriangleSoup(false, 9);
      dc.EndTess(faces);
      return faces;
    }
  
    /// <summary>
    /// Area and perimeter of the full rectangle. XDim 2 and YDim 3 give an area of 6 and a
    /// perimeter of 10.
    /// </summary>
    protected virtual CrossSectionStats GetStats() {
      return new CrossSectionStats {
        GrossArea = xDim * yDim,
        OuterPerimeter = (XDim + yDim) * 2
      };
    }
	}
    ///
    /// <summary>
    /// A representation map shall hold a representation and provides the mapping for the origin. A representation is assigned to a representation map and may be used in one or many shape representations. The representation referenced by the map may be used in many shape representations and is also not owned by these representations. Deletion of the shape representation using the map does not delete the referenced representation. The representation assigned to a representation map shall have the representation context "model".
    /// </summary>
    /// 
    /// <remarks>
    /// 	<list type="bullet">
    /// 		<item>
    /// <img src="IFC2X3_TC1_EXAMPLE_F_18.GIF"/>
    /// 
    /// <ul><li>the items used (the openings) and the axis profiles are reused and allow to close the openings by inverse booleans.</li>
    /// <li>the item used (the axis and body profiles) is reused and allows to close the top hole of the body.</li></ul>
    /// 
    /// 		</item>
    /// 	</list>
    /// </remarks>
    [ApexResource(Apex.ClassID.IfcRepresentationMap)]
    public class IfcRepresentationMap : IfcEntity, IIfcRepresentationMap
    {
            public const string TypeName = "IFCREPRESENTATIONMAP";
    /// <summary>
	/// The mapping origin for the representation map, typically defined with relative placement.
	/// </summary>
	[ApexResource(301)]
	public IfcPlacement MappingOrigin {
		get {
			return GetChild<IfcPlacement>();
		}
	}
    /// <summary>
	/// The representation that is used more than once. The representation type shall not be "Null".
	/// </summary>
	[ApexResource(302)]
	public IfcRepresentation MappedRepresentation {
		get {
			return GetChild<IfcRepresentation>();
		}
	}
    private MappedItemReuse reuse;

    /// <summary>
    /// Returned by reference, so callers change the map's reuse state in place.
    /// </summary>
    public ref MappedItemReuse Reuse {
      get {
        return ref reuse;
      }
    }
			
				/// <summary>
				/// Intentionally reads nothing. MappingOrigin and MappedRepresentation are looked
				/// up from the children on each access.
				/// </summary>
				public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) 
				{
				}
				
    public override string ToString() {
      return base.ToString() + " of " + MappedRepresentation?.ToString() + ", Orig " + MappingOrigin?.ToString();
    }

    internal override SubBucket SubBucket {
      get {
        return SubBucket.Representations;
      }
    }
    /// <summary>
    /// For this tree command the mapped representation is selected and the tree expanded to it. The
    /// base handler still runs afterwards.
    /// </summary>
    public override int Invoke(MSG cmd, object ip, object pp) {
      if (cmd is MSG.TreeCommand && (int)ip is 6309) {
				Node representation = MappedRepresentation;
        if (representation != null) {
          var data = new SelectTheseObjectsOnlyExpandTree_Data {
            Selection = new Node[] { representation },
            Portal = Portal
          };
          AppRootForm.InvokeCommand(PlanView, Command.SelectThisObjectOnlyExpandingTree, data);
        }
      }
      return base.Invoke(cmd, ip, pp);
    }
		
    }
    ///
    /// <summary>
    /// Profile defined by an outer bounding curve and a set of bounding curves that define the enclosed voids.
    /// </summary>
    ///
			[ApexResource(Apex.ClassID.IfcArbitraryProfileDefWithVoids)]
    public class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef
    {
            public const string TypeName = "IFCARBITRARYPROFILEDEFWITHVOIDS";
    /// <summary>
	/// Set of curves determining the closed voids within the profile that have to be subtracted from the area.Needs at least one entry.
	/// ====
	/// Meshing ProfileDef (w void)
	/// The first entry of the OuterCurve is to be ignored. A set of completely inside and non-overlapping smaller profiles shall be placed within the OuterCurve attribute of IfcArbitraryProfileDefWithVoids into an arbitrary order. The first point of the set of profiles is repeated as the last one. The profiles shall be oriented clockwise.The vertex lists of the voids is given after the first entry in the OuterCurve attribute of IfcArbitraryClosedProfileDef in clockwise order.
	/// ====
	/// </summary>
	[ApexResource(320)]
	public IfcCurve[] InnerCurves {
		get {
			// The first curve child is the outer curve, so everything after it is a void.
			return this.GetChilds<IfcCurve>().Skip(1).ToArray();
		}
	}
			
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
		     base.AssignAttributes(parent, context, false);
		      CompressSubNodes(this);
	      }

    /// <summary>
    /// The outer contour and every void contour go into one tessellation between StartTess and
    /// EndTess, so the voids are cut out of the outer area. 100 is only a hint for the point count.
    /// </summary>
    internal override FlatTriangleSoup DefineCrossSection(RenderContext context) {
      var inners = InnerCurves;
      var ddc = context.DDC;
      const uint hintNumberOfPoints = 100;
      ddc.dc.StartTess(hintNumberOfPoints, 0, false);
      OuterCurve.AddToMesh(context);
      if (inners is not null)
        foreach (var c in inners)
          c.AddToMesh(context);
      const int vnext = 9;
      var faces = new FlatTriangleSoup(false, vnext);
      ddc.dc.EndTess(faces);      
      // An empty result is reported on the console but still returned, so callers get an empty
      // mesh rather than null.
      if (faces.VertexCount is 0) {
        System.Console.WriteLine("  bad");
      }
      return faces;
    }
	}
    ///
    /// <summary>
    /// Provides means of selecting one of the placement concepts. The currently valid placement concepts are those based on Cartesian coordinate systems (IFCAXIS2PLACEMENT2D and IFCAXIS2PLACEMENT3D).
    /// </summary>
		/// <remarks>
		/// This placement is mandatory for representation contexts where the entities defining such an origin (see above) are used.
		/// </remarks>
		[ApexResource(Apex.ClassID.IfcAxis2Placement)]
    public class IfcAxis2Placement : IfcSelect
    {
			
			public override System.Type[] ParentTypes {
				get {
					return new System.Type[] {
						typeof(MiviVan.IFC2x3.IfcCircle), 
						typeof(MiviVan.IFC2x3.IfcConic), 
						typeof(MiviVan.IFC2x3.IfcConnectionPortGeometry), 
						typeof(MiviVan.IFC2x3.IfcEllipse), 
						typeof(MiviVan.IFC2x3.IfcPlanarBox), 
						typeof(MiviVan.IFC2x3.IfcTextLiteral), 
						typeof(MiviVan.IFC2x3.IfcTextLiteralWithExtent), 
					};
				}
			}

			
			// Select classes have an internal link to the actually intermingled item.
			// And they expose its properties as if they belong to the select item itself.
			public int Dim {
				get {
					// Forwards to the selected placement. It throws if no value is set or the
					// value is not a placement.
					return (Value as IfcPlacement).Dim;
				}
			}

	}
    ///
    /// <summary>
    /// The styles assigned to a shape aspect shown in a presentation view for annotation.
    /// ====
    /// Style Assigned (1)
    /// Style information is applied to an IfcShapeRepresentation by the StyledRepresentation attribute of the referenced IfcShapeAspect, or the concept of a proxy representation is used where external references are used for reference geometry. In both cases the requirements for how to define a STEPfile are the same. This is shown by an example for restricting the style information to 3D view.The IfcShapeAspect references the style assignment only being either in 3D or 2D view.The target of this assignment is IfcGeometricRepresentationContext.ContextType = ‘Model’ or ‘Plan’.
    /// ====
    /// </summary>
		/// <remarks>
		/// Inherits all class IfcRepresentationItem attributes
		/// </remarks>
		[ApexResource(Apex.ClassID.IfcStyledItem)]
    public class IfcStyledItem : IfcRepresentationItem, IIfcStyledItem
    {
            public const string TypeName = "IFCSTYLEDITEM";
        
    /// <summary>
    /// Debugging.
    /// </summary>
    public IIfcRepresentationItem IItem {
      get {
        return Item;
      }
    } //	IItem
    /// <summary>
	/// Single reference to representation item.
	/// </summary>
	[ApexResource(301)]
	public IfcRepresentationItem Item {
		get {
			return IfcNode.GetOptionalChild<IfcRepresentationItem>(this);
		}
	}
    /// <summary>
	/// Collection of presentation styles to be applied to the referenced geometric representation item. At least one presentation style must be provided.
	/// </summary>
	[ApexResource(302, NonNullArray = true)]
	public IfcPresentationStyleAssignment[] Styles {
		get {
			return IfcNode.GetChilds<IfcPresentationStyleAssignment>(this);
		}
	}
    /// <summary>
	/// Reference to IfcLabel: An optional label may be used to address the styled item in PresentationLayerAssignments.
	/// </summary>
	[ApexResource(303)]
	public override string Name {
		get {
			return base.Name;
		}
	}
			
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
		      // The styled item's name comes from attribute 2, with the default value given here
		      // when it is absent.
		      Name = IfcNode.GetOptionalValue(this, 2, "");
		      if (compress) { CompressSubNodes(this); }
	       }

    public override void Serialize(Archive ar) {
			base.Serialize(ar);
      // Name is a property and cannot be passed by reference, so it goes through a local in both
      // directions.
      if (ar.Storing) {
        var name = Name; ar.Serialize(ref name);
      } else {
        string name = null; ar.Serialize(ref name); Name = name;
      }
    }

    public override string ToString() {
      if (!string.IsNullOrEmpty(Name))
        return base.ToString() + "=" + Name; else
        return base.ToString();
    }

    /// <summary>
    /// Only the first style assignment and its first surface style count. Opacity is 1 minus the
    /// rendering transparency, so a transparency of 0.25 gives 0.75. Without styles or rendering
    /// data it is fully opaque.
    /// </summary>
    public double Opacity {
      get {
        var s = Styles.FirstOrDefault();
        if (s is null) return 1;
        var x = s.Styles.OfType<IfcSurfaceStyle>().FirstOrDefault();
        if (x is null) return 1;
        IfcSurfaceStyleShading y;
        // Explicit shading styles come first. Flattened children are searched only when the style
        // list is empty.
        if (x.Styles.Length > 0) {
          y = x.Styles[0].Value as IfcSurfaceStyleShading;
        } else {
          y = x.FlatChilds<IfcSurfaceStyleShading>().FirstOrDefault();
        }
        var t = 1.0;
        if (y is IfcSurfaceStyleRendering y2) {
          if (y2.Transparency is { } t2) t -= t2;
        }
        return t;
      }
    }

    /// <summary>
    /// Same lookup as Opacity, but it returns null when nothing along the way is found. Opacity is
    /// clamped to 0..1 and stored as alpha, so 0.75 gives an alpha of 191.
    /// </summary>
    public uint? Diffuse() {
      var s = Styles.FirstOrDefault();
      if (s is null) return default(uint?);
      var x = s.Styles.OfType<IfcSurfaceStyle>().FirstOrDefault();
      if (x is null) return default(uint?);
      IfcSurfaceStyleShading y;
      if (x.Styles.Length > 0) {
        y = x.Styles[0].Value as IfcSurfaceStyleShading;
      } else {
        y = x.FlatChilds<IfcSurfaceStyleShading>().FirstOrDefault();
      }
      if (y is null) return default(uint?);
      var t = 1.0;
      if (y is IfcSurfaceStyleRendering y2) {
        if (y2.Transparency is { } t2) t -= t2;
        t = t.Clamp01();
      }
      var c1 = y.SurfaceColour;
      // Colour parts in the 0..1 range are scaled to 0..255 and cut off toward zero, so 0.5
      // becomes 127.
      return System.Drawing.Color.FromArgb((int)(t * 255), (int)(c1.Red * 255), (int)(c1.Green * 255), (int)(c1.Blue * 255)).ARGB();
    }

    /// <summary>
    /// A styled item is its own and only style item.
    /// </summary>
    internal override List<IIfcStyledItem> FindStyleItems() {
      return new List<IIfcStyledItem> { this };
    }
	}
    [ApexResource(Apex.ClassID.IfcDirection)]
    public class IfcDirection : IfcGeometricRepresentationItem
    {
            public const string TypeName = "IFCDIRECTION";
		private byte dimension ;
		private Apex.WideVector3 directionRatios ;
    /// <summary>
	/// The "name" of the direction expressed as a 3D vector of x-, y-, and z- component with real numbers.
	/// </summary>
	[ApexResource(291)]
	public Apex.WideVector3 DirectionRatiosAsWideVector3 {
		get {
			AssignValues();
			return directionRatios;
		} //	get
	} //	DirectionRatiosAsWideVector3
    /// <summary>
	/// The "name" of the direction expressed by two or three real numbers, x,y and z component.
	/// </summary>
	[ApexResource(301)]
	public IfcReal[] DirectionRatios {
		get {
			return this.FlatChilds<IfcReal>().ToArray();
		}
	}
		/// <summary>
		/// Reads the ratio children once. A non-zero dimension marks the values as loaded, so a
		/// direction with no ratios is read again on each call. Missing components stay at zero, so
		/// a 2D direction has Z = 0.
		/// </summary>
		private void AssignValues() {
			if (dimension > 0) {
				return;
			} //	if
			var reals = IfcNode.GetChilds<IfcReal>(this);
			dimension = (byte)reals.Length;
			if (dimension >= 1) directionRatios.X = reals[0].Value;
			if (dimension >= 2) directionRatios.Y = reals[1].Value;
			if (dimension >= 3) directionRatios.Z = reals[2].Value;
			// Unit vector cached along with the ratios.
			unit = directionRatios.Normalized;
		} //	AssignValues
    private Apex.WideVector3 unit ;
    /// <summary>
	/// Normalised direction ratios.
	/// </summary>
	[ApexResource(502)]
	public Apex.WideVector3 UnitDirection {
		get {
			AssignValues();
			return unit;
		} //	get
	} //	UnitDirection
		public int Dim {
			get {
				AssignValues();
				return dimension;
			} //	get
		} //	Dim
			
				public override System.Type[] ParentTypes {
					get {
						return new System.Type[] {
							typeof(MiviVan.IFC2x3.IfcPlacement), 
							typeof(MiviVan.IFC2x3.IfcExtrudedAreaSolid), 
							typeof(MiviVan.IFC2x3.IfcCartesianTransformationOperator), 
							typeof(MiviVan.IFC2x3.IfcSurfaceOfLinearExtrusion), 
							typeof(MiviVan.IFC2x3.IfcAxis2Placement2D), 
							typeof(MiviVan.IFC2x3.IfcAxis2Placement3D), 
						};
					}
				}
      
		public override void AssignAttributes (IfcNode parent, AssignContext context, bool compress) {
			AssignValues();
		}
		
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);		// Save base class stuff
			// From archive version 16 on, the full-precision vector is stored. Older archives held
			// the narrow vector, which is widened on load.
			if (ar.Version >= 16) {
				directionRatios.Serialize(ar);
		}	else {
				var v = directionRatios.Narrow;
				v.Serialize(ar);
				if (!ar.Storing)
					directionRatios = v.Wide;
			}
			// The unit vector is not stored. It is rebuilt from the ratios after loading.
			if (!ar.Storing)
				unit = directionRatios.Normalized;
			ar.Serialize(ref dimension);
		} //	Serialize

		public override string ToString() {
			// Two-dimensional directions show only X and Y.
			return base.ToString() + "=" + (dimension > 2 ? directionRatios.ToString() : string.Format("{0}; {1}", directionRatios.X, directionRatios.Y));
		}

	}
}
