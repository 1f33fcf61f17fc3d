/*
 * Stair flight element that reads riser and tread counts (attributes 8 and 9) and riser height and
 * tread length (10 and 11); counts are archived as ints and lengths as nullable doubles through
 * SerializeExFloat.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcStairFlight)]
    public class IfcStairFlight : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCSTAIRFLIGHT";

        private Int32 numberOfRiser;
        private Int32 numberOfTreads;
        private Nullable<Double> riserHeight;
        private Nullable<Double> treadLength;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Missing counts become 0, so an absent count and an explicit 0 look the same, while
            // missing lengths stay null instead.
            numberOfRiser = GetOptionalInt(8, 0);
            numberOfTreads = GetOptionalInt(9, 0);
            riserHeight = GetOptionalDouble(10);
            treadLength = GetOptionalDouble(11);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The archive order is risers, treads, riser height, tread length, and reordering it
            // changes the layout.
            ar.Serialize(ref numberOfRiser);
            ar.Serialize(ref numberOfTreads);
            ar.SerializeExFloat(ref riserHeight);
            ar.SerializeExFloat(ref treadLength);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        /// <summary>
        /// The int count is widened to Single, so 12 risers read back as 12f.
        /// </summary>
        [ApexResource(340)]
        public Single NumberOfRiser => numberOfRiser;

        [ApexResource(341)]
        public Single NumberOfTreads => numberOfTreads;

        [ApexResource(342)]
        public Nullable<Double> RiserHeight => riserHeight;

        [ApexResource(343)]
        public Nullable<Double> TreadLength => treadLength;
    }
}
