/*
 * Offers the three database actions as radio buttons, with Repair checked at start. The info text
 * follows whichever button is checked, and Next records the choice in Program.Action before
 * closing with OK.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// First step of the utility: choose repair, regenerate or compact. OK sets Program.Action.
    /// </summary>
    class SelectActionForm : Form
    {
        private RadioButton radioRepair;
        private RadioButton radioRegenerate;
        private RadioButton radioCompact;
        private Label labelInfo;
        private Button buttonNext;
        private Button buttonCancel;

        public SelectActionForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.radioRepair = new RadioButton();
            this.radioRegenerate = new RadioButton();
            this.radioCompact = new RadioButton();
            this.labelInfo = new Label();
            this.buttonNext = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // radioRepair
            // 
            this.radioRepair.Checked = true;
            this.radioRepair.Location = new System.Drawing.Point(20, 16);
            this.radioRepair.Name = "radioRepair";
            this.radioRepair.Size = new System.Drawing.Size(360, 20);
            this.radioRepair.TabIndex = 0;
            this.radioRepair.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // radioRegenerate
            // 
            this.radioRegenerate.Location = new System.Drawing.Point(20, 40);
            this.radioRegenerate.Name = "radioRegenerate";
            this.radioRegenerate.Size = new System.Drawing.Size(360, 20);
            this.radioRegenerate.TabIndex = 1;
            this.radioRegenerate.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // radioCompact
            // 
            this.radioCompact.Location = new System.Drawing.Point(20, 64);
            this.radioCompact.Name = "radioCompact";
            this.radioCompact.Size = new System.Drawing.Size(360, 20);
            this.radioCompact.TabIndex = 2;
            this.radioCompact.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(20, 96);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(380, 80);
            this.labelInfo.TabIndex = 3;
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(224, 188);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(84, 24);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(316, 188);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 5;
            // 
            // SelectActionForm
            // 
            this.AcceptButton = this.buttonNext;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 226);
            this.Controls.Add(this.radioRepair);
            this.Controls.Add(this.radioRegenerate);
            this.Controls.Add(this.radioCompact);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectActionForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.SelectActionForm_Load);
            this.ResumeLayout(false);
        }

        private void SelectActionForm_Load(object sender, EventArgs e)
        {
            this.Text = Program.Text.DatabaseRepairUtility + " - " + Program.Text.SelectAction;
            radioRepair.Text = Program.Text.RepairDatabase;
            radioRegenerate.Text = Program.Text.RegenerateXmlFiles;
            radioCompact.Text = Program.Text.CompactDatabase;
            buttonNext.Text = Program.Text.Next;
            buttonCancel.Text = Program.Text.Cancel;
            // radioRepair is checked in InitializeComponent before this handler is attached, so it
            // is called once here to fill the info text for the first choice.
            radio_CheckedChanged(this, EventArgs.Empty);
        }

        // The text under the choices tells what the checked action does.
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            // A radio change raises this for both the button leaving and the one entering the
            // checked state. Compact has no info text.
            if (radioRepair.Checked) labelInfo.Text = Program.Text.DatabaseRepairInfo;
            else if (radioRegenerate.Checked) labelInfo.Text = Program.Text.RegenerateXmlInfo;
            else labelInfo.Text = "";
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Anything other than Repair or Regenerate is taken as Compact.
            if (radioRepair.Checked) Program.Action = DatabaseAction.Repair;
            else if (radioRegenerate.Checked) Program.Action = DatabaseAction.Regenerate;
            else Program.Action = DatabaseAction.Compact;
            this.DialogResult = DialogResult.OK;
        }
    }
}
