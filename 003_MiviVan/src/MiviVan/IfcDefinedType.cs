namespace MiviVan {
using Apex;


// can only have one single member
//
public abstract class IfcDefinedType : IfcNode
{  
    public override bool MeshyNode
    {
        // Defined types never render as meshes on their own.
        get { return false; } // because we handle this explicitly in IfcNode - we never call the 'render object' methods in IfcNode
        // when meshyness is intended
    }

  protected IfcDefinedType() { }
}
}
