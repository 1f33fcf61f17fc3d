/*
 * Builds the triangles of a solid swept along its directrix, with the profile's orientation fixed
 * by a single reference direction. BuildFaceList defines the profile and turns it out of its own
 * plane. It then samples the directrix through the base class and hands positions, tangents,
 * profile and reference to the shared sweep builder.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcFixedReferenceSweptAreaSolid_4x3rc2)]
public class IfcFixedReferenceSweptAreaSolid : IfcDirectrixCurveSweptAreaSolid
{
    public const string TypeName = "IFCFIXEDREFERENCESWEPTAREASOLID";
    private MiviVan.IFC4.IfcDirection fixedReference;

    [Apex.ApexResource(323)]
    public MiviVan.IFC4.IfcDirection FixedReference
    {
        get { return fixedReference; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        fixedReference = IfcNode.GetChild<MiviVan.IFC4.IfcDirection>(this);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<MiviVan.IFC4.IfcDirection>(ref fixedReference);
    }

    public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
    {
        Apex.WideVector3 reference = fixedReference.UnitDirection;
        Apex.FlatTriangleSoup crossSection = SweptArea.DefineCrossSection(context);
        // A quarter turn about Y moves the profile from the XY plane into the YZ plane before
        // sweeping.
        Apex.WideMatrix43 rotation = Apex.WideMatrix43.RotatedY(-Apex.AngleExtensions.DegreesToRadians(90d));
        crossSection.Transform(in rotation);
        uint diffuse = DiffuseOr(representationDiffuse);
        // Tangents may come back null here, and they are passed on to the sweep builder as they
        // are.
        GetDirectrixPositionsAndTangents(context, out Apex.WideVector3[] positions, out Apex.WideVector3[] tangents);
        return Apex.SweptDirectrix.BuildSweptSoup(context, positions, tangents, crossSection, reference, diffuse);
    }
}
