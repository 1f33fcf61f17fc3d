using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
    /// A <see cref="IfcTable"/> is similar to the commonly understood table object. It is comprised of the name of the table, and a set of table rows containing the data values for the usually associated class. Note that cell elements can be used to display true/false values in a table or matrix using the attributs TextColour, if there is a template that applys to different values via <see cref="IfcTextStyleForDefinedFont"/>, by including a leading character in the format: '~'&lt;color number mod 10&gt; '~'. For example a cell containing the value "~2~TRUE" will display as a green "TRUE", whereas a cell containing the value "~1~FALSE" will display as a red "FALSE".
    /// </summary>
    /// <remarks>
    /// The multiple use of <see cref="IfcLabel"/> for the <see cref="IfcTable"/> provides the user with the ability to set their own name for the <see cref="IfcTable"/>.
    /// </remarks>
    [ApexResource(ClassID.IfcTable)]
    public class IfcTable : IfcEntity
    { // ENTITY
        public new const string TypeName = "IFCTABLE";

        /// <exclude />
        [ApexResource(309)]
        public override string Name
        {
            // Name is overridden only to attach this entity's resource id. Storage stays in the
            // base.
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// The set of table rows containing The set of <see cref="IfcLabel"/>s comprising the values within the table, organized as individual <see cref="IfcTableRow"/> structures.
        /// </summary>
        [ApexResource(310)]
        public IfcTableRow[] Rows
        {
            get { return this.GetChilds<IfcTableRow>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 0 is read as a required value. Rows come from child nodes, so only Name is
            // set here.
            this.Name = this.GetValue(0);
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
