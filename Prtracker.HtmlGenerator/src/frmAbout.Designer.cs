using System;

namespace Fenrerix
{
    partial class frmAbout
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        /// <summary>
        ///  Required method for Designer support - do not modify 
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblHtmlReportGenerator = new System.Windows.Forms.Label();
            lblVersion = new System.Windows.Forms.Label();
            lblCopyright = new System.Windows.Forms.Label();
            lblWarning = new System.Windows.Forms.Label();
            buttonOK = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lblHtmlReportGenerator
            // 
            lblHtmlReportGenerator.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblHtmlReportGenerator.Location = new System.Drawing.Point(43, 19);
            lblHtmlReportGenerator.Name = "lblHtmlReportGenerator";
            lblHtmlReportGenerator.Size = new System.Drawing.Size(348, 23);
            lblHtmlReportGenerator.TabIndex = 0;
            lblHtmlReportGenerator.Text = "#HTML Report Generator";
            lblHtmlReportGenerator.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblVersion
            // 
            lblVersion.Location = new System.Drawing.Point(108, 50);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(218, 17);
            lblVersion.TabIndex = 1;
            lblVersion.Text = "#Version";
            lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCopyright
            // 
            lblCopyright.Location = new System.Drawing.Point(12, 74);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new System.Drawing.Size(411, 15);
            lblCopyright.TabIndex = 2;
            lblCopyright.Text = "#Copyright";
            lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWarning
            // 
            lblWarning.Location = new System.Drawing.Point(25, 107);
            lblWarning.Name = "lblWarning";
            lblWarning.Size = new System.Drawing.Size(385, 55);
            lblWarning.TabIndex = 3;
            lblWarning.Text = "#WARNING";
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOK.Location = new System.Drawing.Point(180, 176);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 4;
            buttonOK.Text = "#OK";
            buttonOK.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(435, 218);
            Controls.Add(buttonOK);
            Controls.Add(lblWarning);
            Controls.Add(lblCopyright);
            Controls.Add(lblVersion);
            Controls.Add(lblHtmlReportGenerator);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            Padding = new System.Windows.Forms.Padding(9);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "#About";
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHtmlReportGenerator;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Button buttonOK;

    }
}
