/*
 * Modal dialog that collects a web address and its link text, both read back trimmed through
 * WebAddress and LinkText. On Load it applies the shared fonts and replaces the resource captions
 * with Program.Text strings. Entering the empty link-text box copies the address into it. The OK
 * handler closes the dialog with OK only after both boxes hold non-blank text, while Cancel, or
 * Escape through CancelButton, closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix 
{
	/// <summary>
	/// Dialog for entering a web address and its link text.
	/// </summary>
	internal class frmInsertHyperlink : System.Windows.Forms.Form
	{
        #region Windows Form Designer
        private System.Windows.Forms.Label labelWebAddress;
        private System.Windows.Forms.Label labelLinkText;
        private TextBox textBoxWebAddress;
        private TextBox textBoxLinkText;
        private Button buttonOK;
        private Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmInsertHyperlink()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsertHyperlink));
            this.labelWebAddress = new System.Windows.Forms.Label();
            this.labelLinkText = new System.Windows.Forms.Label();
            this.textBoxWebAddress = new System.Windows.Forms.TextBox();
            this.textBoxLinkText = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelWebAddress
            // 
            resources.ApplyResources(this.labelWebAddress, "labelWebAddress");
            this.labelWebAddress.Name = "labelWebAddress";
            // 
            // labelLinkText
            // 
            resources.ApplyResources(this.labelLinkText, "labelLinkText");
            this.labelLinkText.Name = "labelLinkText";
            // 
            // textBoxWebAddress
            // 
            resources.ApplyResources(this.textBoxWebAddress, "textBoxWebAddress");
            this.textBoxWebAddress.Name = "textBoxWebAddress";
            // 
            // textBoxLinkText
            // 
            resources.ApplyResources(this.textBoxLinkText, "textBoxLinkText");
            this.textBoxLinkText.Name = "textBoxLinkText";
            this.textBoxLinkText.Enter += new System.EventHandler(this.textBoxLinkText_Enter);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // frmInsertHyperlink
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxLinkText);
            this.Controls.Add(this.textBoxWebAddress);
            this.Controls.Add(this.labelLinkText);
            this.Controls.Add(this.labelWebAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmInsertHyperlink";
            this.Load += new System.EventHandler(this.frmInsertHyperlink_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		
		/// <summary>
		/// The getter trims but the setter stores the text as given, so setting " x " reads back as
		/// "x".
		/// </summary>
		public string WebAddress
		{
			get {return textBoxWebAddress.Text.Trim();}
			set {textBoxWebAddress.Text = value;}
		}
		public string LinkText
		{
			get {return textBoxLinkText.Text.Trim();}
			set {textBoxLinkText.Text = value;}
		}

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ExManager.AddEvent("buttonOK_Click");

            string msg;

            // Checked on the trimmed text, so an address of only spaces counts as blank; returning
            // without setting DialogResult keeps the dialog open with focus on the offending box.
            if (textBoxWebAddress.Text.Trim() == "")
            {
                msg = String.Format(Program.Text.MsgFieldMayNotBeBlank, Program.Text.WebAddress);
                UIMessageBox.Show(msg,
                    Program.Text.InvalidInput, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                textBoxWebAddress.Focus();
                return;
            }

            if (textBoxLinkText.Text.Trim() == "")
            {
                msg = String.Format(Program.Text.MsgFieldMayNotBeBlank, Program.Text.LinkText);
                UIMessageBox.Show(msg,
                    Program.Text.InvalidInput, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                textBoxLinkText.Focus();
                return;
            }


            // Setting DialogResult on a modal form closes it; buttonOK has no DialogResult of its
            // own, so this line is the way to OK, including when Enter fires it as AcceptButton.
            DialogResult = DialogResult.OK;
        }

        private void textBoxLinkText_Enter(object sender, EventArgs e)
        {
            ExManager.AddEvent("textBoxLinkText_Enter");
            // Only a truly empty box is prefilled, so text the user already typed is kept;
            // selecting all lets the next keystroke replace the copied address.
            if (textBoxLinkText.Text == "")
            {
                textBoxLinkText.Text = textBoxWebAddress.Text;
                textBoxLinkText.SelectAll();
            }
        }

        private void frmInsertHyperlink_Load(object sender, EventArgs e)
        {
            ExManager.AddEvent("frmInsertHyperlink_Load");

            Fonts.SetFonts(this);

            buttonCancel.Text = Program.Text.Cancel;
            buttonOK.Text = Program.Text.OK;
            labelLinkText.Text = Program.Text.LinkText;
            labelWebAddress.Text = Program.Text.WebAddress;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        
    }
}
