/*
 * Lets the user sign in through an external provider. On load it fills the grid with the providers
 * from OwinAuthenticationServices. A click on a row sends the embedded browser to that provider's
 * URL, and each completed navigation is checked for an access token. When a token is found the
 * form closes with DialogResult.OK, which is the result the callers' ShowDialog checks.
 */
using System;
using System.Security;
using System.Linq;
using System.Windows.Forms;
using MiviVan.Api.Utilities;

namespace MiviVan.Api
{
    /// <summary>
    /// Form used to login to the server
    /// </summary>
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();

            // The grid shows only the designer's Provider column, which is bound to Name, so Url
            // and State get no columns of their own.
            providerDataGridView.AutoGenerateColumns = false;

        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            var providers = OwinAuthenticationServices.GetExternalLoginProviders();
            providerDataGridView.DataSource = providers;
        }

        /// <summary>
        /// Align the provider panel
        /// </summary>
        private void LoginForm_SizeChanged(object sender, EventArgs e)
        {
            // Centers centerPanel inside providerPanel. For example, widths of 409 and 272 give
            // Left = 204 - 136 = 68.
            int panelCenter1 = providerPanel.Width / 2;
            int panelCenter2 = centerPanel.Width / 2;
            int panelTopCenter = providerPanel.Height / 2;
            int panelTopCenter2 = centerPanel.Height / 2;

            centerPanel.Left = panelCenter1 - panelCenter2;
            centerPanel.Top = panelTopCenter - panelTopCenter2;
        }

        /// <summary>
        /// Handler for clicking on an external login provider
        /// </summary>
        private void providerDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var providers = providerDataGridView.DataSource as System.Collections.Generic.IEnumerable<ExternalLoginViewModel>;

            // The row index matches the list position because the grid is bound to the provider
            // list in its original order.
            string providerUrl = providers.ToArray()[e.RowIndex].Url;

            webBrowser.Url = new Uri( providerUrl );

            // Both controls fill the form and providerPanel sits in front of the browser, so
            // hiding the panel reveals the browser.
            providerPanel.Visible = false;
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // ParseUrlForAccessToken stores the token as a side effect. A URL that lacks either
            // the token or the expiry leaves the form open.
            if (OwinAuthenticationServices.ParseUrlForAccessToken(webBrowser.Url.ToString()))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
