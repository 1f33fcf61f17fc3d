namespace MiviVan.Api
{
	partial class LoginForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.Windows.Forms.WebBrowser webBrowser;
		private System.Windows.Forms.Panel providerPanel;
		private System.Windows.Forms.Panel centerPanel;
		private System.Windows.Forms.DataGridView providerDataGridView;
		private System.Windows.Forms.DataGridViewLinkColumn Provider;
		private System.Windows.Forms.Label descriptionTextBox;

		void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.providerPanel = new System.Windows.Forms.Panel();
			this.centerPanel = new System.Windows.Forms.Panel();
			this.providerDataGridView = new System.Windows.Forms.DataGridView();
			this.Provider = new System.Windows.Forms.DataGridViewLinkColumn();
			this.descriptionTextBox = new System.Windows.Forms.Label();
			this.providerPanel.SuspendLayout();
			this.centerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.providerDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScriptErrorsSuppressed = true;
			this.webBrowser.Size = new System.Drawing.Size(409, 437);
			this.webBrowser.TabIndex = 0;
			this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
			// 
			// providerPanel
			// 
			this.providerPanel.BackColor = System.Drawing.SystemColors.Window;
			this.providerPanel.Controls.Add(this.centerPanel);
			this.providerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.providerPanel.Location = new System.Drawing.Point(0, 0);
			this.providerPanel.Name = "providerPanel";
			this.providerPanel.Size = new System.Drawing.Size(409, 437);
			this.providerPanel.TabIndex = 1;
			// 
			// centerPanel
			// 
			this.centerPanel.Controls.Add(this.providerDataGridView);
			this.centerPanel.Controls.Add(this.descriptionTextBox);
			this.centerPanel.Location = new System.Drawing.Point(72, 104);
			this.centerPanel.Name = "centerPanel";
			this.centerPanel.Size = new System.Drawing.Size(272, 192);
			this.centerPanel.TabIndex = 1;
			// 
			// providerDataGridView
			// 
			this.providerDataGridView.AllowUserToAddRows = false;
			this.providerDataGridView.AllowUserToDeleteRows = false;
			this.providerDataGridView.AllowUserToResizeColumns = false;
			this.providerDataGridView.AllowUserToResizeRows = false;
			this.providerDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.providerDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.providerDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this.providerDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.providerDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.providerDataGridView.ColumnHeadersVisible = false;
			this.providerDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Provider});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.providerDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.providerDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.providerDataGridView.Location = new System.Drawing.Point(0, 24);
			this.providerDataGridView.Name = "providerDataGridView";
			this.providerDataGridView.RowHeadersVisible = false;
			this.providerDataGridView.Size = new System.Drawing.Size(272, 168);
			this.providerDataGridView.TabIndex = 2;
			this.providerDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.providerDataGridView_CellContentClick);
			// 
			// Provider
			// 
			this.Provider.DataPropertyName = "Name";
			this.Provider.HeaderText = "Provider";
			this.Provider.Name = "Provider";
			this.Provider.ReadOnly = true;
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.descriptionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.descriptionTextBox.Location = new System.Drawing.Point(0, 0);
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size(272, 24);
			this.descriptionTextBox.TabIndex = 1;
			this.descriptionTextBox.Text = "Sign in using your account on";
			this.descriptionTextBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// LoginForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(409, 437);
			this.Controls.Add(this.providerPanel);
			this.Controls.Add(this.webBrowser);
			this.Name = "LoginForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.SizeChanged += new System.EventHandler(this.LoginForm_SizeChanged);
			this.providerPanel.ResumeLayout(false);
			this.centerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.providerDataGridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
