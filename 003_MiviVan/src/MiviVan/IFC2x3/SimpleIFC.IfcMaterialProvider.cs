namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Material Provider Interface
    /// </summary>
    internal interface IIfcMaterialProvider {
        /// <summary>
        /// Provides a Material
        /// </summary>
        IfcMaterial ProvideMaterial();
    }
}
