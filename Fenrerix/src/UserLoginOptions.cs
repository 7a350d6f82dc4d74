/*
 * Provides a modal dialog for editing a short list of Windows logins, each stored in the list box
 * as one "domain\name" string. The caller fills it through the LoginOptions setter and sets
 * Username. The getter later splits each string back into a UserLogin. Add trims and checks both
 * text boxes before appending, and both Add and the setter disable further adds at maxLoginCount.
 * Remove refuses the entry that matches the running Windows login when the account being edited is
 * the current program user. OK and Cancel only set DialogResult.
 */
#region using

using System;
using System.Windows.Forms;

#endregion // using

namespace Fenrerix
{

    #region internal class frmUserLoginOptions : Form

    /// <summary>
    /// Summary description for frmUserLoginOptions.
    /// </summary>
    internal class frmUserLoginOptions : System.Windows.Forms.Form
    {
        #region Private Members

        /// <summary>
        /// Upper limit on entries: Add is disabled once the count reaches 4 and re-enabled by
        /// Remove.
        /// </summary>
        private const int maxLoginCount = 4;

        #endregion // Private Members

        #region Windows Designer
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ListBox listLoginOptions;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox txtLoginName;
        private System.Windows.Forms.TextBox txtDomain;
        /// <summary>
        /// Account whose logins are being edited; btnRemove_Click compares it with
        /// Program.User.Username.
        /// </summary>
        public string Username;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region frmUserLoginOptions Constructor
        public frmUserLoginOptions()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }
        #endregion 

