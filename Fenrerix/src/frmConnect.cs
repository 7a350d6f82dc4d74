/*
 * Runs a modal connection dialog with two tabs: a network client tab, offering file-server or
 * client-server mode, and a web client tab, which takes a web service address and an optional
 * login. On Load, LoadConnectionSettings fills the controls from Program.Settings, and the radio
 * button and checkbox handlers then enable, clear or refill the matching fields as the user
 * switches options. Connect validates the inputs of the chosen mode, writes them into
 * Program.Settings and calls Program.ConnectWithSettings. On success it saves the settings and
 * closes with OK. Cancel closes with Cancel and Work Offline closes with No, so the caller can
 * tell the three outcomes apart.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;

namespace Fenrerix {
    /// <summary>
    /// Dialog form whose result tells the caller how the user chose to connect; all persisted state
    /// goes through the shared Program.Settings object rather than fields of the form.
    /// </summary>
    internal class frmConnect : System.Windows.Forms.Form {
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        /// <summary>
        /// Holds a single spring-sized panel, created in InitializeComponent, which StatusMessage
        /// writes to.
        /// </summary>
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
        /// <summary>
        /// WinForms timer used only by Wait1Second; its Tick is delivered on the UI thread through
        /// the message loop.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.RadioButton optFileServerMode;
        private System.Windows.Forms.RadioButton optClientServerMode;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtDatabaseFolder;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblServer;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.TextBox txtInternetAddress;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName1;
        private System.Windows.Forms.Label lblInternet;
        private System.Windows.Forms.CheckBox chkConnectWOlogin;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtLoginName;
        private System.Windows.Forms.TextBox txtUsername1;
        private System.Windows.Forms.CheckBox chkRememberPassword;
        /// <summary>
        /// Besides its caption, the text of this button decides which branch buttonConnect_Click
        /// validates, so every caption change must use the Program.Text values compared there.
        /// </summary>
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonWorkOffline;
        private System.Windows.Forms.Button buttonAdvanced;
        private System.Windows.Forms.CheckBox chkAlwaysUseSameSettings;

        /// <summary>
        /// Set by timer1_Tick and polled by Wait1Second's message-pumping loop.
        /// </summary>
        private bool m_timeElapsed = false;

        /// <summary>
        /// Captions are assigned after InitializeComponent so that the Program.Text strings replace
        /// the texts applied from resources.
        /// </summary>
        public frmConnect() {
            InitializeComponent();

            // Load captions
            Text = Program.Text.ConnectPrtracker;
            buttonCancel.Text = Program.Text.Cancel;
            buttonHelp.Text = Program.Text.HelpWAmp;
            buttonWorkOffline.Text = Program.Text.WOfflineWAmp;
            
            chkAlwaysUseSameSettings.Text = Program.Text.AlwaysUseSettingsToConnect;

            // File Server Tab
            optFileServerMode.Text = Program.Text.ConnectFileServerMode;
            optClientServerMode.Text = Program.Text.ConnectClientServerMode;
            lblServer.Text = Program.Text.Server;
            lblDatabase.Text = Program.Text.DatabaseFolder;
            lblUsername.Text = Program.Text.UsernameWAmpU;

            // Web Client Tab
            lblUserName1.Text = Program.Text.UsernameWAmpU;
            lblInternet.Text = Program.Text.InternetAspAddress;
            lblPassword.Text = Program.Text.PasswordWAmp;
            lblLoginName.Text = Program.Text.LoginNameWAmp;
            chkRememberPassword.Text = Program.Text.RememberPassword;
            chkConnectWOlogin.Text = Program.Text.ConnectWologinAndPassword;

            // Top pages
            ultraTabControl1.Tabs[0].Text = Program.Text.ConnectNetworkClient;
            ultraTabControl1.Tabs[1].Text = Program.Text.ConnectWebClient;

            // Advanced
            buttonAdvanced.Text = Program.Text.AdvancedWAmp;
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) 
                    {
                    components.Dispose();
                    }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Designer layout: builds both tab pages, applies resource texts and positions, and wires
        /// the event handlers. optFileServerMode is checked before its CheckedChanged handler is
        /// attached, so that handler does not run during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnect));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.optClientServerMode = new System.Windows.Forms.RadioButton();
            this.optFileServerMode = new System.Windows.Forms.RadioButton();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.txtDatabaseFolder = new System.Windows.Forms.TextBox();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtUsername1 = new System.Windows.Forms.TextBox();
            this.lblUserName1 = new System.Windows.Forms.Label();
            this.chkRememberPassword = new System.Windows.Forms.CheckBox();
            this.chkConnectWOlogin = new System.Windows.Forms.CheckBox();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.lblInternet = new System.Windows.Forms.Label();
            this.txtInternetAddress = new System.Windows.Forms.TextBox();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.buttonWorkOffline = new System.Windows.Forms.Button();
            this.chkAlwaysUseSameSettings = new System.Windows.Forms.CheckBox();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.buttonAdvanced);
            this.ultraTabPageControl1.Controls.Add(this.lblUsername);
            this.ultraTabPageControl1.Controls.Add(this.lblServer);
            this.ultraTabPageControl1.Controls.Add(this.txtUsername);
            this.ultraTabPageControl1.Controls.Add(this.txtServer);
            this.ultraTabPageControl1.Controls.Add(this.optClientServerMode);
            this.ultraTabPageControl1.Controls.Add(this.optFileServerMode);
            this.ultraTabPageControl1.Controls.Add(this.lblDatabase);
            this.ultraTabPageControl1.Controls.Add(this.txtDatabaseFolder);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // buttonAdvanced
            // 
            resources.ApplyResources(this.buttonAdvanced, "buttonAdvanced");
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // lblUsername
            // 
            this.lblUsername.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // lblServer
            // 
            this.lblServer.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.Name = "lblServer";
            // 
            // txtUsername
            // 
            resources.ApplyResources(this.txtUsername, "txtUsername");
            this.txtUsername.Name = "txtUsername";
            // 
            // txtServer
            // 
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.Name = "txtServer";
            // 
            // optClientServerMode
            // 
            resources.ApplyResources(this.optClientServerMode, "optClientServerMode");
            this.optClientServerMode.BackColor = System.Drawing.Color.Transparent;
            this.optClientServerMode.Name = "optClientServerMode";
            this.optClientServerMode.UseVisualStyleBackColor = false;
            this.optClientServerMode.CheckedChanged += new System.EventHandler(this.optClientServerMode_CheckedChanged);
            // 
            // optFileServerMode
            // 
            resources.ApplyResources(this.optFileServerMode, "optFileServerMode");
            this.optFileServerMode.BackColor = System.Drawing.Color.Transparent;
            this.optFileServerMode.Checked = true;
            this.optFileServerMode.Name = "optFileServerMode";
            this.optFileServerMode.TabStop = true;
            this.optFileServerMode.UseVisualStyleBackColor = false;
            this.optFileServerMode.CheckedChanged += new System.EventHandler(this.optFileServerMode_CheckedChanged);
            // 
            // lblDatabase
            // 
            this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDatabase, "lblDatabase");
            this.lblDatabase.Name = "lblDatabase";
            // 
            // txtDatabaseFolder
            // 
            resources.ApplyResources(this.txtDatabaseFolder, "txtDatabaseFolder");
            this.txtDatabaseFolder.Name = "txtDatabaseFolder";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.txtUsername1);
            this.ultraTabPageControl2.Controls.Add(this.lblUserName1);
            this.ultraTabPageControl2.Controls.Add(this.chkRememberPassword);
            this.ultraTabPageControl2.Controls.Add(this.chkConnectWOlogin);
            this.ultraTabPageControl2.Controls.Add(this.txtLoginName);
            this.ultraTabPageControl2.Controls.Add(this.txtPassword);
            this.ultraTabPageControl2.Controls.Add(this.lblPassword);
            this.ultraTabPageControl2.Controls.Add(this.lblLoginName);
            this.ultraTabPageControl2.Controls.Add(this.lblInternet);
            this.ultraTabPageControl2.Controls.Add(this.txtInternetAddress);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // txtUsername1
            // 
            resources.ApplyResources(this.txtUsername1, "txtUsername1");
            this.txtUsername1.Name = "txtUsername1";
            // 
            // lblUserName1
            // 
            this.lblUserName1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblUserName1, "lblUserName1");
            this.lblUserName1.Name = "lblUserName1";
            // 
            // chkRememberPassword
            // 
            this.chkRememberPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chkRememberPassword, "chkRememberPassword");
            this.chkRememberPassword.Name = "chkRememberPassword";
            this.chkRememberPassword.UseVisualStyleBackColor = false;
            // 
            // chkConnectWOlogin
            // 
            this.chkConnectWOlogin.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chkConnectWOlogin, "chkConnectWOlogin");
            this.chkConnectWOlogin.Name = "chkConnectWOlogin";
            this.chkConnectWOlogin.UseVisualStyleBackColor = false;
            this.chkConnectWOlogin.CheckedChanged += new System.EventHandler(this.chkConnectWOlogin_CheckedChanged);
            // 
            // txtLoginName
            // 
            resources.ApplyResources(this.txtLoginName, "txtLoginName");
            this.txtLoginName.Name = "txtLoginName";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLoginName
            // 
            this.lblLoginName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblLoginName, "lblLoginName");
            this.lblLoginName.Name = "lblLoginName";
            // 
            // lblInternet
            // 
            this.lblInternet.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblInternet, "lblInternet");
            this.lblInternet.Name = "lblInternet";
            // 
            // txtInternetAddress
            // 
            resources.ApplyResources(this.txtInternetAddress, "txtInternetAddress");
            this.txtInternetAddress.Name = "txtInternetAddress";
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            ultraTab3.Key = "ClientFile";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab4.Key = "Web";
            ultraTab4.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3,
            ultraTab4});
            this.ultraTabControl1.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.ultraTabControl1_ActiveTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // buttonConnect
            // 
            resources.ApplyResources(this.buttonConnect, "buttonConnect");
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // StatusBar
            // 
            resources.ApplyResources(this.StatusBar, "StatusBar");
            this.StatusBar.Name = "StatusBar";
            ultraStatusPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel1.Width = 200;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1});
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // buttonWorkOffline
            // 
            resources.ApplyResources(this.buttonWorkOffline, "buttonWorkOffline");
            this.buttonWorkOffline.Name = "buttonWorkOffline";
            this.buttonWorkOffline.Click += new System.EventHandler(this.buttonWorkOffline_Click);
            // 
            // chkAlwaysUseSameSettings
            // 
            resources.ApplyResources(this.chkAlwaysUseSameSettings, "chkAlwaysUseSameSettings");
            this.chkAlwaysUseSameSettings.Name = "chkAlwaysUseSameSettings";
            // 
            // frmConnect
            // 
            this.AcceptButton = this.buttonConnect;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkAlwaysUseSameSettings);
            this.Controls.Add(this.buttonWorkOffline);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.ultraTabControl1);
            this.HelpButton = true;
            this.Name = "frmConnect";
            this.Load += new System.EventHandler(this.frmConnect_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Keeps the tab order stable by moving the newly active tab directly after the previous
        /// one. It then sets the Connect caption, which buttonConnect_Click later tests, and
        /// enables Work Offline for the web tab or for client-server mode.
        /// </summary>
        private void ultraTabControl1_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e) {
			ultraTabControl1.ActiveTab.Reposition(e.PreviousActiveTab, Infragistics.Win.RelativePosition.After);

            if (ultraTabControl1.ActiveTab.Text == Program.Text.ConnectWebClient) {
                buttonConnect.Text = Program.Text.ConnectWebClientWAmp;
                buttonWorkOffline.Enabled = true;
            } else {
                buttonConnect.Text = Program.Text.ConnectNetworkClientWAmp;
                buttonWorkOffline.Enabled = optClientServerMode.Checked;
                // In file-server mode, returning to the network tab reloads the saved folder and
                // discards any unsaved edit in the box.
                if (optFileServerMode.Checked)
                    txtDatabaseFolder.Text = Program.Settings.DatabaseFolder;
            }
        }

        /// <summary>
        /// Radio buttons in one container fire CheckedChanged both when checked and when unchecked,
        /// so the guard reacts only to the button becoming checked.
        /// </summary>
        private void optFileServerMode_CheckedChanged(object sender, System.EventArgs e) {
            if (optFileServerMode.Checked) {
                txtDatabaseFolder.Enabled = true;
                txtDatabaseFolder.Text = Program.Settings.DatabaseFolder;
                txtServer.Enabled = false;
                txtServer.Text = "";
                buttonAdvanced.Visible = false;
                buttonWorkOffline.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of the file-server handler: the server box is refilled from the saved ServerName,
        /// the folder box is cleared and disabled, and the Advanced button appears.
        /// </summary>
        private void optClientServerMode_CheckedChanged(object sender, System.EventArgs e) {
            if (optClientServerMode.Checked) {
                txtDatabaseFolder.Enabled = false;
                txtDatabaseFolder.Text = "";
                txtServer.Enabled = true;
                txtServer.Text = Program.Settings.ServerName;
                buttonAdvanced.Visible = true;
                buttonWorkOffline.Enabled = true;
            }
        }

        /// <summary>
        /// Checking the box clears and disables all login fields. Unchecking it restores the saved
        /// login name and the decrypted saved password, and ticks Remember Password only when that
        /// password is non-empty; otherwise the checkbox keeps its previous state.
        /// </summary>
        private void chkConnectWOlogin_CheckedChanged(object sender, System.EventArgs e) {
            if (chkConnectWOlogin.Checked) {
                txtLoginName.Enabled = false;
                txtLoginName.Text = "";
                txtPassword.Enabled = false;
                txtPassword.Text = "";
                chkRememberPassword.Enabled = false;
                chkRememberPassword.Checked = false;
            } else {
                txtLoginName.Enabled = true;
                txtLoginName.Text = Program.Settings.LoginName;
                txtPassword.Enabled = true;
                txtPassword.Text = Key.DecryptPassword(Program.Settings.EncryptedPassword);
                chkRememberPassword.Enabled = true;
                if (txtPassword.Text != "") 
                    chkRememberPassword.Checked = true;
            }
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it; the Cancel button also carries
        /// DialogResult.Cancel, and this handler adds the event log entry.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonCancel_Click");
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Validation runs in order and returns at the first failure after focusing the offending
        /// field, so Program.Settings is written only for the fields that passed. The user name is
        /// checked on the active tab, but the mode branch below is chosen by buttonConnect.Text.
        /// </summary>
        private void buttonConnect_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonConnect_Click");
            if (ultraTabControl1.ActiveTab == ultraTabControl1.Tabs[0]) {
                if (txtUsername.Text.Trim() == "") {
                    UIMessageBox.Show(Program.Text.MsgMustEnterUserName, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtUsername.Focus();
                    return;
                } else {
                    Program.Settings.User = txtUsername.Text.Trim();
                }
            } else {
                if (txtUsername1.Text.Trim() == "") {
                    UIMessageBox.Show(Program.Text.MsgMustEnterUserName, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtUsername1.Focus();
                    return;
                } else {
                    Program.Settings.User = txtUsername1.Text.Trim();
                }
            }

            // Matches the caption set by ultraTabControl1_ActiveTabChanged for the network tab;
            // any other caption takes the web client branch.
            if (buttonConnect.Text == Program.Text.ConnectNetworkClientWAmp) {
                if (optClientServerMode.Checked == true) {
                    if (txtServer.Text.Trim() == "") {
                        UIMessageBox.Show(Program.Text.EnterComputerDatabaseServer, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtServer.Focus();
                        return;
                    }
                    Program.Settings.ServerName = txtServer.Text.Trim();
                    Program.Settings.ConnectionMode = ConnectionMode.ClientServer;
                } else if (optFileServerMode.Checked == true) {
                    String dbfolder = txtDatabaseFolder.Text.Trim();
                    if (dbfolder == "") {
                        UIMessageBox.Show(Program.Text.EnterDatabaseFolder, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtDatabaseFolder.Focus();
                        return;
                    } else {
                        // The folder must exist and contain prtracker.key; for a folder of D:\Data
                        // the file checked is D:\Data\prtracker.key.
                        if (!Directory.Exists(dbfolder)) {
                            String fmsg = String.Format(Program.Text.MsgFolderDoesntExist, dbfolder);
                            UIMessageBox.Show(fmsg, Program.Text.InvalidDatabaseFolder, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            txtDatabaseFolder.Focus();
                            return;
                        } else {
                            if (!File.Exists(dbfolder + "\\prtracker.key")) {
                                String fmsg = String.Format(Program.Text.MsgNoPrtrackerKey, dbfolder);
                                UIMessageBox.Show(fmsg, Program.Text.InvalidDatabaseFolder, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                txtDatabaseFolder.Focus();
                                return;
                            }
                        }
                    }
                    Program.Settings.DatabaseFolder = dbfolder;
                    Program.Settings.ConnectionMode = ConnectionMode.FileServer;
                }
            } else {	// ********************************************* Web Client *********************************************
                // The login name, the password and the HTTPS warning are checked only when
                // connecting with a login; the address format check below applies in both cases.
                if (chkConnectWOlogin.Checked == false) {
                    if (txtLoginName.Text.Trim() == "") {
                        UIMessageBox.Show(Program.Text.NoLoginEntered, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtLoginName.Focus();
                        return;
                    } else {
                        if (txtPassword.Text.Trim() == "") {
                            UIMessageBox.Show(Program.Text.NoPasswordEntered, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            txtPassword.Focus();
                            return;
                        }
                    }

                    // Check the address contains https. If not warn that it should.
                    if (!txtInternetAddress.Text.Trim().StartsWith("https") && !Program.Settings.DontWarnConnectWithoutHTTPS) {
                        UIMessageBoxWithCheckbox cb = new UIMessageBoxWithCheckbox();
                        DialogResult dr = cb.ShowDialog(this);
                        if (dr == DialogResult.No) {
                            txtInternetAddress.Focus();
                            return;
                        }
                    }
                }

                // Check the address is the prtracker.asmx file
                if (!txtInternetAddress.Text.Trim().EndsWith("prtracker.asmx")) {
                    UIMessageBox.Show(Program.Text.MsgInternetAddressInvalidSyntax, Program.Text.ConnectPRTrackerClient, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtInternetAddress.Focus();
                    return;
                }

                Program.Settings.PrtrackerAsmxUrl = txtInternetAddress.Text.Trim();
                // Replaces the trimmed user name stored earlier with the raw text; only the login
                // branch below trims it again.
                Program.Settings.User = txtUsername1.Text;
                if (chkConnectWOlogin.Checked == false) {
                    Program.Settings.LoginName = txtLoginName.Text.Trim();
                    Program.Settings.User = txtUsername1.Text.Trim();
                    Program.Settings.Password = txtPassword.Text.Trim();
                    // Only the encrypted form is kept for later sessions. An empty value makes
                    // LoadConnectionSettings leave the password box blank next time.
                    if (chkRememberPassword.Checked) 
                        Program.Settings.EncryptedPassword = Key.EncryptPassword(txtPassword.Text.Trim());
                    else 
                        Program.Settings.EncryptedPassword = "";
                }
                Program.Settings.ConnectWithoutLoginName = chkConnectWOlogin.Checked;
                Program.Settings.ConnectionMode = ConnectionMode.WebClientServer;
            }

            // The finally block restores the cursor and clears the status whether
            // ConnectWithSettings succeeds, returns false or throws. On false the dialog stays
            // open, with the edited values left in Program.Settings but not saved.
            try {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                StatusMessage(Program.Text.MsgConnecting);

                if (Program.ConnectWithSettings()) {
                    StatusMessage(Program.Text.MsgConnected);
                    Wait1Second();
                    StatusMessage("");

                    // Saving happens only after a successful connection, so a failed attempt never
                    // persists the new settings to storage.
                    Program.Settings.AlwaysUseSameConnectionSettings = chkAlwaysUseSameSettings.Checked;
                    Program.SaveSettings();
                    this.DialogResult = DialogResult.OK;
                }
            } finally {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                StatusMessage("");
            }
        }

        /// <summary>
        /// Keeps the Connected message visible for about one second while DoEvents keeps the form
        /// painting and lets the timer's Tick run; the loop ends once timer1_Tick sets
        /// m_timeElapsed.
        /// </summary>
        private void Wait1Second() {
            timer1.Interval = 1000;
            timer1.Enabled = true;

            while (!m_timeElapsed) {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Disabling the timer first makes it fire once per Wait1Second call.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            timer1.Enabled = false;
            m_timeElapsed = true;
        }

        /// <summary>
        /// Both user name boxes receive the same saved user. Folder and server are cleared first,
        /// so only the active mode shows a value. Setting chkConnectWOlogin fires its handler only
        /// when the value actually changes.
        /// </summary>
        private void LoadConnectionSettings() {
            txtUsername.Text = Program.Settings.User;
            txtUsername1.Text = Program.Settings.User;
            txtInternetAddress.Text = Program.Settings.PrtrackerAsmxUrl;
            txtDatabaseFolder.Text = "";
            txtServer.Text = "";
            chkConnectWOlogin.Checked = Program.Settings.ConnectWithoutLoginName;
            chkAlwaysUseSameSettings.Checked = Program.Settings.AlwaysUseSameConnectionSettings;
            switch (Program.Settings.ConnectionMode) {
                // The file-server radio is already checked from the designer, so its handler does
                // not fire here; the folder, the server state and the Advanced button are
                // therefore set explicitly.
                case ConnectionMode.FileServer:
                    optFileServerMode.Checked = true;
                    txtDatabaseFolder.Text = Program.Settings.DatabaseFolder;
                    ultraTabControl1.ActiveTab = ultraTabControl1.Tabs[0];
                    txtServer.Enabled = false;
                    buttonAdvanced.Visible = false;
                    break;
                case ConnectionMode.ClientServer:
                    ultraTabControl1.ActiveTab = ultraTabControl1.Tabs[0];
                    // Checking this radio fires optClientServerMode_CheckedChanged, which fills
                    // the server box from ServerName and enables Work Offline.
                    optClientServerMode.Checked = true;
                    txtDatabaseFolder.Enabled = false;
                    buttonAdvanced.Visible = true;
                    break;
                case ConnectionMode.WebClientServer:
                    // Selects and activates the web tab, then places it after the network tab so
                    // the order stays the same as when the user switches tabs by hand.
                    ultraTabControl1.Tabs[1].Selected = true;
                    ultraTabControl1.Tabs[1].Active = true;
                    ultraTabControl1.Tabs[1].Reposition(ultraTabControl1.Tabs[0], RelativePosition.After);

                    // Set explicitly so the Connect button takes the web branch even if activating
                    // the tab did not raise ActiveTabChanged.
                    buttonConnect.Text = Program.Text.ConnectWebClientWAmp;
                    buttonAdvanced.Visible = false;

                    // The saved login is shown only when connecting with a login; the password box
                    // and Remember Password are filled only if an encrypted password was stored.
                    if (!Program.Settings.ConnectWithoutLoginName) {
                        txtLoginName.Text = Program.Settings.LoginName;
                        if (Program.Settings.EncryptedPassword != "") {
                            txtPassword.Text = Key.DecryptPassword(Program.Settings.EncryptedPassword);
                            chkRememberPassword.Checked = true;
                        }
                    }
                    break;
                // Unrecognised modes fall back to file-server mode with the saved folder.
                default:
                    optFileServerMode.Checked = true;
                    txtDatabaseFolder.Text = Program.Settings.DatabaseFolder;
                    break;
            }
        }

        /// <summary>
        /// Settings are loaded before fonts are applied, so both run after the constructor has
        /// assigned the captions.
        /// </summary>
        private void frmConnect_Load(object sender, System.EventArgs e) {
            LoadConnectionSettings();
            Fonts.SetFonts(this);
        }

        /// <summary>
        /// DialogResult.No lets the caller tell Work Offline apart from Cancel. The button is
        /// enabled only on the web tab or in client-server mode.
        /// </summary>
        private void buttonWorkOffline_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonWorkOffline_Click");
            this.DialogResult = System.Windows.Forms.DialogResult.No;
        }

        /// <summary>
        /// Opens the ConnectDialog.html topic of Prtracker.chm, a file name resolved relative to
        /// the process, with this form as the owner.
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonHelp_Click");
            System.Windows.Forms.Help.ShowHelp(this, "Prtracker.chm", System.Windows.Forms.HelpNavigator.Topic, "ConnectDialog.html");
        }

        /// <summary>
        /// Shows the advanced options modally without an owner; the button is visible only in
        /// client-server mode.
        /// </summary>
        private void buttonAdvanced_Click(object sender, System.EventArgs e) {
            ExManager.AddEvent("buttonAdvanced_Click");
            frmAdvancedConnectionOptions frm = new frmAdvancedConnectionOptions();
            frm.ShowDialog();
        }

        /// <summary>
        /// Writes to panel 0, the only panel added in InitializeComponent; an empty string clears
        /// it.
        /// </summary>
        private void StatusMessage(string message) {
            StatusBar.Panels[0].Text = message;
        }
    }
}
