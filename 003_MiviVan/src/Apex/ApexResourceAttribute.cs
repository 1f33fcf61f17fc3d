/*
 * Marks a resource with an integer ID plus display options: whether strings are browsable, how
 * entries sort, and whether an image is shown. IsIFCAttribute combines the optional schema bounds
 * with an ID range check. The two constructors take either a raw integer or a ClassID cast to one.
 */
using System;

namespace Apex
{

    #region ID Types
    
    public class ApexResourceAttribute : Attribute
    {

        public enum SortOrder
        {
            Text = 0,
            SortValue = 1,
            IntValue = 2
        }
        #region Properties
        
        private Int32 id;

        
        #endregion


        #region Constructor
        
        public Int32 ID
        {
            get
            {
                return id;
            }
        }

        
        #endregion

        #region Args

        
        public MiviVan.IfcFileSchema.gs MinSchema { get; set; }
        public MiviVan.IfcFileSchema.gs MaxSchema { get; set; }

        
        /// <summary>
        /// An Unknown bound means no limit on that side; e.g. with MinSchema Unknown, any schema
        /// above MaxSchema fails. The comparisons rely on the enum's declared order.
        /// </summary>
        public bool IsIFCAttribute(
            MiviVan.IfcFileSchema.gs currentSchema)
        {
            if (MinSchema != MiviVan.IfcFileSchema.gs.Unknown &&
                    currentSchema < MinSchema)
                return (false);
            if (MaxSchema != MiviVan.IfcFileSchema.gs.Unknown &&
                    currentSchema > MaxSchema)
                return (false);

            // The range is inclusive, so IDs 299 and 400 both pass.
            return (id >= 299 && id <= 400);
        }

               
        public bool BrowsableStrings { get; set; }

        
        public SortOrder Order { get; set; }

        
        public Boolean ShowImage { get; set; }

        
        public Boolean Calculated { get; set; }

        
        public Boolean NonNullArray { get; set; }

        
        public ApexResourceAttribute(Int32 id)
        {
            this.id = id;
            BrowsableStrings = false;
            ShowImage = false;
            Order = SortOrder.Text;
        }

        public ApexResourceAttribute(ClassID id) : this((Int32)id) { }
        #endregion

    }
    #endregion
}
