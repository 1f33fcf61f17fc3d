namespace MiviVan
{
	// Marker interfaces: the domain layer of the IFC schema an entity class belongs to.
	public interface IArchitectureDomain { }
	public interface IBuildingComponentsDomain { }
	public interface IBuildingControlsDomain { }
	public interface IBuildingElementsDomain { }
	public interface IConstructionManagementDomain { }
	public interface IElectricalDomain { }
	public interface IFacilitiesDomain { }
	public interface IHVACDomain { }
	public interface IPlumbingFireProtectionDomain { }
	public interface IPortsAndWaterwaysDomain { }
	public interface IRailDomain { }
	public interface IRoadDomain { }
	public interface IStructuralAnalysisDomain { }
	public interface IStructuralElementsDomain { }
}
