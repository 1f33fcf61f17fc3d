/*
 * Builds the check boxes that list link categories on the main form. Each box starts checked when
 * its category is not filtered, carries the category's MirilioID in its Tag and raises the form's
 * LinkCategoryControl_CheckChanged handler when toggled. The instance counter keeps generated
 * control names distinct when categories share a name.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PowerNet3.User_Controls;

namespace PowerNet3
{
    public class DynamicLinkCategoryControlBuilder
    {
        /// <summary>
        /// Only CreateLinkCategoryControl increments this counter, so two categories both named
        /// Roads become LCC_1_Roads and LCC_2_Roads.
        /// </summary>
        int NewControlCount = 0;

        public CheckBox CreateCheckBoxCategoryControl(LinkCategory LinkCat, frm_Main TargetForm)
        {
            //Create the Control
            CheckBox NewCtrl = new CheckBox();
            NewCtrl.Checked = !LinkCat.isFiltered;
            // The counter is not incremented here, so this name reuses the number from the most
            // recent CreateLinkCategoryControl call, or 0 if none has run.
            NewCtrl.Name = "LCC_" + NewControlCount.ToString() + "_" + LinkCat.Name;
            // The Tag carries MirilioID, which identifies the category when the check changes.
            NewCtrl.Tag = LinkCat.MirilioID;
            NewCtrl.Text = LinkCat.Name;
            NewCtrl.AutoSize = true;
            NewCtrl.Appearance = Appearance.Normal; //Other option is "Button. ..
            NewCtrl.Top = 1;
            NewCtrl.Left = 1;
            NewCtrl.Width = TargetForm.tabLinks.Width - 45;
            NewCtrl.Height = 20;

            Size S = new Size(TargetForm.tabLinks.Width - 45, 0);

            NewCtrl.CheckedChanged += TargetForm.LinkCategoryControl_CheckChanged;
            NewCtrl.AutoEllipsis = true;
            NewCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            return NewCtrl;
        }

        public Control CreateLinkCategoryControl(LinkCategory LinkCat, frm_Main TargetForm)
        {
            // The counter is incremented before it is used, so the first control built is numbered
            // 1.
            NewControlCount++;
            //Create the Control
            ScalableCheckBox NewCtrl = new ScalableCheckBox();
            NewCtrl.Checked = !LinkCat.isFiltered;
            NewCtrl.Name = "LCC_" + NewControlCount.ToString() + "_" + LinkCat.Name;
            NewCtrl.Tag = LinkCat.MirilioID;
            NewCtrl.Text = LinkCat.Name;
            NewCtrl.AutoSize = true;
            NewCtrl.SizeToParent = true;
            NewCtrl.Appearance = Appearance.Normal; //Other option is "Button. ..
            NewCtrl.Top = 1;
            NewCtrl.Left = 1;
            // The underline colour comes from the category's ARGBColour.
            NewCtrl.UnderlineColour = LinkCat.ARGBColour;
            NewCtrl.CheckedChanged +=TargetForm.LinkCategoryControl_CheckChanged;
            NewCtrl.AutoEllipsis = true;
            NewCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            return NewCtrl;
        }
    }
}
