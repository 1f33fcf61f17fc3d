using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The colour may be specified either by reference to the predefined IfcPreDefinedItem colour  or through other colour specifications that vary by attribute content  used for display and print purpose.
    /// </summary>
    /// <remarks>The colour specification are supplemented by concrete colour specifications covering the colour representation components already used within the CAD systems. The IfcColourSpecification and its subtypes build the base for the interpretation, evaluation and exchange of  presentation attributes only, since it may not be shared between all CAD systems. Any use of  colours in IFC for has to check first, whether a colour is defined in step line or the colour specification inherited from third parent takes precedence.  
    /// 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    public abstract class IfcColourSpecification : IfcEntity
    {
    
        /// <summary>
        /// Optional name of the colour specification as used in the CAD model.
        /// </summary>
        /// <remarks>The actual colour name is only specified for interactive verification during data exchange,  but  never be used to identify the associated colour. The name may not be used by the receiving process to identify a colour specification.</remarks>
        [ApexResourceAttribute(309)]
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
            // Only the optional name at attribute 0 is read here; the base class is not called.
            Name = GetOptionalValue(0);
        }
    }
}
