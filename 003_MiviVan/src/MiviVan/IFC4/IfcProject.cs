/*
 * When rendered, the project reads its unit assignments to set the angle, length, area and volume
 * scales on the render context, and records the length scale for this project in
 * Plan.ProjectsLookup. It then renders each display child beneath a root transform built from that
 * scale, or, when it has no display children, the products found under a sibling IfcFileProducts
 * node. If nothing placed a mesh, a degenerate placeholder is placed instead. Attribute assignment
 * can also compress the sub-nodes.
 */
using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcProject object is the data capsule that holds general information about a project or sub-project. It serves as the entry point for exchanging project information as well as the root for all associated objects, with the exception of those objects described by IfcProductDefinitionShape.
    /// </summary>
    [ApexResource(ClassID.IfcProject4)]
    public class IfcProject : IfcContext, IIfcProject
    {
        /// <summary>
        /// The constant holding the type name string for objects of type IfcProject.
        /// </summary>
        public const string TypeName = "IFCPROJECT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        private double GetUnitSizeFor(IfcUnitEnum measurementType)
        {
            var named = this.UnitsInContext?.Units
                                            .Select(unit => unit.Value)
                                            .OfType<IfcNamedUnit>()
                                            .Where(namedUnit => namedUnit != null && namedUnit.UnitType == measurementType)
                                            .ToArray();
            // No unit list or no unit of this type gives a scale of 1, and a single match gives
            // its own scale. With several matches, a conversion-based unit wins; for example, with
            // an SI unit and a conversion-based unit of the same type, the conversion-based one's
            // scale is used.
            switch (named?.Length)
            {
                case null: case 0: return 1;
                case 1: return named[0].CalculateScale();
            }
            return (named.FirstOrDefault(unit => unit is IfcConversionBasedUnit) ?? named[0]).CalculateScale();
        }

        private double GetAngleUnitInRadians()
        {
            return GetUnitSizeFor(IfcUnitEnum.PLANEANGLEUNIT);
        }

        protected override void Render(RenderContext context)
        {
            context.AngleUnitInRadians = GetAngleUnitInRadians();
            context.LengthUnitInMetres = GetUnitSizeFor(IfcUnitEnum.LENGTHUNIT);
            context.AreaUnitInM2 = GetUnitSizeFor(IfcUnitEnum.AREAUNIT);
            context.VolumeUnitInM3 = GetUnitSizeFor(IfcUnitEnum.VOLUMEUNIT);
            // Only 3D geometric contexts are considered, and the first of them with a map
            // conversion supplies it; otherwise the context's map conversion is cleared to null.
            var mapConv = RepresentationContexts.OfType<IfcGeometricRepresentationContext>()
                    .Where(repContext => repContext.CoordinateSpaceDimension == 3)
                    .FirstOrDefault(repContext => repContext.MapConversion != null);
            context.MapConversion = mapConv?.MapConversion;

            double lengthScale = context.LengthUnitInMetres;
            // The entry is replaced on each render and must exist before the solar position is
            // stored into it at the end.
            Plan.ProjectsLookup[this] = new Plan.ProjectData() { Scale = (float)lengthScale };
            // Both flags are reset here so that only this render's children can set them.
            context.AnyProjectMeshes = false;
            context.ExampleSolarPosSet = false;

            // Set before any child renders so that BSP work on the products uses this project's
            // length scale.
            BSPTree.BspUnits.ModelScale = lengthScale;
            
            var nested = DisplayChildren(context).ToArray();
            if (!nested.Any()) // Special-case: Files that begin with an IfcProject, rather that having the root IfcSite directly
            {
                var productFiles = Parent.Nodes.Where(node => node is MiviVan.IfcFileProducts).FirstOrDefault();
                if (productFiles != null)
                {
                    // Takes the nodes two levels below the IfcFileProducts node and skips
                    // negative-space ones.
                    nested = productFiles.Nodes.SelectMany(node => node.Nodes).Cast<IfcNode>()
                                               .Where(node => !node.IsNegativeSpace).ToArray();
                }
            }
            // Scaled by the length unit, then rotated a quarter turn about X.
            var rootTransform = WideMatrix43.Scaled(lengthScale).RotateX(Math.PI / 2);
            context.RootTransform = rootTransform;
            foreach (var theOneTPlane in nested)
            {
                var dc = context.DDC.dc;
                // Pushing and popping around each child makes each one start from the project's
                // root transform.
                dc.PushTransform(TransformGravity.Project);
                dc.Transform = new Matrix44(rootTransform);
                RenderAsSubNodes(context, new IfcNode[] { theOneTPlane });
                dc.PopTransform(TransformGravity.Project);
            }
            if (!context.AnyProjectMeshes)
            {
                MiviVan.IFC2x3.IfcProject.PlaceSomethingDegenerate(context);
            }
            if (context.ExampleSolarPosSet)
                Plan.ProjectsLookup[this].SolarPosition = context.ProjectExampleSolarPos;
        }
    }

}
