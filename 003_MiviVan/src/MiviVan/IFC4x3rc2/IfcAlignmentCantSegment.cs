/*
 * Holds one cant segment of an alignment: its start distance, horizontal length, left and right
 * cant at the start and optionally at the end, an optional smoothing length and a predefined type.
 * AssignAttributes reads these from attribute indices 2 onwards, because the base class takes
 * indices 0 and 1 for the tags. The index of the type depends on the file schema. Serialize writes
 * the same fields in a fixed order after the base fields. GetCantAtT01 turns a fraction along the
 * segment into the right-minus-left cant difference.
 */
using System;
using Apex;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentCantSegment_4x3rc2)]
    public partial class IfcAlignmentCantSegment : IfcAlignmentParameterSegment
    {
        public new const string TypeName = "IFCALIGNMENTCANTSEGMENT";

        #region Attributes

        double startDistAlong;
        [ApexResource(320)]
        public double StartDistAlong
        {
            get { return startDistAlong; }
        }

        double horizontalLength;
        [ApexResource(322)]
        public double HorizontalLength
        {
            get { return horizontalLength; }
        }

        double startCantLeft;
        [ApexResource(324)]
        public double StartCantLeft
        {
            get { return startCantLeft; }
        }

        /// <summary>
        /// When this is null, GetCantAtT01 uses startCantLeft as the end value, so the left cant
        /// stays constant over the segment.
        /// </summary>
        double? endCantLeft;
        [ApexResource(325)]
        public double? EndCantLeft
        {
            get { return endCantLeft; }
        }

        double startCantRight;
        [ApexResource(327)]
        public double StartCantRight
        {
            get { return startCantRight; }
        }

        double? endCantRight;
        [ApexResource(328)]
        public double? EndCantRight
        {
            get { return endCantRight; }
        }

        double? smoothingLength;
        /// <summary>
        /// AssignAttributes fills this only for schemas up to IFC4x3_RC3. For later schemas it
        /// stays null, but Serialize still writes it.
        /// </summary>
        [ApexResource(330, MaxSchema = IfcFileSchema.gs.IFC4x3_RC3)]
        public double? SmoothingLength
        {
            get { return smoothingLength; }
        }

        /// <summary>
        /// Held as a sbyte and cast back to the enum in the getter.
        /// </summary>
        sbyte predefinedType;
        [ApexResource(332)]
        public IfcAlignmentCantSegmentTypeEnum PredefinedType
        {
            get { return (IfcAlignmentCantSegmentTypeEnum)predefinedType; }
        }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passes false so the base does not compress sub-nodes before the reads below. If
            // compression is asked for, it runs once at the end of this method.
            base.AssignAttributes(parent, context, false);

            startDistAlong = GetDouble(2);
            horizontalLength = GetDouble(3);
            startCantLeft = GetDouble(4);
            endCantLeft = GetOptionalDouble(5);
            startCantRight = GetDouble(6);
            endCantRight = GetOptionalDouble(7);
            // Up to RC3 the entity has the smoothing length at index 8 and the type at 9. Later
            // schemas have no smoothing length, so the type moves to index 8.
            if (context.Schema <= IfcFileSchema.gs.IFC4x3_RC3)
            {
                smoothingLength = GetOptionalDouble(8);
                predefinedType = GetEnum<IfcAlignmentCantSegmentTypeEnum>(9);
            }
            else
                predefinedType = GetEnum<IfcAlignmentCantSegmentTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            // The order of these calls fixes the archive layout: base fields first, then every
            // field of this class, whatever the schema.
            base.Serialize(ar);
            ar.Serialize(ref startDistAlong);
            ar.Serialize(ref horizontalLength);
            ar.Serialize(ref startCantLeft);
            ar.Serialize(ref endCantLeft);
            ar.Serialize(ref startCantRight);
            ar.Serialize(ref endCantRight);
            ar.Serialize(ref smoothingLength);
            ar.Serialize(ref predefinedType);
        }

        /// <summary>
        /// Every type gives 2, whether listed or not, because GetCantAtT01 is linear in t01 and its
        /// two end samples describe it exactly.
        /// </summary>
        public int Steps
        {
            get
            {
                var type = PredefinedType;
                switch (type)
                {
                    case IfcAlignmentCantSegmentTypeEnum.DOUBLELINEAR:
                    case IfcAlignmentCantSegmentTypeEnum.LINEAR:
                    case IfcAlignmentCantSegmentTypeEnum.CIRCULARARC:
                    case IfcAlignmentCantSegmentTypeEnum.CLOTHOID:
                    case IfcAlignmentCantSegmentTypeEnum.COSINECURVE:
                    case IfcAlignmentCantSegmentTypeEnum.HELMERTCURVE:
                    case IfcAlignmentCantSegmentTypeEnum.BLOSSCURVE:
                        return 2;
                }
                return 2;
            }
        }

        /// <summary>
        /// t01 is the fraction along the segment, in 0..1. Example: startCantLeft 0, endCantLeft
        /// 0.02, startCantRight 0.1 and endCantRight null give a right end of 0.1. At t01 = 0.5 the
        /// left cant is 0.01 and the right is 0.1, so the result is 0.09. NONE ignores t01 and
        /// returns the start difference.
        /// </summary>
        public double GetCantAtT01(RenderContext context, double t01)
        {
            var type = PredefinedType;
            switch (type)
            {
                case IfcAlignmentCantSegmentTypeEnum.NONE:
                    return startCantRight - startCantLeft;
                case IfcAlignmentCantSegmentTypeEnum.DOUBLELINEAR:
                case IfcAlignmentCantSegmentTypeEnum.LINEAR:
                case IfcAlignmentCantSegmentTypeEnum.CIRCULARARC:
                case IfcAlignmentCantSegmentTypeEnum.CLOTHOID:
                case IfcAlignmentCantSegmentTypeEnum.COSINECURVE:
                case IfcAlignmentCantSegmentTypeEnum.HELMERTCURVE:
                case IfcAlignmentCantSegmentTypeEnum.BLOSSCURVE:
                    var endL_ = endCantLeft.HasValue ? endCantLeft.Value : startCantLeft;
                    var endR_ = endCantRight.HasValue ? endCantRight.Value : startCantRight;
                    return (startCantRight.Lerp(endR_, t01) - startCantLeft.Lerp(endL_, t01)); 
                default:
                    break;
            }
            // Any enum value not named in the switch reaches this throw.
            throw new NotSupportedException("GetCantAtT01");
        }

    }

}
