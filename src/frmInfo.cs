/*
 * Defines a fixed-size information dialog that shows the product title, version, logo, author and
 * a set of links. InitializeComponent creates and positions every control and wires each link
 * label to a handler, so the form is ready once the constructor returns. Each wired handler passes
 * a web or mailto address to Process.Start. The dialog stays on top, centers on its parent and
 * closes on a bare Escape press.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace Dravora
{
    public class frmInfo : System.Windows.Forms.Form
    {

        public frmInfo()
        {
            this.InitializeComponent();
        }

        #region "  INITIALIZE COMPONENT "

        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from a finalizer, and then only the base class
            // cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.PictureBox picBoxInfo;
        private System.Windows.Forms.Label lblInfoAppTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.LinkLabel linkDravora;
        private System.Windows.Forms.LinkLabel linkDravoraEmail;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Label lblAuthorName;
        private System.Windows.Forms.LinkLabel linkLinkedIN;
        private System.Windows.Forms.Label lblVersionNumber;

        /// <summary>
        /// No component is ever added to this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LinkLabel linkInfoLinkedin;
        private Label label1;
        private LinkLabel linkInfoTwitter;
        private LinkLabel linkInfoFacebook;

        /// <summary>
        /// BeginInit and SuspendLayout come first so layout runs once at ResumeLayout and
        /// PerformLayout. Equal MinimumSize and MaximumSize together with the FixedSingle border
        /// lock the window at 700 by 320. AutoScaleMode.Font scales controls by the actual font
        /// against the 7 by 16 base.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfoAppTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.linkDravora = new System.Windows.Forms.LinkLabel();
            this.linkDravoraEmail = new System.Windows.Forms.LinkLabel();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lblAuthorName = new System.Windows.Forms.Label();
            this.linkLinkedIN = new System.Windows.Forms.LinkLabel();
            this.lblVersionNumber = new System.Windows.Forms.Label();
            this.picBoxInfo = new System.Windows.Forms.PictureBox();
            this.linkInfoLinkedin = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.linkInfoTwitter = new System.Windows.Forms.LinkLabel();
            this.linkInfoFacebook = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfoAppTitle
            // 
            this.lblInfoAppTitle.AutoSize = true;
            this.lblInfoAppTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoAppTitle.Location = new System.Drawing.Point(281, 12);
            this.lblInfoAppTitle.Name = "lblInfoAppTitle";
            this.lblInfoAppTitle.Size = new System.Drawing.Size(228, 24);
            this.lblInfoAppTitle.TabIndex = 1;
            this.lblInfoAppTitle.Text = "solriBex";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblVersion.Location = new System.Drawing.Point(525, 18);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(55, 16);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "Version";
            // 
            // linkDravora
            // 
            this.linkDravora.AutoSize = true;
            this.linkDravora.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkDravora.Location = new System.Drawing.Point(282, 55);
            this.linkDravora.Name = "linkDravora";
            this.linkDravora.Size = new System.Drawing.Size(130, 16);
            this.linkDravora.TabIndex = 4;
            this.linkDravora.TabStop = true;
            this.linkDravora.Text = "www.vendor.example";
            this.linkDravora.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDravora_LinkClicked);
            // 
            // linkDravoraEmail
            // 
            this.linkDravoraEmail.AutoSize = true;
            this.linkDravoraEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkDravoraEmail.Location = new System.Drawing.Point(282, 75);
            this.linkDravoraEmail.Name = "linkDravoraEmail";
            this.linkDravoraEmail.Size = new System.Drawing.Size(137, 16);
            this.linkDravoraEmail.TabIndex = 5;
            this.linkDravoraEmail.TabStop = true;
            this.linkDravoraEmail.Text = "info@vendor.example";
            this.linkDravoraEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDravoraEmail_LinkClicked);
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblAuthor.Location = new System.Drawing.Point(282, 239);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(50, 16);
            this.lblAuthor.TabIndex = 6;
            this.lblAuthor.Text = "Author";
            // 
            // lblAuthorName
            // 
            this.lblAuthorName.AutoSize = true;
            this.lblAuthorName.Location = new System.Drawing.Point(347, 239);
            this.lblAuthorName.Name = "lblAuthorName";
            this.lblAuthorName.Size = new System.Drawing.Size(97, 16);
            this.lblAuthorName.TabIndex = 7;
            this.lblAuthorName.Text = "Example Author";
            // 
            // linkLinkedIN
            // 
            this.linkLinkedIN.AutoSize = true;
            this.linkLinkedIN.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLinkedIN.Location = new System.Drawing.Point(466, 239);
            this.linkLinkedIN.Name = "linkLinkedIN";
            this.linkLinkedIN.Size = new System.Drawing.Size(180, 16);
            this.linkLinkedIN.TabIndex = 8;
            this.linkLinkedIN.TabStop = true;
            this.linkLinkedIN.Text = "Contact author on LinkedIN";
            this.linkLinkedIN.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLinkedIN_LinkClicked);
            // 
            // lblVersionNumber
            // 
            this.lblVersionNumber.AutoSize = true;
            this.lblVersionNumber.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblVersionNumber.Location = new System.Drawing.Point(581, 18);
            this.lblVersionNumber.Name = "lblVersionNumber";
            this.lblVersionNumber.Size = new System.Drawing.Size(84, 16);
            this.lblVersionNumber.TabIndex = 9;
            this.lblVersionNumber.Text = "1.0.20.0414";
            // 
            // picBoxInfo
            // 
            this.picBoxInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBoxInfo.Image = Dravora.Properties.Resources.dravora_logo_60;
            this.picBoxInfo.InitialImage = Dravora.Properties.Resources.DonateCrypto;
            this.picBoxInfo.Location = new System.Drawing.Point(14, 2);
            this.picBoxInfo.Name = "picBoxInfo";
            this.picBoxInfo.Size = new System.Drawing.Size(249, 91);
            this.picBoxInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxInfo.TabIndex = 0;
            this.picBoxInfo.TabStop = false;
            // 
            // linkInfoLinkedin
            // 
            this.linkInfoLinkedin.AutoSize = true;
            this.linkInfoLinkedin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkInfoLinkedin.Location = new System.Drawing.Point(282, 139);
            this.linkInfoLinkedin.Name = "linkInfoLinkedin";
            this.linkInfoLinkedin.Size = new System.Drawing.Size(61, 16);
            this.linkInfoLinkedin.TabIndex = 13;
            this.linkInfoLinkedin.TabStop = true;
            this.linkInfoLinkedin.Text = "Linkedin";
            this.linkInfoLinkedin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInfoLinkedin_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(282, 119);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(239, 16);
            this.label1.TabIndex = 14;
            this.label1.Text = "Follow Dravora on social networks:";
            // 
            // linkInfoTwitter
            // 
            this.linkInfoTwitter.AutoSize = true;
            this.linkInfoTwitter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkInfoTwitter.Location = new System.Drawing.Point(282, 159);
            this.linkInfoTwitter.Name = "linkInfoTwitter";
            this.linkInfoTwitter.Size = new System.Drawing.Size(45, 16);
            this.linkInfoTwitter.TabIndex = 15;
            this.linkInfoTwitter.TabStop = true;
            this.linkInfoTwitter.Text = "twitter";
            this.linkInfoTwitter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInfoTwitter_LinkClicked);
            // 
            // linkInfoFacebook
            // 
            this.linkInfoFacebook.AutoSize = true;
            this.linkInfoFacebook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkInfoFacebook.Location = new System.Drawing.Point(282, 179);
            this.linkInfoFacebook.Name = "linkInfoFacebook";
            this.linkInfoFacebook.Size = new System.Drawing.Size(66, 16);
            this.linkInfoFacebook.TabIndex = 16;
            this.linkInfoFacebook.TabStop = true;
            this.linkInfoFacebook.Text = "facebook";
            this.linkInfoFacebook.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInfoFacebook_LinkClicked);
            // 
            // frmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 273);
            this.Controls.Add(this.linkInfoFacebook);
            this.Controls.Add(this.linkInfoTwitter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkInfoLinkedin);
            this.Controls.Add(this.lblVersionNumber);
            this.Controls.Add(this.linkLinkedIN);
            this.Controls.Add(this.lblAuthorName);
            this.Controls.Add(this.lblAuthor);
            this.Controls.Add(this.linkDravoraEmail);
            this.Controls.Add(this.linkDravora);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblInfoAppTitle);
            this.Controls.Add(this.picBoxInfo);
            this.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(700, 320);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 320);
            this.Name = "frmInfo";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region "  EVENTS  "

        // Click on the logo opens the donation page
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.paypal.me/exampleauthor");
        }

        // Click in link label "linkDravora" - opens the website
        private void linkDravora_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.vendor.example/");
        }

        // Click in link label "linkDravoraEmail" - 
        private void linkDravoraEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The mailto scheme opens a new message in the default mail client rather than a
            // browser page.
            Process.Start("mailto:info@vendor.example");
        }

        // Click in link label "linkLinkedIN" - 
        private void linkLinkedIN_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.linkedin.com/in/exampleauthor/");
        }

        private void linkLabel4_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.paypal.me/exampleauthor");
        }

        // Allow form se closed by "Escape"
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Modifiers must be zero, so Escape pressed alone closes the form while Shift+Escape,
            // for example, falls through to the base class.
            if (System.Windows.Forms.Control.ModifierKeys == 0 & keyData == Keys.Escape)
            {
                this.Close();
                // Returning true marks the key as handled, so it is not processed further.
                return true;
            }
            else
            {
                // Every other key, such as Tab for moving focus, keeps the standard dialog
                // handling.
                return base.ProcessDialogKey(keyData);
            }
        }

        private void frmInfo_Load(object sender, EventArgs e)
        {
        }

        private void linkInfoLinkedin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.linkedin.com/company/examplevendor/");
        }

        /// <summary>
        /// Handler for linkInfoTwitter.
        /// </summary>
        private void linkInfoTwitter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://twitter.com/examplevendor");
        }

        private void linkInfoFacebook_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.facebook.com/examplevendor/");
        }

        #endregion
    }
}
