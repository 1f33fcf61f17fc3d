/*
 * Fixes the operator of a boolean result to DIFFERENCE and prints its CSG expression as "(first
 * minus second)", with the first operand written directly or expanded when it is itself a boolean
 * result.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource( ClassID.IfcBooleanClippingResult )]
    public class IfcBooleanClippingResult: IfcBooleanResult
    {
        public new const string TypeName = "IFCBOOLEANCLIPPINGRESULT";

        /// <summary>
        /// Part of IfcGeometricModelResource type definitions.
        /// <see cref="IfcBooleanResult.Operator"/> shall always be DIFFERENCE.
        /// </summary>
        [ApexResource( 301 )]
        public override IfcBooleanOperator Operator => IfcBooleanOperator.DIFFERENCE;

        public override string ToString()
        {
            var result1 = CSGResult();
            return base.ToString() + ": " + result1;
        }

        /// <summary>
        /// A null first operand, or one that is neither a swept-area solid nor a boolean result,
        /// gives "no csg result"; the second operand is always printed through its ToString.
        /// </summary>
        internal override string CSGResult()
        {
            var op1 = FirstOperand?.Value;

            var sketchySA = op1 as IfcSweptAreaSolid;
            if( sketchySA != null ) return $"({FirstOperand.Value} minus {SecondOperand.Value})";

            var boolRes = op1 as IfcBooleanResult;
            if( boolRes != null ) return $"({boolRes.CSGResult()} minus {SecondOperand.Value})";

            return "no csg result";
        }

        /// <summary>
        /// Rendering goes through the base BSP path, which reads the overridden Operator and so
        /// always subtracts.
        /// </summary>
        public override Geometry BuildFaceList( uint representationDiffuse, RenderContext context )
        {
            return base.BuildFaceList( representationDiffuse, context );
        }
    }
}
