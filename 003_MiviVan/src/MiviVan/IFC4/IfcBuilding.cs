/*
 * Holds a building's two optional elevations, read from attribute indices 9 and 10 after the base
 * attributes and written to the archive after the base fields. The postal address is not stored in
 * a field; it is looked up as an optional child node on every get.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcBuilding4)]
    public class IfcBuilding : IfcFacility, IIfcBuilding
    {
        public const string TypeName = "IFCBUILDING";
        private System.Nullable<double> elevationOfRefHeight;
        private System.Nullable<double> elevationOfTerrain;

        [ApexResource(360)]
        public System.Nullable<double> ElevationOfRefHeight { get { return this.elevationOfRefHeight; } }
        [ApexResource(361)]
        public System.Nullable<double> ElevationOfTerrain { get { return this.elevationOfTerrain; } }
        /// <summary>
        /// This value is not cached and not serialized, so each access repeats the lookup and
        /// returns whatever child node is present at that moment.
        /// </summary>
        [ApexResource(362)]
        public IfcPostalAddress BuildingAddress { get { return IfcNode.GetOptionalChild<IfcPostalAddress>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.elevationOfRefHeight =
                IfcNode.GetOptionalDouble(this, 9);

            this.elevationOfTerrain =
                IfcNode.GetOptionalDouble(this, 10);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The two elevations are written in the same order they are assigned: reference height
            // first, then terrain.
            ar.SerializeExFloat(ref this.elevationOfRefHeight);
            ar.SerializeExFloat(ref this.elevationOfTerrain);
        }
    }
}
