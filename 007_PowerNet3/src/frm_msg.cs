/*
 * Shows a fading notification window with a title, a detail line and a severity icon. Load starts
 * a 75 ms timer that fades the form in and then slowly out, and the fade-out ends by raising
 * RequestRelease and closing the form. Clicking the text, the icon or the form stops the fade and
 * keeps it fully opaque. The second picture box raises RequestRelease with ShowMessageLog set, and
 * the form stays open.
 */
namespace PowerNet3
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class frm_msg : Form
    {
        private Label lbl_title;
        private ImageList imglstMessage_SeverityIcons;
        private PictureBox pb_severityIcon;
        private PictureBox pictureBox2;
        private Label lbl_detail;
        private Button btn_close;
        private System.Windows.Forms.Timer timer1;

        public event EventHandler RequestRelease;
        private bool FadingIn = true;
        private System.ComponentModel.IContainer components = null;

        public frm_msg()
        {
            InitializeComponent();
        }

        internal void SetMessage(string Msg, string Details, Logging.MessageType Style)
        {
            // Each '~' in the message and its details is shown as a space.
            lbl_title.Text = Msg.Replace('~', ' ');
            lbl_detail.Text = Details.Replace('~', ' ');

            SetIconForMessageType(Style);
        }

        private void SetIconForMessageType(Logging.MessageType Style)
        {
            // The index selects an entry in the image list, which holds three icons (info,
            // warning, error).
            int Picindex = Logging.getIconIndexForMessageType(Style);

            // What is the available style?
            pb_severityIcon.Image = imglstMessage_SeverityIcons.Images[Picindex];
        }

        public int SlotNumber
        {
            get;
            set;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            RequestRelease.Invoke(this, new EventArgs());
            Close();
        }

        /// <summary>
        /// The form opens at 0.1 opacity, gains 0.1 per tick until it reaches 1, then loses 0.02
        /// per tick; going from 1 down to 0.05 takes about 48 ticks, roughly 3.6 seconds.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (FadingIn)
            {
                if (this.Opacity >= 1)
                {
                    FadingIn = false;
                }
                else
                    this.Opacity += 0.1;
            }
            else
            {
                if (Opacity <= 0.05)
                {
                    timer1.Stop();
                    // This uses the same path as the close button, so the release event is raised
                    // before the form closes.
                    btn_close_Click(null, null);
                }
                Opacity -= 0.02;
            }
        }

        private void msgfrm_Load(object sender, EventArgs e)
        {
            // Set Up Animation
            this.timer1.Interval = 75;
            timer1.Start();
        }

        private void lbl_detail_Click(object sender, EventArgs e)
        {
            GoSolidAndWait();
        }

        /// <summary>
        /// With the timer stopped, the form stays open until it is closed or released.
        /// </summary>
        private void GoSolidAndWait()
        {
            this.timer1.Stop();
            this.Opacity = 1;
        }
        private void lbl_title_Click(object sender, EventArgs e)
        {
            GoSolidAndWait();
        }

        private void pb_severityIcon_Click(object sender, EventArgs e)
        {
            GoSolidAndWait();
        }

        private void msgfrm_Click(object sender, EventArgs e)
        {
            GoSolidAndWait();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            // The timer stops but the form does not close, so the handler of the event decides
            // what happens next.
            RequestRelease.Invoke(this, new MessageEventArgs() { ShowMessageLog = true });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_msg));
            this.lbl_title = new System.Windows.Forms.Label();
            this.imglstMessage_SeverityIcons = new System.Windows.Forms.ImageList(this.components);
            this.pb_severityIcon = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lbl_detail = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pb_severityIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            resources.ApplyResources(this.lbl_title, "lbl_title");
            this.lbl_title.AutoEllipsis = true;
            this.lbl_title.BackColor = System.Drawing.Color.Transparent;
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Click += new System.EventHandler(this.lbl_title_Click);
            // 
            // imglstMessage_SeverityIcons
            // 
            this.imglstMessage_SeverityIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMessage_SeverityIcons.ImageStream")));
            this.imglstMessage_SeverityIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstMessage_SeverityIcons.Images.SetKeyName(0, "Info Round Blue 24 n p8.png");
            this.imglstMessage_SeverityIcons.Images.SetKeyName(1, "Alert or Warning 2 24 h p8.png");
            this.imglstMessage_SeverityIcons.Images.SetKeyName(2, "Error Round Red 24 h p8.png");
            // 
            // pb_severityIcon
            // 
            this.pb_severityIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pb_severityIcon, "pb_severityIcon");
            this.pb_severityIcon.Name = "pb_severityIcon";
            this.pb_severityIcon.TabStop = false;
            this.pb_severityIcon.Click += new System.EventHandler(this.pb_severityIcon_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // lbl_detail
            // 
            resources.ApplyResources(this.lbl_detail, "lbl_detail");
            this.lbl_detail.AutoEllipsis = true;
            this.lbl_detail.BackColor = System.Drawing.Color.Transparent;
            this.lbl_detail.Name = "lbl_detail";
            this.lbl_detail.Click += new System.EventHandler(this.lbl_detail_Click);
            // 
            // btn_close
            // 
            resources.ApplyResources(this.btn_close, "btn_close");
            this.btn_close.Name = "btn_close";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ControlBox = false;
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.lbl_detail);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pb_severityIcon);
            this.Controls.Add(this.lbl_title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frm_msg";
            this.Opacity = 0.1D;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.msgfrm_Load);
            this.Click += new System.EventHandler(this.msgfrm_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pb_severityIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }


    }


    /// <summary>
    /// This carries a flag telling the RequestRelease handler whether to show the message log.
    /// </summary>
    public class MessageEventArgs : System.EventArgs
    {
        public bool ShowMessageLog { get; set; }
        public MessageEventArgs() { }
        public MessageEventArgs( bool Val)
        {
            this.ShowMessageLog = Val;
        }
    }
}
