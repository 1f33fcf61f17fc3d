
/*
 * Boolean tests that group related ClassID values. Each test accepts both the plain member and its
 * counterpart whose name ends in 4.
 */
namespace Apex
{
    public static class ClassIDExtensions
    {
        public static bool IsProject(this ClassID id) => (id == ClassID.IfcProject || id == ClassID.IfcProject4);
        public static bool IsStorey(this ClassID id) => (id == ClassID.IfcBuildingStorey || id == ClassID.IfcBuildingStorey4);
        public static bool IsBuilding(this ClassID id) => (id == ClassID.IfcBuilding || id == ClassID.IfcBuilding4);
        /// <summary>
        /// Openings and spaces both count as negative space.
        /// </summary>
        public static bool IsNegativeSpace(this ClassID id) => (id == ClassID.IfcOpeningElement || id == ClassID.IfcSpace || id == ClassID.IfcSpace4 || id == ClassID.IfcOpeningElement4);
        /// <summary>
        /// Covers project, site, building and storey in both forms, so every ID that passes
        /// IsProject, IsBuilding or IsStorey also passes here.
        /// </summary>
        public static bool IsLargeAggregate(this ClassID id) => (id == ClassID.IfcBuilding ||
                                                                id == ClassID.IfcBuildingStorey ||
                                                                id == ClassID.IfcProject ||
                                                                id == ClassID.IfcSite ||
                                                                id == ClassID.IfcProject4 ||
                                                                id == ClassID.IfcBuilding4 ||
                                                                id == ClassID.IfcBuildingStorey4 ||
                                                                id == ClassID.IfcSite4);
    }
}
