/*
 * A modal dialog for editing the users held in the Key field. On Load it replaces the "#"-marked
 * placeholder texts with strings from Program.Text and calls LoadUserList, which rebuilds the
 * grid's data source from the active users in Key.UserList. The add, change, remove,
 * default-privilege and security-mode handlers change Key directly, then reload the grid and
 * reselect a row. OK only closes the dialog. Cancel replaces Key with a fresh load of the key
 * file. Key must be assigned before the form is shown, because Load reads it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;

namespace Fenrerix
{
	internal class frmManageUsers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonAddUser;
		private System.Windows.Forms.Button buttonRemoveUser;
		private System.Windows.Forms.Button buttonChangeUserProperties;
		private System.Windows.Forms.Button buttonSetSecurityMode;
		private System.Windows.Forms.Button buttonSetDefaultUserPrivileges;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelLicensedUsers;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugridUserList;
		private System.Windows.Forms.Button buttonListEmailAddresses;

		/// <summary>
		/// Shared with the caller, and every handler reads or changes it in place. Cancel reassigns
		/// it, so the caller should read this field again after the dialog closes.
		/// </summary>
		public Key Key;
		private UltraDataSource uDataSourceUserList;

        public PrtrackerStrings Strings;

		public frmManageUsers()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The grid is bound to uDataSourceUserList, which has the columns Username and Privileges.
		/// It allows only single-row selection, and double-clicking a row opens
		/// ChangeUserProperties.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Username");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Privileges");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn14 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Username");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn15 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Privileges");
            this.buttonAddUser = new System.Windows.Forms.Button();
            this.buttonRemoveUser = new System.Windows.Forms.Button();
            this.buttonChangeUserProperties = new System.Windows.Forms.Button();
            this.buttonSetSecurityMode = new System.Windows.Forms.Button();
            this.buttonSetDefaultUserPrivileges = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelLicensedUsers = new System.Windows.Forms.Label();
            this.ugridUserList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uDataSourceUserList = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            this.buttonListEmailAddresses = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ugridUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceUserList)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAddUser
            // 
            this.buttonAddUser.Location = new System.Drawing.Point(376, 48);
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.Size = new System.Drawing.Size(160, 24);
            this.buttonAddUser.TabIndex = 0;
            this.buttonAddUser.Text = "#&Add User";
            this.buttonAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // buttonRemoveUser
            // 
            this.buttonRemoveUser.Location = new System.Drawing.Point(376, 88);
            this.buttonRemoveUser.Name = "buttonRemoveUser";
            this.buttonRemoveUser.Size = new System.Drawing.Size(160, 24);
            this.buttonRemoveUser.TabIndex = 1;
            this.buttonRemoveUser.Text = "#&Remove User";
            this.buttonRemoveUser.Click += new System.EventHandler(this.buttonRemoveUser_Click);
            // 
            // buttonChangeUserProperties
            // 
            this.buttonChangeUserProperties.Location = new System.Drawing.Point(376, 128);
            this.buttonChangeUserProperties.Name = "buttonChangeUserProperties";
            this.buttonChangeUserProperties.Size = new System.Drawing.Size(160, 24);
            this.buttonChangeUserProperties.TabIndex = 2;
            this.buttonChangeUserProperties.Text = "#&Change User Properties";
            this.buttonChangeUserProperties.Click += new System.EventHandler(this.btnChangeUserProperties_Click);
            // 
            // buttonSetSecurityMode
            // 
            this.buttonSetSecurityMode.Location = new System.Drawing.Point(376, 248);
            this.buttonSetSecurityMode.Name = "buttonSetSecurityMode";
            this.buttonSetSecurityMode.Size = new System.Drawing.Size(160, 24);
            this.buttonSetSecurityMode.TabIndex = 3;
            this.buttonSetSecurityMode.Text = "#Set Security &Mode";
            this.buttonSetSecurityMode.Click += new System.EventHandler(this.buttonSetSecurityMode_Click);
            // 
            // buttonSetDefaultUserPrivileges
            // 
            this.buttonSetDefaultUserPrivileges.Location = new System.Drawing.Point(376, 168);
            this.buttonSetDefaultUserPrivileges.Name = "buttonSetDefaultUserPrivileges";
            this.buttonSetDefaultUserPrivileges.Size = new System.Drawing.Size(160, 24);
            this.buttonSetDefaultUserPrivileges.TabIndex = 4;
            this.buttonSetDefaultUserPrivileges.Text = "#&Setup Default Privileges";
            this.buttonSetDefaultUserPrivileges.Click += new System.EventHandler(this.buttonSetDefaultUserPrivileges_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(463, 385);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(73, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "#Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(376, 385);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(73, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "#OK";
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelLicensedUsers
            // 
            this.labelLicensedUsers.Location = new System.Drawing.Point(373, 286);
            this.labelLicensedUsers.Name = "labelLicensedUsers";
            this.labelLicensedUsers.Size = new System.Drawing.Size(184, 48);
            this.labelLicensedUsers.TabIndex = 7;
            this.labelLicensedUsers.Text = "#This software is licensed for up to $LicensedUsers users.  $SelectedUsers users" +
                " have been selected.";
            // 
            // ugridUserList
            // 
            this.ugridUserList.DataSource = this.uDataSourceUserList;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugridUserList.DisplayLayout.Appearance = appearance1;
            this.ugridUserList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.Caption = "#User";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(155, 0);
            ultraGridColumn2.Header.Caption = "#Privileges";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.Indentation = 0;
            ultraGridBand1.IndentationGroupByRow = 0;
            ultraGridBand1.IndentationGroupByRowExpansionIndicator = 0;
            ultraGridBand1.UseRowLayout = true;
            this.ugridUserList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ugridUserList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridUserList.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridUserList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridUserList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridUserList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ugridUserList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridUserList.DisplayLayout.GroupByBox.ButtonConnectorColor = System.Drawing.Color.Transparent;
            this.ugridUserList.DisplayLayout.GroupByBox.ButtonConnectorStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridUserList.DisplayLayout.GroupByBox.Hidden = true;
            this.ugridUserList.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridUserList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ugridUserList.DisplayLayout.MaxColScrollRegions = 1;
            this.ugridUserList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugridUserList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugridUserList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugridUserList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ugridUserList.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ugridUserList.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ugridUserList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.ugridUserList.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.ugridUserList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ugridUserList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugridUserList.DisplayLayout.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridUserList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugridUserList.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridUserList.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.None;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugridUserList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugridUserList.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugridUserList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugridUserList.DisplayLayout.Override.CellPadding = 0;
            this.ugridUserList.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridUserList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugridUserList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ugridUserList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugridUserList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ugridUserList.DisplayLayout.Override.RowAppearance = appearance11;
            this.ugridUserList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugridUserList.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ugridUserList.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            this.ugridUserList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugridUserList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugridUserList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugridUserList.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugridUserList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ugridUserList.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugridUserList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugridUserList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugridUserList.DisplayLayout.UseFixedHeaders = true;
            this.ugridUserList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ugridUserList.Location = new System.Drawing.Point(25, 24);
            this.ugridUserList.Name = "ugridUserList";
            this.ugridUserList.Size = new System.Drawing.Size(321, 384);
            this.ugridUserList.TabIndex = 11;
            this.ugridUserList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ugridUserList_DoubleClickRow);
            // 
            // uDataSourceUserList
            // 
            this.uDataSourceUserList.Band.Columns.AddRange(new object[] {
            ultraDataColumn14,
            ultraDataColumn15});
            this.uDataSourceUserList.CellDataRequested += new Infragistics.Win.UltraWinDataSource.CellDataRequestedEventHandler(this.uDataSourceUserList_CellDataRequested);
            // 
            // buttonListEmailAddresses
            // 
            this.buttonListEmailAddresses.Location = new System.Drawing.Point(376, 208);
            this.buttonListEmailAddresses.Name = "buttonListEmailAddresses";
            this.buttonListEmailAddresses.Size = new System.Drawing.Size(160, 23);
            this.buttonListEmailAddresses.TabIndex = 12;
            this.buttonListEmailAddresses.Text = "#List Email Addresses";
            this.buttonListEmailAddresses.Click += new System.EventHandler(this.buttonListEmailAddresses_Click);
            // 
            // frmManageUsers
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(568, 429);
            this.ControlBox = false;
            this.Controls.Add(this.buttonListEmailAddresses);
            this.Controls.Add(this.ugridUserList);
            this.Controls.Add(this.labelLicensedUsers);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSetDefaultUserPrivileges);
            this.Controls.Add(this.buttonSetSecurityMode);
            this.Controls.Add(this.buttonChangeUserProperties);
            this.Controls.Add(this.buttonRemoveUser);
            this.Controls.Add(this.buttonAddUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmManageUsers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#Manage Users";
            this.Load += new System.EventHandler(this.frmManageUsers_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ugridUserList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceUserList)).EndInit();
            this.ResumeLayout(false);

		}

        #region Form Events

        /// <summary>
        /// Setting DialogResult closes the modal dialog; edits to Key are not written anywhere by
        /// this handler.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonOK_Click");
            DialogResult = DialogResult.OK;
		}

        private void btnAddUser_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonAddUser_Click");
            frmSetupUser frm = null;
            try
            {
                frm = new frmSetupUser();
                frm.Tag = "Add User";
                // A new user starts from the key's default privileges.
                frm.UserPrivileges = Key.DefaultUserPrivileges;
                DialogResult r = frm.ShowDialog(this);
                if (r == DialogResult.OK)
                {
                    User tmpUser = frm.User;
                    // If the username is already in the list, the new entry replaces the old one
                    // and takes over its UserID, so there is no duplicate.
                    User existingUser = Key.GetUser(tmpUser.Username);
                    if (existingUser != null)
                    {
                        ExManager.AddEventTag("User already exists");
                        tmpUser.UserID = existingUser.UserID;
                        Key.UserList.Remove(existingUser);
                        Key.UserList.Add(tmpUser);
                    }
                    else
                    {
                        // The next ID comes from the list size, which includes inactive users. For
                        // example, with 3 entries the new user gets ID 4.
                        tmpUser.UserID = Key.UserList.Count + 1;
                        Key.UserList.Add(tmpUser);
                    }
                    // Reloading activates row 0; FindUser then moves the selection to the user
                    // just saved.
                    LoadUserList(0);
                    FindUser(frm.User.Username);
                }
            }
            finally
            {
                if (frm != null)
                    frm.Dispose();
            }
		}

        private void buttonListEmailAddresses_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonListEmailAddresses_Click");
            // The email list dialog receives the same Key, so it sees any unsaved edits.
            frmEmailAddressList frm = new frmEmailAddressList(Key);
            frm.ShowDialog();
        }

        private void frmManageUsers_Load(object sender, System.EventArgs e)
        {
            ExManager.AddEventTag("frmManageUsers_Load");
            Fonts.SetFonts(this);
            this.Text = Program.Text.ManageUsersWoAmp;
            this.buttonAddUser.Text = Program.Text.AddUserWAmp;
            this.buttonCancel.Text = Program.Text.Cancel;
            this.buttonChangeUserProperties.Text = Program.Text.ChangeUserPropertiesWAmp;
            this.buttonListEmailAddresses.Text = Program.Text.ListEmailAddresses;
            this.buttonOK.Text = Program.Text.OK;
            this.buttonRemoveUser.Text = Program.Text.RemoveUser;
            this.buttonSetDefaultUserPrivileges.Text = Program.Text.SetupDefaultPrivileges;
            this.buttonSetSecurityMode.Text = Program.Text.SetSecurityMode;
            this.ugridUserList.DisplayLayout.Bands[0].Columns[0].Header.Caption = Program.Text.UsernameWoAmp;
            this.ugridUserList.DisplayLayout.Bands[0].Columns[1].Header.Caption = Program.Text.Privileges;
            LoadUserList(0);
        }

        /// <summary>
        /// Rebuilds all grid rows and the license label. activeIndex selects a row only when it is
        /// inside 0..Rows.Count-1; otherwise this call activates no row.
        /// </summary>
        public void LoadUserList(int activeIndex)
        {
            // Licensed Users
            int t = 0;
            // A negative LicensedUsers600 leaves the total at 0. Otherwise, for example, 5
            // licensed plus 10 subscribed shows 15.
            if (Key.LicensedUsers600 >= 0)
                t = Key.LicensedUsers600 + Key.SubscribedUsers;

            // Load User List
            uDataSourceUserList.Rows.Clear();
            int count = 0;
            foreach (User u in Key.UserList)
            {
                if (u.IsActive)
                {
                    // Rows are inserted at the running count, so they keep the UserList order.
                    // When the loop ends, count equals the number of active users shown.
                    this.uDataSourceUserList.Rows.Insert(count++, true, u.Username, u.Privileges.PrivilegesString);
                }
            }

            this.ugridUserList.DisplayLayout.Bands[0].Columns[0].SortIndicator = SortIndicator.Ascending;
            if (activeIndex >= 0 && activeIndex < this.ugridUserList.Rows.Count)
                this.ugridUserList.ActiveRow = this.ugridUserList.Rows[activeIndex];
            this.ugridUserList.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            this.labelLicensedUsers.Text = string.Format(Program.Text.LabelLicense, t, count);
            // This check reads Program.Key, not this form's Key. A subscription count of 100000
            // hides the license text.
            if (Program.Key.SubscribedUsers == 100000) this.labelLicensedUsers.Text = "";
        }

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonCancel_Click");
            // Reloading from the key file puts back the stored user list in the Key field.
            Key = Key.Load(Program.DatabaseFolder + "\\prtracker.key");

            DialogResult = DialogResult.Cancel;
        }

		private void buttonRemoveUser_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonRemoveUser_Click");
            // Nothing happens when no row is active.
            UltraGridRow aRow = this.ugridUserList.ActiveRow;
            if (aRow == null) return;
            int rowIndex = this.ugridUserList.ActiveRow.Index;
            
            string username = aRow.Cells["Username"].Text;
            // The user named in Program.Settings.User cannot be removed from this dialog.
            if (username == Program.Settings.User)
            {
                UIMessageBox.Show(Program.Text.MsgCantRemoveFromUserList, Program.Text.CantRemoveUser, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                foreach (User u in Key.UserList)
                {
                    // Removal only marks matching entries inactive; they stay in Key.UserList, so
                    // they still count toward the next new UserID.
                    if (u.Username == username)
                    {
                        u.IsActive = false;
                    }
                }

                // This keeps the selection on a row that still exists. With 4 rows, removing index
                // 3 gives 4 < 5, so the selection moves to index 2. Removing the only row gives
                // -1, and LoadUserList then selects nothing.
                if (this.ugridUserList.Rows.Count < rowIndex + 2)
                {
                    rowIndex--;
                }

                LoadUserList(rowIndex);
            }
		}

        /// <summary>
        /// The match ignores case. If several rows match, the last one becomes active. When nothing
        /// matches, the active row is left unchanged.
        /// </summary>
        private void FindUser(string username)
        {
            for (int i = 0; i < this.ugridUserList.Rows.Count; i++)
            {
                if ((((string)ugridUserList.Rows[i].Cells["Username"].Value).ToLower() == username.ToLower()))
                {
                    this.ugridUserList.ActiveRow = this.ugridUserList.Rows[i];
                }
            }
        }

        private void btnChangeUserProperties_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonChangeUserProperties_Click");
            ChangeUserProperties();
        }

        private void ugridUserList_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            ExManager.AddEvent("ugridUserList_DoubleClickRox");
            ChangeUserProperties();
        }

   		/// <summary>
   		/// The dialog gets the current defaults only when they are set, and its result is stored
   		/// only on OK.
   		/// </summary>
   		private void buttonSetDefaultUserPrivileges_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonSetDefaultUserPrivileges_Click");
                        
            frmDefaultUserPrivileges frm = new frmDefaultUserPrivileges();
            if (Key.DefaultUserPrivileges != null)
            {
                frm.UserPrivileges = Key.DefaultUserPrivileges;
            }

            DialogResult dialogResult = frm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                Key.DefaultUserPrivileges = frm.UserPrivileges;
            }
		}

        private void buttonSetSecurityMode_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonSetSecurityMode_Click");
            frmUserSecurity frm = new frmUserSecurity();
            // The dialog starts with the key's current mode, and the mode is written back only on
            // OK.
            frm.UserSecurityMode = Key.UserSecurityMode;
            DialogResult dialogResult = frm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                Key.UserSecurityMode = frm.UserSecurityMode;
            }        
        }

        private void ChangeUserProperties()
        {
            
            
            frmSetupUser frm = null;
            try
            {
                // The dialog is created before the active-row check, so the early return still
                // reaches the finally block that disposes it.
                frm = new frmSetupUser();
                frm.Tag = "Change User";
                if (ugridUserList.ActiveRow == null) return;
                string username = (string)ugridUserList.ActiveRow.Cells["Username"].Value;
                User u = Key.GetUser(username);
                frm.User = u;
                DialogResult r = frm.ShowDialog(this);
                if (r == DialogResult.OK)
                {
                    // On OK, the edited User object replaces the original one in the list.
                    Key.UserList.Remove(u);
                    Key.UserList.Add(frm.User);
                }

                // The reload runs even after Cancel. Reselection uses the username the user had
                // before the dialog was opened.
                LoadUserList(0);
                FindUser(u.Username);
            }
            finally
            {
                if (frm != null)
                    frm.Dispose();
            }           
        }

        private void uDataSourceUserList_CellDataRequested(object sender, CellDataRequestedEventArgs e)
        {

        }
        #endregion

	}
}
