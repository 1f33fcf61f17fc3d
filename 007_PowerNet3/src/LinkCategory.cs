/*
 * Holds a link category's name, numeric ID and display colour, either set by hand or copied from
 * the external category object given to the second constructor, along with a filtered flag and the
 * control that shows the category.
 */
namespace PowerNet3
{
    public class LinkCategory
    {
        public LinkCategory()
        { }

        public LinkCategory(Teamplan.LinkCategory LinkCat)
        {
            Name = LinkCat.Name;
            MirilioID = LinkCat.ID;
            // The category's special colour goes through the shared conversion helper to become a
            // System.Drawing.Color.
            ARGBColour = TeamplanConversions.GetNetColourFromTeamplanColour(LinkCat.SpecialColour );
        }

        public System.Windows.Forms.Control ControlRef { get; set; }
        public string Name { get; set; }
        public int MirilioID { get; set; }
        public System.Drawing.Color ARGBColour { get; set; }
        
        private bool _isFiltered = false;
        public bool isFiltered { get { return _isFiltered; } set { _isFiltered = value; } }
    }
}
