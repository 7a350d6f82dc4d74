/*
 * Runs a modal dialog that asks whether to save a query and collects its name and a startup-query
 * flag. On load it logs an event, applies fonts and sets every caption from Program.Text. Yes
 * checks the trimmed name against Program.QuerySettings. If the name is taken, it warns and keeps
 * the dialog open; otherwise it closes with Yes. The caller then reads QueryName and
 * MakeStartupQuery.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Fenrerix {
	internal class frmSaveQuery : System.Windows.Forms.Form {
        #region frmSaveQuery
        private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;
		private System.Windows.Forms.CheckBox chkStartupQuery;
		private System.Windows.Forms.Label labelAddQuery;
		private System.Windows.Forms.Label labelQueryName;
		private System.Windows.Forms.TextBox txtQueryName;
	
		#endregion // frmSaveQuery
	
		private System.ComponentModel.Container components = null;
	
		public frmSaveQuery() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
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
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveQuery));
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.chkStartupQuery = new System.Windows.Forms.CheckBox();
            this.labelAddQuery = new System.Windows.Forms.Label();
            this.labelQueryName = new System.Windows.Forms.Label();
            this.txtQueryName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            resources.ApplyResources(this.buttonYes, "buttonYes");
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonNo, "buttonNo");
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // chkStartupQuery
            // 
            resources.ApplyResources(this.chkStartupQuery, "chkStartupQuery");
            this.chkStartupQuery.Name = "chkStartupQuery";
            // 
            // labelAddQuery
            // 
            resources.ApplyResources(this.labelAddQuery, "labelAddQuery");
            this.labelAddQuery.Name = "labelAddQuery";
            // 
            // labelQueryName
            // 
            resources.ApplyResources(this.labelQueryName, "labelQueryName");
            this.labelQueryName.Name = "labelQueryName";
            // 
            // txtQueryName
            // 
            resources.ApplyResources(this.txtQueryName, "txtQueryName");
            this.txtQueryName.Name = "txtQueryName";
            // 
            // frmSaveQuery
            // 
            this.AcceptButton = this.buttonYes;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonNo;
            this.ControlBox = false;
            this.Controls.Add(this.txtQueryName);
            this.Controls.Add(this.labelQueryName);
            this.Controls.Add(this.labelAddQuery);
            this.Controls.Add(this.chkStartupQuery);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Name = "frmSaveQuery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSaveQuery_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code
    
    #region Load
        private void frmSaveQuery_Load(object sender, System.EventArgs e) {
            ExManager.AddEvent("frmSaveQuery_Load");
            Fonts.SetFonts(this);
            // These captions replace any text ApplyResources gave the controls, because Load runs
            // after InitializeComponent.
            this.Text = Program.Text.SaveQuery;
            this.labelAddQuery.Text = Program.Text.AddToQueryMenu;
            this.labelQueryName.Text = Program.Text.QueryNameWAmp;
            this.chkStartupQuery.Text = Program.Text.MakeThisStartupQuery;
            this.buttonNo.Text = Program.Text.NoWAmp;
            this.buttonYes.Text = Program.Text.YesWAmp;
        }
        #endregion // Load
    
        #region MakeStartupQuery
        /// <summary>
        /// Read-only; it means something only after the dialog closes with Yes.
        /// </summary>
        public bool MakeStartupQuery {
            get {
                return this.chkStartupQuery.Checked;
            }
        } //MakeStartupQuery
        #endregion

        #region QueryName
        /// <summary>
        /// The getter trims but the setter stores the value as given, so setting " Sales " reads
        /// back as "Sales".
        /// </summary>
        public string QueryName {
            get { 
                return this.txtQueryName.Text.Trim();
            }
            set  {
                this.txtQueryName.Text = value;
            }
        }
        #endregion

        #region Button Clicks
        private void buttonYes_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonYes_Click");
            //check that the query name is not already in use
            if (Program.QuerySettings.QueryNameAlreadyInUse(this.txtQueryName.Text.Trim())) {
                string msg = string.Format(Program.Text.MsgQueryNameInUse, this.txtQueryName.Text.Trim());
                UIMessageBox.Show(msg, Program.Text.InvalidQueryName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } else {
                //close the form
                this.DialogResult = DialogResult.Yes;
            }
        }

        private void buttonNo_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonNo_Click");
            // Escape also arrives here because buttonNo is the CancelButton.
            this.DialogResult = DialogResult.No;
        }
		#endregion // Button Clicks
	}
}
