/*
 * Defines IFC2x3 topology, geometry, annotation and lighting entities, plus a set of select types.
 * Each entity's AssignAttributes calls its base with compress set to false, reads any values it
 * stores, then compresses only if its own caller asked. IfcVertexPoint over IfcVertex shows this:
 * IfcVertex gets false and skips compression, so compression happens once, in the most derived
 * class, after every level has read. Object-valued attributes are fetched with GetChild or
 * GetChilds on each property read, never cached. Select classes hold no data and at most override
 * ParentTypes.
 */
using System;
using System.Linq;
using Apex;
namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcTopologyRepresentation)]
    public class IfcTopologyRepresentation : IfcShapeModel {
        
        public const string TypeName = "IFCTOPOLOGYREPRESENTATION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Passing false stops the base from compressing before this class has finished;
            // compression is decided once here from the caller's flag.
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcVector)]
    public class IfcVector : IfcGeometricRepresentationItem {
        
        public const string TypeName = "IFCVECTOR";
        private double magnitude;
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcDirection Orientation => IfcNode.GetChild<IfcDirection>(this);
        /// <summary>
        /// Attribute index: 311
        /// </summary>
        [ApexResource(311)]
        public double Magnitude => this.magnitude;

        /// <summary>
        /// Orientation at position 0 is a reference, fetched as a child by the property, so only
        /// Magnitude at position 1 is read as a value. 0 is passed as the fallback.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);	
            this.magnitude = IfcNode.GetDouble(this, 1, 0); 
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.SerializeExFloat(ref magnitude);
        }
    }
    [ApexResource(ClassID.IfcVertex)]
    public class IfcVertex : IfcTopologicalRepresentationItem {
        
        public const string TypeName = "IFCVERTEX";

        /// <summary>
        /// Forwards false to its base and compresses only on request. IfcVertexPoint depends on
        /// this when it calls in with false, so a vertex point is compressed at most once.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcDimensionCurve)]
    public class IfcDimensionCurve : IfcAnnotationCurveOccurrence {
        
        public const string TypeName = "IFCDIMENSIONCURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcDimensionCurveDirectedCallout)]
    public class IfcDimensionCurveDirectedCallout : IfcDraughtingCallout {
        
        public const string TypeName = "IFCDIMENSIONCURVEDIRECTEDCALLOUT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcEdge)]
    public class IfcEdge : IfcTopologicalRepresentationItem {
        
        public const string TypeName = "IFCEDGE";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcVertex EdgeStart => IfcNode.GetChild<IfcVertex>(this, 0);
        /// <summary>
        /// Attribute index: 311
        /// </summary>
        [ApexResource(311)]
        public IfcVertex EdgeEnd => IfcNode.GetChild<IfcVertex>(this, 1);

        /// <summary>
        /// EdgeStart and EdgeEnd are child 0 and child 1. This works only when both vertices are
        /// IfcVertexPoint with IfcCartesianPoint geometry. With any other vertex type, `as` yields
        /// null and the following member access throws a NullReferenceException.
        /// </summary>
        public WideLine3 EdgeAsWideLine3 => new WideLine3 {
            Start = ((EdgeStart as IfcVertexPoint).VertexGeometry as IfcCartesianPoint).ToWideVector3(),
            End = ((EdgeEnd as IfcVertexPoint).VertexGeometry as IfcCartesianPoint).ToWideVector3()
        };
        
        /// <summary>
        /// Returns exactly two points, start then end. The ?. guards only the vertex cast; a
        /// non-point vertex or non-Cartesian geometry leaves a null variable before ToWideVector3
        /// is applied. IfcEdgeLoop.GetLoopPoints depends on the first entry being the start, since
        /// it drops it. Overrides must keep that ordering.
        /// </summary>
        public virtual WideVector3[] GetPoints(RenderContext context) {
            var edgeStartPoint = (EdgeStart as IfcVertexPoint)?.VertexGeometry as IfcCartesianPoint;
            var edgeEndPoint = (EdgeEnd as IfcVertexPoint)?.VertexGeometry as IfcCartesianPoint;
            return new[]{edgeStartPoint.ToWideVector3(), edgeEndPoint.ToWideVector3()};
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if (compress) IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcFillAreaStyleTileSymbolWithStyle)]
    public class IfcFillAreaStyleTileSymbolWithStyle : IfcGeometricRepresentationItem {
        
        public const string TypeName = "IFCFILLAREASTYLETILESYMBOLWITHSTYLE";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcAnnotationSymbolOccurrence Symbol => IfcNode.GetChild<IfcAnnotationSymbolOccurrence>(this);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcLightSourceSpot)]
    public class IfcLightSourceSpot : IfcLightSourcePositional {
        
        public const string TypeName = "IFCLIGHTSOURCESPOT";
        private double? concentrationExponent;
        private double spreadAngle;
        private double beamWidthAngle;
        /// <summary>
        /// Attribute index: 330
        /// </summary>
        [ApexResource(330)]
        public IfcDirection Orientation => IfcNode.GetChild<IfcDirection>(this);
        /// <summary>
        /// Attribute index: 331
        /// </summary>
        [ApexResource(331)]
        public double? ConcentrationExponent => this.concentrationExponent;
        /// <summary>
        /// Attribute index: 332
        /// </summary>
        [ApexResource(332)]
        public double SpreadAngle => this.spreadAngle;
        /// <summary>
        /// Attribute index: 333
        /// </summary>
        [ApexResource(333)]
        public double BeamWidthAngle => this.beamWidthAngle;

        /// <summary>
        /// Positions 10 to 12 follow the inherited light-source attributes. Orientation, at
        /// position 9, is a reference fetched as a child by its property, not read here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);	
            // ConcentrationExponent is optional and stays null when absent, while the two angles
            // receive the fallback 0. A missing spread angle therefore cannot be told apart from
            // an explicit zero.
            this.concentrationExponent = IfcNode.GetOptionalDouble(this, 10); 
            this.spreadAngle = IfcNode.GetDouble(this, 11, 0); 
            this.beamWidthAngle = IfcNode.GetDouble(this, 12, 0); 
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.SerializeExFloat(ref concentrationExponent);
            ar.SerializeExFloat(ref spreadAngle);
            ar.SerializeExFloat(ref beamWidthAngle);
        }
    }
    [ApexResource(ClassID.IfcOneDirectionRepeatFactor)]
    public class IfcOneDirectionRepeatFactor : IfcGeometricRepresentationItem {
        
        public const string TypeName = "IFCONEDIRECTIONREPEATFACTOR";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcVector RepeatFactor => IfcNode.GetChild<IfcVector>(this);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcPlanarBox)]
    public class IfcPlanarBox : IfcPlanarExtent {
        
        public const string TypeName = "IFCPLANARBOX";
        /// <summary>
        /// Attribute index: 320
        /// </summary>
        [ApexResource(320)]
        public IfcAxis2Placement Placement => IfcNode.GetChild<IfcAxis2Placement>(this);

        /// <summary>
        /// The base reads the two box sizes.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            // Placement at position 2 is a select type, so it goes through IfcSelect's generic
            // helper rather than a plain value read. Unlike the base call, this helper receives
            // the caller's compress flag unchanged.
            IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 2, context, compress);	
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcProjectionCurve)]
    public class IfcProjectionCurve : IfcAnnotationCurveOccurrence {
        
        public const string TypeName = "IFCPROJECTIONCURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcRationalBezierCurve)]
    public class IfcRationalBezierCurve : IfcBezierCurve {
        
        public const string TypeName = "IFCRATIONALBEZIERCURVE";
        private double[] weightsData;
        /// <summary>
        /// Attribute index: 320
        /// </summary>
        [ApexResource(320)]
        public double[] WeightsData => this.weightsData;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);	
            // Weights sit at position 5, after the five inherited B-spline attributes Degree,
            // ControlPointsList, CurveForm, ClosedCurve and SelfIntersect. The result is kept as
            // the array GetDoubleList returns.
            this.weightsData = IfcNode.GetDoubleList(this, 5); 
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        /// <summary>
        /// The weights are written after the base data with SerializeUpgradedFloatArray, not the
        /// scalar SerializeExFloat used elsewhere here.
        /// </summary>
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.SerializeUpgradedFloatArray(ref weightsData);
        }
    }
    [ApexResource(ClassID.IfcStructuredDimensionCallout)]
    public class IfcStructuredDimensionCallout : IfcDraughtingCallout {
        
        public const string TypeName = "IFCSTRUCTUREDDIMENSIONCALLOUT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
    }
    [ApexResource(ClassID.IfcTerminatorSymbol)]
    public class IfcTerminatorSymbol : IfcAnnotationSymbolOccurrence {
        
        public const string TypeName = "IFCTERMINATORSYMBOL";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcAnnotationCurveOccurrence AnnotatedCurve => IfcNode.GetChild<IfcAnnotationCurveOccurrence>(this);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcTextLiteralWithExtent)]
    public class IfcTextLiteralWithExtent : IfcTextLiteral {
        
        public const string TypeName = "IFCTEXTLITERALWITHEXTENT";
        private string boxAlignment;
        /// <summary>
        /// Attribute index: 320
        /// </summary>
        [ApexResource(320)]
        public IfcPlanarExtent Extent => IfcNode.GetChild<IfcPlanarExtent>(this);
        /// <summary>
        /// Attribute index: 321
        /// </summary>
        [ApexResource(321)]
        public string BoxAlignment => this.boxAlignment;

        /// <summary>
        /// BoxAlignment is at position 4, after Literal, Placement, Path and Extent. Extent at
        /// position 3 is a reference fetched as a child. GetValue, not GetOptionalValue, is used
        /// because BoxAlignment is required in the schema.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);	
            this.boxAlignment = IfcNode.GetValue(this, 4,""); 
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref boxAlignment);
        }
    }
    [ApexResource(ClassID.IfcVertexLoop)]
    public class IfcVertexLoop : IfcLoop {
        
        public const string TypeName = "IFCVERTEXLOOP";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcVertex LoopVertex => IfcNode.GetChild<IfcVertex>(this);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }

        /// <summary>
        /// Returns a one-element array with the vertex position, or null rather than an empty array
        /// when the vertex is not an IfcVertexPoint or its geometry is not an IfcCartesianPoint.
        /// Callers must handle the null.
        /// </summary>
        public override WideVector3[] GetLoopPoints(RenderContext context) {
            var loopVertex = (LoopVertex as IfcVertexPoint)?.VertexGeometry as IfcCartesianPoint;
            return loopVertex != null ? new[] { loopVertex.ToWideVector3() } : null;
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcVertexPoint)]
    public class IfcVertexPoint : IfcVertex {
        
        public const string TypeName = "IFCVERTEXPOINT";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcPoint VertexGeometry => IfcNode.GetChild<IfcPoint>(this);

        /// <summary>
        /// IfcVertex is called with false and itself only compresses on request, so the single
        /// compression for a vertex point happens on the next line.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcEdgeLoop)]
    public class IfcEdgeLoop : IfcLoop {
        
        public const string TypeName = "IFCEDGELOOP";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcOrientedEdge[] EdgeList => IfcNode.GetChilds<IfcOrientedEdge>(this);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }

        /// <summary>
        /// Each edge contributes its points minus the first. With the two-point start/end result of
        /// IfcEdge.GetPoints, edges A-B, B-C, C-A yield B, C, A, so a closed loop lists each vertex
        /// once with no repeated shared corner. If EdgeList has no entries the result is an empty
        /// array.
        /// </summary>
        public override WideVector3[] GetLoopPoints(RenderContext context) {
            return EdgeList.SelectMany(edgeList => edgeList.GetPoints(context).Skip(1)).ToArray();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcPath)]
    public class IfcPath : IfcTopologicalRepresentationItem {
        
        public const string TypeName = "IFCPATH";
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public IfcOrientedEdge[] EdgeList => IfcNode.GetChilds<IfcOrientedEdge>(this);

        /// <summary>
        /// Although IfcPath holds the same kind of edge list as IfcEdgeLoop, it defines no point
        /// extraction of its own; the list is only reachable through EdgeList.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
            if(compress) IfcNode.CompressSubNodes(this);
        }
            
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
    [ApexResource(ClassID.IfcAppliedValueSelect)]
    public class IfcAppliedValueSelect : IfcSelect {
                
        /// <summary>
        /// IfcCostValue and IfcEnvironmentalImpactValue are subtypes of IfcAppliedValue in the
        /// schema; they are listed explicitly next to it.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcAppliedValue),
            typeof(IfcCostValue),
            typeof(IfcEnvironmentalImpactValue)
        };
    }
    
    /// <summary>
    /// Declares no members, so ParentTypes and all other behaviour come from IfcSelect unchanged.
    /// The same holds for IfcDraughtingCalloutElement, IfcFillAreaStyleTileShapeSelect,
    /// IfcFillStyleSelect and IfcPresentationStyleSelect below.
    /// </summary>
    [ApexResource(ClassID.IfcCharacterStyleSelect)]
    public class IfcCharacterStyleSelect : IfcSelect {
    }
    [ApexResource(ClassID.IfcConditionCriterionSelect)]
    public class IfcConditionCriterionSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcConditionCriterion)
        };
    }
    
    [ApexResource(ClassID.IfcCsgSelect)]
    public class IfcCsgSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcCsgSolid)
        };
    }
    
    [ApexResource(ClassID.IfcCurveOrEdgeCurve)]
    public class IfcCurveOrEdgeCurve : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcConnectionCurveGeometry)
        };
    }
    
    [ApexResource(ClassID.IfcDateTimeSelect)]
    public class IfcDateTimeSelect : IfcSelect {
                
        /// <summary>
        /// Lists eighteen types. Schema subtypes appear next to their supertypes, for example
        /// IfcWorkPlan and IfcWorkSchedule with IfcWorkControl, and IfcIrregularTimeSeries and
        /// IfcRegularTimeSeries with IfcTimeSeries. The whole array is rebuilt on every access.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcAppliedValue),
            typeof(IfcApproval),
            typeof(IfcConditionCriterion),
            typeof(IfcConstraint),
            typeof(IfcCostSchedule),
            typeof(IfcCostValue),
            typeof(IfcEnvironmentalImpactValue),
            typeof(IfcIrregularTimeSeries),
            typeof(IfcIrregularTimeSeriesValue),
            typeof(IfcMetric),
            typeof(IfcObjective),
            typeof(IfcRegularTimeSeries),
            typeof(IfcScheduleTimeControl),
            typeof(IfcTimeSeries),
            typeof(IfcTimeSeriesSchedule),
            typeof(IfcWorkControl),
            typeof(IfcWorkPlan),
            typeof(IfcWorkSchedule)
        };
    }
    
    [ApexResource(ClassID.IfcDefinedSymbolSelect)]
    public class IfcDefinedSymbolSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcDefinedSymbol)
        };
    }
    
    [ApexResource(ClassID.IfcDerivedMeasureValue)]
    public class IfcDerivedMeasureValue : IfcSelect {
                
        /// <summary>
        /// Names two types, IfcFluidFlowProperties and IfcSoundValue, in a fresh array per read.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcFluidFlowProperties),
            typeof(IfcSoundValue)
        };
    }
    
    [ApexResource(ClassID.IfcDocumentSelect)]
    public class IfcDocumentSelect : IfcSelect {
                
        /// <summary>
        /// Names both IfcReferencesValueDocument and IfcRelAssociatesDocument as parent types.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcReferencesValueDocument),
            typeof(IfcRelAssociatesDocument)
        };
    }
    
    [ApexResource(ClassID.IfcDraughtingCalloutElement)]
    public class IfcDraughtingCalloutElement : IfcSelect {
    }
    [ApexResource(ClassID.IfcFillAreaStyleTileShapeSelect)]
    public class IfcFillAreaStyleTileShapeSelect : IfcSelect {
    }
    [ApexResource(ClassID.IfcFillStyleSelect)]
    public class IfcFillStyleSelect : IfcSelect {
    }
    [ApexResource(ClassID.IfcHatchLineDistanceSelect)]
    public class IfcHatchLineDistanceSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcFillAreaStyleHatching)
        };
    }
    
    [ApexResource(ClassID.IfcLightDistributionDataSourceSelect)]
    public class IfcLightDistributionDataSourceSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcLightSourceGoniometric)
        };
    }
    
    [ApexResource(ClassID.IfcMeasureValue)]
    public class IfcMeasureValue : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcServiceLifeFactor)
        };
    }
    
    [ApexResource(ClassID.IfcMetricValueSelect)]
    public class IfcMetricValueSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcMetric)
        };
    }
    
    [ApexResource(ClassID.IfcObjectReferenceSelect)]
    public class IfcObjectReferenceSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcPropertyReferenceValue)
        };
    }
    
    [ApexResource(ClassID.IfcOrientationSelect)]
    public class IfcOrientationSelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcRelAssociatesProfileProperties)
        };
    }
    
    [ApexResource(ClassID.IfcPointOrVertexPoint)]
    public class IfcPointOrVertexPoint : IfcSelect {
                
        /// <summary>
        /// Names the two connection-point geometry types, IfcConnectionPointEccentricity and
        /// IfcConnectionPointGeometry.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcConnectionPointEccentricity),
            typeof(IfcConnectionPointGeometry)
        };
    }
    
    [ApexResource(ClassID.IfcPresentationStyleSelect)]
    public class IfcPresentationStyleSelect : IfcSelect {
    }
}
