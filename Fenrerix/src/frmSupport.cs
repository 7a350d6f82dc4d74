/*
 * Support dialog showing the administrator contact text and two underlined blue labels that act as
 * links. On load it swaps the designer captions for text from Program.Text. It shows the contact
 * information from Program.Key, or a not-provided message when that is null or empty. Clicking or
 * double-clicking a label logs the event and opens the label's address in a new process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Diagnostics;

using Fenrerix;

namespace Fenrerix
{
	class frmSupport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtAdminInfo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelTechSupport;
		private System.Windows.Forms.Label labelKnowledgeBase;
		private System.ComponentModel.Container components = null;

		public frmSupport()
		{

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.txtAdminInfo = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelTechSupport = new System.Windows.Forms.Label();
			this.labelKnowledgeBase = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtAdminInfo
			// 
			this.txtAdminInfo.Location = new System.Drawing.Point(24, 40);
			this.txtAdminInfo.Multiline = true;
			this.txtAdminInfo.Name = "txtAdminInfo";
			this.txtAdminInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtAdminInfo.Size = new System.Drawing.Size(272, 128);
			this.txtAdminInfo.TabIndex = 2;
			this.txtAdminInfo.Text = "YOUR COMPANY HAS NOT SUPPLIED  THIS  INFORMATION YET\r\n\r\nTo enter contact information" +
				" for company PR-Tracker administrators, do menu Setup | Administrator Contact.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(227, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "#&PR-Tracker Administrator Contact Information";
			// 
			// labelTechSupport
			// 
			this.labelTechSupport.AutoSize = true;
			this.labelTechSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTechSupport.ForeColor = System.Drawing.Color.Blue;
			this.labelTechSupport.Location = new System.Drawing.Point(52, 183);
			this.labelTechSupport.Name = "labelTechSupport";
			this.labelTechSupport.Size = new System.Drawing.Size(219, 13);
			this.labelTechSupport.TabIndex = 5;
			this.labelTechSupport.Text = "http://www.vendor.example/TechSupport.html";
			this.labelTechSupport.DoubleClick += new System.EventHandler(this.labelTechSupport_DoubleClick);
			this.labelTechSupport.Click += new System.EventHandler(this.labelTechSupport_Click);
			// 
			// labelKnowledgeBase
			// 
			this.labelKnowledgeBase.AutoSize = true;
			this.labelKnowledgeBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelKnowledgeBase.ForeColor = System.Drawing.Color.Blue;
			this.labelKnowledgeBase.Location = new System.Drawing.Point(33, 206);
			this.labelKnowledgeBase.Name = "labelKnowledgeBase";
			this.labelKnowledgeBase.Size = new System.Drawing.Size(254, 13);
			this.labelKnowledgeBase.TabIndex = 6;
			this.labelKnowledgeBase.Text = "http://www.vendor.example/asp/KnowledgeBase.asp";
			this.labelKnowledgeBase.DoubleClick += new System.EventHandler(this.labelKnowledgeBase_DoubleClick);
			this.labelKnowledgeBase.Click += new System.EventHandler(this.labelKnowledgeBase_Click);
			// 
			// frmSupport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(320, 239);
			this.Controls.Add(this.labelKnowledgeBase);
			this.Controls.Add(this.labelTechSupport);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtAdminInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSupport";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Technical Support";
			this.Load += new System.EventHandler(this.frmSupport_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void frmSupport_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("frmSupport_Load");
			Fenrerix.Fonts.SetFonts (this);
			this.Text = Program.Text.TechSupportWoAmp;
			this.txtAdminInfo.Text = Program.Text.ContactInfoForNotProvided;

			this.label1.Text =  Program.Text.PRTrackerAdminContact;

			if (string.IsNullOrEmpty(Program.Key.AdministratorContactInformation))
			{
				this.txtAdminInfo.Text = Program.Text.ContactInfoForNotProvided;
			}
			else
			{
				this.txtAdminInfo.Text = Program.Key.AdministratorContactInformation;
			}

		}

		/// <summary>
		/// The Click and DoubleClick handlers of each label log their own event names but open the
		/// same address.
		/// </summary>
		private void labelTechSupport_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("labelTechSupport_Click");
			VisitLink ("http://www.vendor.example/TechSupport.html");
		}

		private void labelKnowledgeBase_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("labelKnowledgeBase_Click");
			VisitLink ("http://www.vendor.example/asp/KnowledgeBase.asp");
		}

		private void labelTechSupport_DoubleClick(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("labelTechSupport_DoubleClick");
			VisitLink ("http://www.vendor.example/TechSupport.html");
		}

		private void labelKnowledgeBase_DoubleClick(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("labelKnowledgeBase_DoubleClick");
			VisitLink ("http://www.vendor.example/asp/KnowledgeBase.asp");
		}

		private void VisitLink (string link)
		{
			// Runs the program named iexplore with the address as its command-line argument
			// instead of passing the address to the default browser. The call returns once the
			// process has started, without waiting for it.
			Process ProcessObject = new Process();
			ProcessObject.StartInfo.FileName="iexplore";
			ProcessObject.StartInfo.Arguments=link;
			ProcessObject.Start();
		}

	}
}
