/*
 * Dialog for cache settings: how cached projects are refreshed, the idle-minute update interval,
 * and the attachment size limits. Callers set the public properties before showing the dialog and
 * read them back after an OK result. Each property reads or writes its control directly, so the
 * values live only in the controls. Load applies translated captions, OK and Cancel only set the
 * dialog result, and Help opens a topic in the help file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// Summary description for frmManageCache.
    /// </summary>
    internal class frmManageCache : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label lblMaxAttach;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumEditorAttachmentCacheSize;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumEditorAttachmentAlertSize;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumEditorUpdateInterval;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton optUpdateWhenOpeningProject;
        private System.Windows.Forms.RadioButton optUpdateOpenProjects;
        private System.Windows.Forms.RadioButton optUpdateActiveProject;
        private System.Windows.Forms.Button buttonHelp;

        /// <summary>
        /// The getter checks the options in a fixed order, so when none is checked the result falls
        /// through to UpdateWhenOpeningProject. The setter checks the button that matches the value
        /// and clears the other two.
        /// </summary>
        public CacheUpdateOption CacheUpdateOption
        {
            get
            {
                if (optUpdateActiveProject.Checked)
                    return CacheUpdateOption.UpdateActiveProject;
                else if (optUpdateOpenProjects.Checked)
                    return CacheUpdateOption.UpdateOpenProjects;
                else
                    return CacheUpdateOption.UpdateWhenOpeningProject;
            }
            set
            {
                optUpdateActiveProject.Checked = (value == CacheUpdateOption.UpdateActiveProject);
                optUpdateOpenProjects.Checked = (value == CacheUpdateOption.UpdateOpenProjects);
                optUpdateWhenOpeningProject.Checked = (value == CacheUpdateOption.UpdateWhenOpeningProject);
            }
        }

        /// <summary>
        /// The editor's Value is cast to int; the designer limits it to 1 through 60 and starts it
        /// at 10.
        /// </summary>
        public int UpdateIntervalInMinutes
        {
            get
            {
                return (int)ultraNumEditorUpdateInterval.Value;
            }
            set
            {
                ultraNumEditorUpdateInterval.Value = value;
            }
        }

        /// <summary>
        /// Starts at 1000 from the designer, like the cache size below, and both editors take up to
        /// nine digits.
        /// </summary>
        public int AttachmentAlertSize
        {
            get
            {
                return (int)ultraNumEditorAttachmentAlertSize.Value;
            }
            set
            {
                ultraNumEditorAttachmentAlertSize.Value = value;
            }
        }

        public int AttachmentCacheSize
        {
            get
            {
                return (int)ultraNumEditorAttachmentCacheSize.Value;
            }
            set
            {
                ultraNumEditorAttachmentCacheSize.Value = value;
            }
        }

        private System.ComponentModel.Container components = null;

        public frmManageCache()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageCache));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.lblMaxAttach = new System.Windows.Forms.Label();
            this.ultraNumEditorAttachmentCacheSize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumEditorAttachmentAlertSize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumEditorUpdateInterval = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.optUpdateWhenOpeningProject = new System.Windows.Forms.RadioButton();
            this.optUpdateOpenProjects = new System.Windows.Forms.RadioButton();
            this.optUpdateActiveProject = new System.Windows.Forms.RadioButton();
            this.buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorAttachmentCacheSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorAttachmentAlertSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorUpdateInterval)).BeginInit();
            this.SuspendLayout();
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
            // lblMaxAttach
            // 
            resources.ApplyResources(this.lblMaxAttach, "lblMaxAttach");
            this.lblMaxAttach.Name = "lblMaxAttach";
            // 
            // ultraNumEditorAttachmentCacheSize
            // 
            resources.ApplyResources(this.ultraNumEditorAttachmentCacheSize, "ultraNumEditorAttachmentCacheSize");
            this.ultraNumEditorAttachmentCacheSize.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorAttachmentCacheSize.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorAttachmentCacheSize.MaskInput = "nnnnnnnnn";
            this.ultraNumEditorAttachmentCacheSize.Name = "ultraNumEditorAttachmentCacheSize";
            this.ultraNumEditorAttachmentCacheSize.PromptChar = ' ';
            this.ultraNumEditorAttachmentCacheSize.Value = 1000;
            // 
            // ultraNumEditorAttachmentAlertSize
            // 
            resources.ApplyResources(this.ultraNumEditorAttachmentAlertSize, "ultraNumEditorAttachmentAlertSize");
            this.ultraNumEditorAttachmentAlertSize.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorAttachmentAlertSize.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorAttachmentAlertSize.MaskInput = "nnnnnnnnn";
            this.ultraNumEditorAttachmentAlertSize.Name = "ultraNumEditorAttachmentAlertSize";
            this.ultraNumEditorAttachmentAlertSize.PromptChar = ' ';
            this.ultraNumEditorAttachmentAlertSize.Value = 1000;
            // 
            // ultraNumEditorUpdateInterval
            // 
            resources.ApplyResources(this.ultraNumEditorUpdateInterval, "ultraNumEditorUpdateInterval");
            this.ultraNumEditorUpdateInterval.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorUpdateInterval.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraNumEditorUpdateInterval.MaskInput = "nnnnnnnnn";
            this.ultraNumEditorUpdateInterval.MaxValue = 60;
            this.ultraNumEditorUpdateInterval.MinValue = 1;
            this.ultraNumEditorUpdateInterval.Name = "ultraNumEditorUpdateInterval";
            this.ultraNumEditorUpdateInterval.PromptChar = ' ';
            this.ultraNumEditorUpdateInterval.Value = 10;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // optUpdateWhenOpeningProject
            // 
            resources.ApplyResources(this.optUpdateWhenOpeningProject, "optUpdateWhenOpeningProject");
            this.optUpdateWhenOpeningProject.Name = "optUpdateWhenOpeningProject";
            // 
            // optUpdateOpenProjects
            // 
            resources.ApplyResources(this.optUpdateOpenProjects, "optUpdateOpenProjects");
            this.optUpdateOpenProjects.Name = "optUpdateOpenProjects";
            // 
            // optUpdateActiveProject
            // 
            resources.ApplyResources(this.optUpdateActiveProject, "optUpdateActiveProject");
            this.optUpdateActiveProject.Name = "optUpdateActiveProject";
            // 
            // buttonHelp
            // 
            this.buttonHelp.DialogResult = System.Windows.Forms.DialogResult.None;
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // frmManageCache
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ultraNumEditorAttachmentAlertSize);
            this.Controls.Add(this.ultraNumEditorUpdateInterval);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblMaxAttach);
            this.Controls.Add(this.optUpdateWhenOpeningProject);
            this.Controls.Add(this.optUpdateOpenProjects);
            this.Controls.Add(this.optUpdateActiveProject);
            this.Controls.Add(this.ultraNumEditorAttachmentCacheSize);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmManageCache";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmManageCache_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorAttachmentCacheSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorAttachmentAlertSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumEditorUpdateInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void frmManageCache_Load(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("frmManageCache_Load");

            Fonts.SetFonts(this);
            Text = Program.Text.ManageCache;
            buttonCancel.Text = Program.Text.Cancel;
            buttonHelp.Text = Program.Text.HelpWAmp;
            buttonOK.Text = Program.Text.OK;
            optUpdateActiveProject.Text = Program.Text.UpdateActiveProject;
            optUpdateWhenOpeningProject.Text = Program.Text.UpdateWhenOpening;
            optUpdateOpenProjects.Text = Program.Text.UpdateOpenProject;
            label4.Text = Program.Text.MinutesOfIdleTime;
            label5.Text = Program.Text.AlertWhenAttachSizeBig;
            lblMaxAttach.Text = Program.Text.MaxAttach;
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("ManageCache:buttonOK_Click");
            // No validation happens here; setting DialogResult closes the modal dialog, and the
            // caller then reads the properties.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Matches the DialogResult the designer gives this button, so pressing Escape and
            // clicking Cancel give the same result.
            DialogResult = DialogResult.Cancel;
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonHelp_Click");
            // Opens one topic of the compiled help file, with this form as the parent.
            Help.ShowHelp(this, "Prtracker.chm", HelpNavigator.Topic, "ManagingCache.html");
        }
    }
}
