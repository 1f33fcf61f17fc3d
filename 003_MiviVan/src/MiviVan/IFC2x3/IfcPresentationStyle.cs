using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Defined rendering, shading and lighting styles that applied to subtypes of curves (annotation and geometric), surfaces and solids.
    /// </summary>
    /// <remarks>The IfcPresentationStyle provides assignment of colour  to the IfcStyledRepresentation. It further provides with an associate a surface and curve style.All major CAD systems use this mechanism for the assignment of colours&#58; Colour assigned to layer, geometric representation, a graphic object or a group of graphic objects.
    /// 
    /// This entity is an abstract entity in IFC2x but that may change in future IFC releases.
    /// 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    [ApexResourceAttribute(ClassID.IfcPresentationStyle)]
    public abstract class IfcPresentationStyle : IfcEntity
    {
        /// <summary>
        /// Optional type name specification of the style as used in the original CAD systems.
        /// </summary>
        [ApexResourceAttribute(300)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
        
        

        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Name is optional and may be null; ToString then ends in "=".
            Name = GetOptionalValue(0);
        }


        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            return Apex.ClassInfo.GetClassName(this) + "=" + Name;
        }


        internal override Bucket Bucket
        {
            get
            {
                // All presentation styles are placed in the Styles bucket.
                return Bucket.Styles;
            }
        }


    }
}
