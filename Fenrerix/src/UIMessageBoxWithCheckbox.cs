/*
 * Asks a yes/no question with a "don't warn me again" checkbox in a modal dialog that has no
 * control box, so only its two buttons close it through DialogResult. The constructor first builds
 * the controls and then replaces their placeholder texts with localized ones, so Localization must
 * run after InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for UIMessageBoxWithCheckbox.
	/// </summary>
	internal class UIMessageBoxWithCheckbox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxDontWarn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UIMessageBoxWithCheckbox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localization();
		}

		private void Localization()
		{
			buttonNo.Text = Program.Text.No;
			buttonYes.Text = Program.Text.Yes;
			checkBoxDontWarn.Text = Program.Text.DontWarnMeAgain;
			label1.Text = Program.Text.MsgDontWarnMeAgain;
		}

		/// <summary>
		/// Only Yes records the checkbox, overwriting the stored DontWarnConnectWithoutHTTPS flag
		/// whether it is checked or not; assigning DialogResult closes the modal form.
		/// </summary>
		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			Program.Settings.DontWarnConnectWithoutHTTPS = checkBoxDontWarn.Checked;
			DialogResult = DialogResult.Yes;
		}

		/// <summary>
		/// No leaves the stored setting unchanged, even when the box is checked.
		/// </summary>
		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.No;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxDontWarn = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxDontWarn
			// 
			this.checkBoxDontWarn.AutoSize = true;
			this.checkBoxDontWarn.Location = new System.Drawing.Point(24, 57);
			this.checkBoxDontWarn.Name = "checkBoxDontWarn";
			this.checkBoxDontWarn.Size = new System.Drawing.Size(130, 17);
			this.checkBoxDontWarn.TabIndex = 0;
			this.checkBoxDontWarn.Text = "#Don\'t warn me again";
			this.checkBoxDontWarn.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(21, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(293, 36);
			this.label1.TabIndex = 1;
			this.label1.Text = "#The prtracker.asmx address should begin with https.  Do you want to continue?";
			// 
			// buttonYes
			// 
			this.buttonYes.Location = new System.Drawing.Point(66, 85);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.TabIndex = 2;
			this.buttonYes.Text = "#Yes";
			this.buttonYes.UseVisualStyleBackColor = true;
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// buttonNo
			// 
			this.buttonNo.Location = new System.Drawing.Point(187, 86);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.TabIndex = 3;
			this.buttonNo.Text = "#No";
			this.buttonNo.UseVisualStyleBackColor = true;
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// UIMessageBoxWithCheckbox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(329, 130);
			this.ControlBox = false;
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBoxDontWarn);
			this.Name = "UIMessageBoxWithCheckbox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Warning";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
