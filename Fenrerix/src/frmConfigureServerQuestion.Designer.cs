namespace Fenrerix {
	internal partial class frmConfigureServerQuestion : System.Windows.Forms.Form {

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.Label lblConfigureServerInfo;
		internal System.Windows.Forms.RadioButton OptionRemindMeLater;
		internal System.Windows.Forms.RadioButton OptionConfigureServerNow;
		private System.Windows.Forms.Button buttonNext;
		internal System.Windows.Forms.RadioButton OptionNoOtherConnections;
		private System.Windows.Forms.Label lblRemindMeLater;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lblConfigureServerInfo = new System.Windows.Forms.Label();
			this.OptionRemindMeLater = new System.Windows.Forms.RadioButton();
			this.OptionConfigureServerNow = new System.Windows.Forms.RadioButton();
			this.buttonNext = new System.Windows.Forms.Button();
			this.OptionNoOtherConnections = new System.Windows.Forms.RadioButton();
			this.lblRemindMeLater = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblConfigureServerInfo
			// 
			this.lblConfigureServerInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblConfigureServerInfo.Location = new System.Drawing.Point(25, 25);
			this.lblConfigureServerInfo.Name = "lblConfigureServerInfo";
			this.lblConfigureServerInfo.Size = new System.Drawing.Size(455, 117);
			this.lblConfigureServerInfo.TabIndex = 0;
			this.lblConfigureServerInfo.Text = "#You are now ready to run PR-Tracker on this computer. However ...";
			// 
			// OptionRemindMeLater
			// 
			this.OptionRemindMeLater.AutoSize = true;
			this.OptionRemindMeLater.Location = new System.Drawing.Point(30, 165);
			this.OptionRemindMeLater.Name = "OptionRemindMeLater";
			this.OptionRemindMeLater.Size = new System.Drawing.Size(14, 13);
			this.OptionRemindMeLater.TabIndex = 1;
			this.OptionRemindMeLater.TabStop = true;
			this.OptionRemindMeLater.UseVisualStyleBackColor = true;
			// 
			// OptionConfigureServerNow
			// 
			this.OptionConfigureServerNow.AutoSize = true;
			this.OptionConfigureServerNow.Location = new System.Drawing.Point(30, 206);
			this.OptionConfigureServerNow.Name = "OptionConfigureServerNow";
			this.OptionConfigureServerNow.Size = new System.Drawing.Size(305, 17);
			this.OptionConfigureServerNow.TabIndex = 2;
			this.OptionConfigureServerNow.TabStop = true;
			this.OptionConfigureServerNow.Text = "#I want to configure the server to accept connections now.";
			this.OptionConfigureServerNow.UseVisualStyleBackColor = true;
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(405, 282);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.Text = "#Next";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// OptionNoOtherConnections
			// 
			this.OptionNoOtherConnections.AutoSize = true;
			this.OptionNoOtherConnections.Location = new System.Drawing.Point(30, 238);
			this.OptionNoOtherConnections.Name = "OptionNoOtherConnections";
			this.OptionNoOtherConnections.Size = new System.Drawing.Size(301, 17);
			this.OptionNoOtherConnections.TabIndex = 5;
			this.OptionNoOtherConnections.TabStop = true;
			this.OptionNoOtherConnections.Text = "#I don\'t plan to have other users connect to this database.";
			this.OptionNoOtherConnections.UseVisualStyleBackColor = true;
			// 
			// lblRemindMeLater
			// 
			this.lblRemindMeLater.Location = new System.Drawing.Point(47, 164);
			this.lblRemindMeLater.Name = "lblRemindMeLater";
			this.lblRemindMeLater.Size = new System.Drawing.Size(408, 32);
			this.lblRemindMeLater.TabIndex = 6;
			this.lblRemindMeLater.Text = "#I want to start using PR-Tracker now. Remind me to configure this server to accep" +
    "t connections from PR-Tracker clients later.";
			// 
			// frmConfigureServerQuestion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(502, 323);
			this.ControlBox = false;
			this.Controls.Add(this.lblRemindMeLater);
			this.Controls.Add(this.OptionNoOtherConnections);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.OptionConfigureServerNow);
			this.Controls.Add(this.OptionRemindMeLater);
			this.Controls.Add(this.lblConfigureServerInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfigureServerQuestion";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "#Configure PR-Tracker Server";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
