/*
 * Dialog for view properties whose controls are laid out from resources. On load it sets its icon,
 * and OK or Cancel sets the matching DialogResult before closing, so a caller using ShowDialog
 * receives that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PowerNet3
{
    public partial class frm_ViewProperties : Form
    {
        public frm_ViewProperties()
        {
            InitializeComponent();
        }

        private void frm_ViewProperties_Load(object sender, EventArgs e)
        {
            this.Icon = PowerNet3.Properties.Resources.View_16;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK; this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel; this.Close();
        }
    }
}