        #region Disposal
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
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.listLoginOptions = new System.Windows.Forms.ListBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblLoginName);
            this.groupBox1.Controls.Add(this.lblDomain);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.txtLoginName);
            this.groupBox1.Controls.Add(this.txtDomain);
            this.groupBox1.Controls.Add(this.listLoginOptions);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Location = new System.Drawing.Point(24, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "#Login Options";
            // 
            // lblLoginName
            // 
            this.lblLoginName.Location = new System.Drawing.Point(173, 25);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.Size = new System.Drawing.Size(112, 16);
            this.lblLoginName.TabIndex = 12;
            this.lblLoginName.Text = "#Windows &Login Name";
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(17, 25);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(138, 16);
            this.lblDomain.TabIndex = 11;
            this.lblDomain.Text = "#&Domain or Computer Name";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(334, 38);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 10;
            this.buttonAdd.Text = "#&Add";
            this.buttonAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtLoginName
            // 
            this.txtLoginName.Location = new System.Drawing.Point(176, 41);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(109, 20);
            this.txtLoginName.TabIndex = 9;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(17, 41);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(138, 20);
            this.txtDomain.TabIndex = 8;
            // 
            // listLoginOptions
            // 
            this.listLoginOptions.FormattingEnabled = true;
            this.listLoginOptions.Location = new System.Drawing.Point(17, 95);
            this.listLoginOptions.Name = "listLoginOptions";
            this.listLoginOptions.Size = new System.Drawing.Size(270, 134);
            this.listLoginOptions.TabIndex = 5;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(334, 206);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "#&Remove";
            this.buttonRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(252, 277);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "#Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(148, 277);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "#OK";
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmUserLoginOptions
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(475, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmUserLoginOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#User Login Options";
            this.Load += new System.EventHandler(this.frmUserLoginDomain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Form Events

        #region frmUserLoginDomain_Load

        /// <summary>
        /// Replaces the "#" placeholder texts set in InitializeComponent with the text from
        /// Program.Text.
        /// </summary>
        private void frmUserLoginDomain_Load(object sender, System.EventArgs e)
        {
            Fonts.SetFonts(this);

            this.Text = Program.Text.UserLoginOptions;
            lblDomain.Text = Program.Text.DomainOrComputerName;
            lblLoginName.Text = Program.Text.WindowsLoginName;
            buttonAdd.Text = Program.Text.AddWAmp;
            buttonCancel.Text = Program.Text.Cancel;
            buttonOK.Text = Program.Text.OK;
            buttonRemove.Text = Program.Text.RemoveWAmp;
            groupBox1.Text = Program.Text.LoginOptions;

        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the domain \ login name pairs.
        /// </summary>        
        public System.Collections.Generic.List<UserLogin> LoginOptions
        {
            get
            {
                // A new list is built on each read from the list box strings, so changes made to
                // the returned list do not reach the dialog.
                System.Collections.Generic.List<UserLogin> list = new System.Collections.Generic.List<UserLogin>();

                foreach (string l in listLoginOptions.Items)
                {
                    string[] fields = l.Split('\\');
                    UserLogin u = new UserLogin();
                    u.Domain = fields[0];
                    u.WindowsUsername = fields[1];
                    list.Add(u);
                }
                return list;
            }
            set
            {
                // Appends without clearing, so a second assignment adds to the entries already
                // shown.
                foreach (UserLogin u in value)
                {
                    listLoginOptions.Items.Add(u.Domain + "\\" + u.WindowsUsername);
                }
                
                // A value already at or above the limit leaves Add disabled from the start.
                if (listLoginOptions.Items.Count >= frmUserLoginOptions.maxLoginCount)
                    buttonAdd.Enabled = false;

                if (listLoginOptions.Items.Count > 0)
                {
                    buttonRemove.Enabled = true;
                    listLoginOptions.SelectedIndex = 0;
                }
                else
                {
                    buttonRemove.Enabled = false;
                }
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // The trimmed text is written back, so the stored entry has no surrounding spaces and
            // input made only of spaces counts as empty.
            txtDomain.Text = txtDomain.Text.Trim();
            txtLoginName.Text = txtLoginName.Text.Trim();

            if (txtDomain.Text.Length == 0)
            {
                UIMessageBox.Show("You haven't entered a Domain or Computer Name", Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtDomain.Focus();
            }
            else if (txtLoginName.Text.Length == 0)
            {
                UIMessageBox.Show("You haven't entered a Windows Login Name", Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtLoginName.Focus();
            }
            else
            {
                string item =  txtDomain.Text + "\\" + txtLoginName.Text;
                // Items.Add returns the new index, so the new entry becomes the selection.
                listLoginOptions.SelectedIndex = listLoginOptions.Items.Add(item);
                txtDomain.Text = "";
                txtLoginName.Text = "";
                buttonRemove.Enabled = true;
                txtDomain.Focus();

                if (listLoginOptions.Items.Count >= frmUserLoginOptions.maxLoginCount)
                {
                    buttonAdd.Enabled = false;
                }
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // buttonOK has no DialogResult in the designer; setting it here closes the modal
            // dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Removes the selected domain \ login pair, unless it is the
        /// current Windows login of the user being edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            int index = listLoginOptions.SelectedIndex;
            // Entries are always strings, because both the setter and Add insert strings.
            string item = (string)listLoginOptions.Items[index];

            // Whole-string, case-sensitive match of the "domain\name" text against the running
            // Windows login.
            if (item == Program.WindowsUserName)
            {
                if (Program.User.Username == Username)
                {
                    string message = string.Format(Program.Text.MsgCantRemoveWindowsLogin, item);
                    UIMessageBox.Show(message, Program.Text.CantRemoveWindowsLogin, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            listLoginOptions.Items.RemoveAt(index);
            // One entry was just removed, so the count is now below the limit.
            buttonAdd.Enabled = true;

            if (listLoginOptions.Items.Count == 0)
            {
                buttonRemove.Enabled = false;

            }
            else
            {
                // Keeps the selection at the same slot, now the next entry, or steps back one if
                // the last entry was removed: removing index 2 of 3 selects index 1.
                if (index < listLoginOptions.Items.Count)
                {
                    listLoginOptions.SelectedIndex = index;
                }
                else
                {
                    listLoginOptions.SelectedIndex = index - 1;
                }
            }
        }
        #endregion // Properties

        #endregion // Form Events

    }

    #endregion // internal class frmUserLoginOptions : Form
}
