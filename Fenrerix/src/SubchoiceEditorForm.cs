/*
 * Runs a modal dialog that edits lists of subchoices, one list for each choice of a chosen parent
 * text-choice field. On Load, SetSubchoices fills the parent-field combo from
 * TextChoiceControlManager, takes the active subchoice control's SubchoiceItems, and reconciles
 * its groups with the parent field's current choices. Picking a parent choice shows that group's
 * subchoices in lstChoices. Add, Remove and the move buttons change lstChoices and the matching
 * group in m_SubchoiceItems together. After OK closes the dialog, GetFinalChoices writes the
 * working items back to the active control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Fenrerix
{
    public partial class SubchoiceEditorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Working model for every edit in the dialog. SetSubchoices fills it during Load, and
        /// picking a different parent field replaces it with a new object.
        /// </summary>
        SubchoiceItems m_SubchoiceItems = null;
        public SubchoiceItems SubchoiceItems
        {
            get { return m_SubchoiceItems; }
            set { m_SubchoiceItems = value; }
        }
        private System.ComponentModel.Container components = null;
        List<SubchoiceGroup> m_Subchoices = null;
        public List<SubchoiceGroup> Subchoices
        {
            get { return m_Subchoices ;}
            set { m_Subchoices = value;}
        }

		/// <summary>
		/// Set from TextChoiceControlManager.ActiveSubchoiceControl in SetSubchoices. When it is
		/// null, the dialog opens with no parent field selected and all editing disabled.
		/// </summary>
		private SubchoiceFieldControl subchoiceFieldControl;

		/// <summary>
		/// Controls get "#" placeholder captions here, and the Load handler later replaces them
		/// with localized text.
		/// </summary>
		public SubchoiceEditorForm()
        {
            InitializeComponent();
        }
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

        /// <summary>
        /// AcceptButton is buttonAdd, so Enter adds the typed subchoice instead of closing the
        /// dialog. buttonOK has no DialogResult, so the dialog closes on OK only when its Click
        /// handler sets one.
        /// </summary>
        private void InitializeComponent()
        {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonMoveDown = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.comboBoxParentFieldChoice = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtNewChoice = new System.Windows.Forms.TextBox();
			this.lstChoices = new System.Windows.Forms.ListBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxParentField = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonMoveDown);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.buttonMoveUp);
			this.groupBox1.Controls.Add(this.comboBoxParentFieldChoice);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtNewChoice);
			this.groupBox1.Controls.Add(this.lstChoices);
			this.groupBox1.Controls.Add(this.buttonRemove);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Location = new System.Drawing.Point(27, 65);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(374, 278);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "#Field Value Choice";
			// 
			// buttonMoveDown
			// 
			this.buttonMoveDown.Location = new System.Drawing.Point(258, 138);
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.Size = new System.Drawing.Size(89, 23);
			this.buttonMoveDown.TabIndex = 11;
			this.buttonMoveDown.Text = "#Move &Down";
			this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(106, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "#&Parent Field Choice";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonMoveUp
			// 
			this.buttonMoveUp.Location = new System.Drawing.Point(258, 109);
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.Size = new System.Drawing.Size(89, 23);
			this.buttonMoveUp.TabIndex = 10;
			this.buttonMoveUp.Text = "#Move &Up";
			this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// comboBoxParentFieldChoice
			// 
			this.comboBoxParentFieldChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParentFieldChoice.FormattingEnabled = true;
			this.comboBoxParentFieldChoice.Location = new System.Drawing.Point(20, 48);
			this.comboBoxParentFieldChoice.Name = "comboBoxParentFieldChoice";
			this.comboBoxParentFieldChoice.Size = new System.Drawing.Size(215, 21);
			this.comboBoxParentFieldChoice.TabIndex = 8;
			this.comboBoxParentFieldChoice.SelectedIndexChanged += new System.EventHandler(this.comboBoxParentFieldChoice_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 224);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "#New Subchoice";
			// 
			// txtNewChoice
			// 
			this.txtNewChoice.AcceptsReturn = true;
			this.txtNewChoice.AcceptsTab = true;
			this.txtNewChoice.Location = new System.Drawing.Point(20, 239);
			this.txtNewChoice.Name = "txtNewChoice";
			this.txtNewChoice.Size = new System.Drawing.Size(215, 20);
			this.txtNewChoice.TabIndex = 4;
			// 
			// lstChoices
			// 
			this.lstChoices.Location = new System.Drawing.Point(20, 80);
			this.lstChoices.Name = "lstChoices";
			this.lstChoices.Size = new System.Drawing.Size(215, 134);
			this.lstChoices.TabIndex = 3;
			this.lstChoices.SelectedIndexChanged += new System.EventHandler(this.lstChoices_SelectedIndexChanged);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(258, 80);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(89, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "#&Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(258, 237);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(89, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "#&Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(118, 361);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "#OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(231, 361);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "#Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(25, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "#Parent Field";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxParentField
			// 
			this.comboBoxParentField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParentField.FormattingEnabled = true;
			this.comboBoxParentField.Location = new System.Drawing.Point(27, 25);
			this.comboBoxParentField.Name = "comboBoxParentField";
			this.comboBoxParentField.Size = new System.Drawing.Size(213, 21);
			this.comboBoxParentField.TabIndex = 8;
			this.comboBoxParentField.SelectedIndexChanged += new System.EventHandler(this.comboBoxParentField_SelectedIndexChanged);
			// 
			// SubchoiceEditorForm
			// 
			this.AcceptButton = this.buttonAdd;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(425, 402);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxParentField);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubchoiceEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Subchoice Editor";
			this.Load += new System.EventHandler(this.SubchoiceEditorForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        /// <summary>
        /// Captions must be replaced before SetSubchoices runs. SetSubchoices then loads the data,
        /// and focus goes to the entry box so the user can type straight away.
        /// </summary>
        private void SubchoiceEditorForm_Load(object sender, EventArgs e)
        {
            ExManager.AddEvent("SubchoiceEditorForm_Load");

            Fonts.SetFonts(this);

            this.Text = Program.Text.SubchoiceEditor;
            this.buttonAdd.Text = Program.Text.Add;
            this.buttonCancel.Text = Program.Text.Cancel;
            this.buttonOK.Text = Program.Text.OK;
            this.buttonRemove.Text = Program.Text.RemoveWAmp;
            this.buttonMoveUp.Text = Program.Text.MoveUp;
            this.buttonMoveDown.Text = Program.Text.MoveDown;
            this.groupBox1.Text = Program.Text.FieldValueChoices;
            this.label1.Text = Program.Text.NewSubchoice;
            this.label2.Text = Program.Text.ParentField;
            this.label3.Text = Program.Text.ParentFieldChoice;

            SetSubchoices();
            this.txtNewChoice.Focus();
        }

        /// <summary>
        /// When the working items hold no subchoices, the warning leaves the dialog open.
        /// Incomplete items ask Yes/No first, and No also leaves it open. Setting DialogResult
        /// closes the modal form, but nothing is written back here; that happens in
        /// GetFinalChoices.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ExManager.AddEvent("buttonOK_Click");

            if ( m_SubchoiceItems.Count == 0)
            {
                UIMessageBox.Show(Program.Text.NoSubchoicesEntered, Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if(!m_SubchoiceItems.Complete)
                {
                    DialogResult result = UIMessageBox.Show(Program.Text.SubchoicesNotComplete, Program.Text.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if(result == DialogResult.No) return;
                }
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Button.OnClick has already set the form's result to Cancel from the button's
        /// DialogResult before this handler runs. This line then overrides it, so Cancel and Escape
        /// both close with Abort.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ExManager.AddEvent("buttonCancel_Click");

            this.DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Assigns the working items and their parent field name to the active subchoice control,
        /// then returns the groups. With no active control, it only returns the groups.
        /// m_SubchoiceItems is assigned by SetSubchoices during Load.
        /// </summary>
        internal List<SubchoiceGroup> GetFinalChoices()
        {
            if (TextChoiceControlManager.ActiveSubchoiceControl != null)
            {
                TextChoiceControlManager.ActiveSubchoiceControl.ParentFieldName = m_SubchoiceItems.ParentFieldName;
                TextChoiceControlManager.ActiveSubchoiceControl.SubchoiceItems = m_SubchoiceItems;
            }
            return m_SubchoiceItems.SubchoiceGroups;
        }

        /// <summary>
        /// Order matters here. The parent-field combo is filled before any index lookup, and
        /// m_SubchoiceItems is assigned before comboBoxParentField.SelectedIndex is set.
        /// </summary>
        private void SetSubchoices()
        {
            subchoiceFieldControl = TextChoiceControlManager.ActiveSubchoiceControl;

            if (TextChoiceControlManager.TextChoiceControlList != null)
            {
                foreach (TextChoiceFieldControl child in TextChoiceControlManager.TextChoiceControlList)
                {
                    comboBoxParentField.Items.Add(child.FieldName);
                }
            }

            // Makes sure the click handlers never find a null model when there is no active
            // control.
            if (m_SubchoiceItems == null) m_SubchoiceItems = new SubchoiceItems();

            if (subchoiceFieldControl != null)
            {
                // Applying Sorted hides the move buttons when the control sorts its list.
                this.Sorted = subchoiceFieldControl.Sorted;
                // Edits a copy of the control's SubchoiceItems; GetFinalChoices hands it back on OK.
                m_SubchoiceItems = Helper<SubchoiceItems>.Clone(subchoiceFieldControl.SubchoiceItems);
                // A null parent field name means no parent has been chosen yet, so the else branch
                // leaves only the parent-field combo usable.
                if (m_SubchoiceItems.ParentFieldName != null)
                {
                    AdjustSubchoiceGroupsToMatchParentField();

                    if (m_SubchoiceItems.SubchoiceGroups.Count > 0)
                    {
                        foreach (SubchoiceGroup subChoiceGroup in m_SubchoiceItems.SubchoiceGroups)
                        {
                            this.comboBoxParentFieldChoice.Items.Add(subChoiceGroup.ParentChoice);
                        }
                        // This fires comboBoxParentFieldChoice_SelectedIndexChanged, which fills
                        // lstChoices from the first group.
                        this.comboBoxParentFieldChoice.SelectedIndex = 0;
                        this.buttonMoveDown.Enabled = true;
                    }
                    this.buttonAdd.Enabled = true;
                    this.comboBoxParentFieldChoice.Enabled = true;
                    // This fires comboBoxParentField_SelectedIndexChanged. Because the combo text
                    // now equals ParentFieldName, that handler returns at once and keeps the
                    // loaded groups instead of rebuilding them empty.
                    this.comboBoxParentField.SelectedIndex = comboBoxParentField.Items.IndexOf(m_SubchoiceItems.ParentFieldName);
                }
                else
                {
                    // Until a parent field is picked, only the parent-field combo can be used. Its
                    // handler is what enables Add and the choice combo.
                    this.comboBoxParentField.SelectedIndex = -1;
                    buttonAdd.Enabled = false;
                    buttonRemove.Enabled = false;
                    buttonMoveDown.Enabled = false;
                    buttonMoveUp.Enabled = false;
                    this.comboBoxParentFieldChoice.Enabled = false;
                }
            }
            else
            {
                this.comboBoxParentField.SelectedIndex = -1;
                buttonAdd.Enabled = false;
                buttonRemove.Enabled = false;
                buttonMoveDown.Enabled = false;
                buttonMoveUp.Enabled = false;
                this.comboBoxParentFieldChoice.Enabled = false;
            }
        }
       
        /// <summary>
        /// Brings the groups in line with the parent field's current choices. Groups whose
        /// ParentChoice is no longer listed are dropped, and an empty group is appended for each
        /// new choice. For example, groups [A,B] and choices [B,C] give [B,C]. A null choice list
        /// removes every group.
        /// </summary>
        private void AdjustSubchoiceGroupsToMatchParentField()
        {
            List<string> choices = TextChoiceControlManager.Choices(m_SubchoiceItems.ParentFieldName);

            // Remove non-existing 
            for(int i = m_SubchoiceItems.SubchoiceGroups.Count - 1; i >=0 ; i-- )
            {
                // The loop walks backwards so that removing a group does not shift the ones still
                // to be visited.
                SubchoiceGroup group = m_SubchoiceItems.SubchoiceGroups[i];

                // List.Contains matches exactly, so a group whose case differs from the current
                // choice is dropped.
                if((choices == null) || !choices.Contains(group.ParentChoice))
                {
                    m_SubchoiceItems.SubchoiceGroups.Remove(group);
                }
            }

            // Add items if not already there
            if(choices != null)
            {
                // New groups go at the end, so kept groups keep their old order rather than the
                // parent's choice order.
                foreach(string choice in choices)
                {
                    if(!m_SubchoiceItems.ContainsParentChoice(choice))
                    {
                        SubchoiceGroup group = new SubchoiceGroup();
                        group.ParentChoice = choice;
                        group.Subchoices = new List<string>();
                        m_SubchoiceItems.SubchoiceGroups.Add(group);
                    }
                }
            }
        }
        /// <summary>
        /// Appends to the first group whose ParentChoice matches the selected parent choice,
        /// ignoring case.
        /// </summary>
        private void Add(string addedItem)
        {
            string ParentFieldChoice = comboBoxParentFieldChoice.Text;

            // Double check to make sure the subchoice items are initialized
            if(m_SubchoiceItems.SubchoiceGroups == null)
            {
                m_SubchoiceItems.SubchoiceGroups = new List<SubchoiceGroup>();

                SubchoiceGroup subchoiceGroup = new SubchoiceGroup();
                subchoiceGroup.Subchoices = new List<string>();
                subchoiceGroup.ParentChoice = ParentFieldChoice;

                subchoiceGroup.Subchoices.Add( addedItem );
                m_SubchoiceItems.SubchoiceGroups.Add( subchoiceGroup );
            }
            else
            {
                foreach(SubchoiceGroup subchoiceGroup in m_SubchoiceItems.SubchoiceGroups)
                {
                    if(subchoiceGroup.ParentChoice.ToLower() == ParentFieldChoice.ToLower())
                    {
                        if(subchoiceGroup.Subchoices == null)
                        {
                            subchoiceGroup.Subchoices = new List<string>();
                        }
                        subchoiceGroup.Subchoices.Add( addedItem );
                        break;
                    }
                }
            }
        }

       /// <summary>
       /// Inserts at position index within the first group that matches the selected parent choice,
       /// ignoring case. The counter i tracks that group's position. index must lie between 0 and
       /// the group's count, or List.Insert throws.
       /// </summary>
       private void Insert(string addedItem, int index)
       {
           string ParentFieldChoice = comboBoxParentFieldChoice.Text;

           int i = 0;
           foreach(SubchoiceGroup subchoiceGroup in m_SubchoiceItems.SubchoiceGroups)
           {
               if (subchoiceGroup.ParentChoice.ToLower() == ParentFieldChoice.ToLower())
               {
                   m_SubchoiceItems.SubchoiceGroups[i].Subchoices.Insert(index, addedItem);
                   break;
               }
               i++;
           }
       }

        /// <summary>
        /// List.Remove takes out the first entry equal to removedItem, with case counted. The text
        /// comes from lstChoices, which was filled with the same strings.
        /// </summary>
        private void Remove(string removedItem)
        {
            string ParentFieldChoice = comboBoxParentFieldChoice.Text;

            foreach (SubchoiceGroup subchoiceGroup in m_SubchoiceItems.SubchoiceGroups)
            {
                if (subchoiceGroup.ParentChoice.ToLower() == ParentFieldChoice.ToLower())
                {
                    subchoiceGroup.Subchoices.Remove(removedItem);
                    break;
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            ExManager.AddEvent("buttonAdd_Click");

            // TextLength is checked before Trim, so text made only of spaces passes this test.
            if (txtNewChoice.TextLength > 0 && comboBoxParentFieldChoice.Items.Count > 0)
            {
                try
                {
                    string newSubchoice = txtNewChoice.Text.Trim();
                    // Duplicate check against the visible list, that is, only the current parent
                    // choice's group.
                    if(!IsInList(newSubchoice))
                    {
                        lstChoices.Items.Add(newSubchoice);
                        // Selecting the new last item fires lstChoices_SelectedIndexChanged, and
                        // the lines after it then set the move buttons directly. With one item, Up
                        // stays off. With a second item at index 1, Down goes off and Up comes on.
                        lstChoices.SelectedIndex = (lstChoices.Items.Count - 1);
                        Add(newSubchoice);
                        buttonRemove.Enabled = true;
                        if (lstChoices.SelectedIndex == 0)
                        {
                            buttonMoveUp.Enabled = false;
                            if (lstChoices.Items.Count > 1)
                            {
                                buttonMoveDown.Enabled = true;
                            }
                        }
                        else
                        {
                            buttonMoveDown.Enabled = false;
                            buttonMoveUp.Enabled = true;
                        }
                    }
                    else
                    {
                        string msg = string.Format(Program.Text.MsgChoiceAlreadyInList, newSubchoice);
                        UIMessageBox.Show(msg, Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The entry box is cleared whether the item was added or rejected as a
                    // duplicate.
                    txtNewChoice.Text = "";
                    txtNewChoice.Focus();
                }
                catch (Exception ex)
                {
                    UIMessageBox.Show(ex.Message, Program.Text.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Compares ignoring case, so "Red" and "red" count as the same subchoice.
        /// </summary>
        private bool IsInList(string text)
        {
            foreach (string item in lstChoices.Items)
            {
                if (item.ToLower() == text.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            ExManager.AddEvent("buttonRemove_Click");

            if ( lstChoices.SelectedIndex >= 0)
            {
                // The model is updated by text before the list row is removed, because RemoveAt
                // clears the selection that the text is read from.
                Remove(lstChoices.Items[lstChoices.SelectedIndex].ToString());
                lstChoices.Items.RemoveAt(lstChoices.SelectedIndex);
                SetSelectedIndex();
            }
        }

        /// <summary>
        /// After a removal, selection returns to the first item, which cannot move up. An empty
        /// list disables Remove and both move buttons.
        /// </summary>
        private void SetSelectedIndex()
        {
            if (lstChoices.Items.Count <= 0)
            {
                lstChoices.SelectedIndex = -1;
                buttonRemove.Enabled = false;
                buttonMoveDown.Enabled = false;
                buttonMoveUp.Enabled = false;
            }
            else
            {
                lstChoices.SelectedIndex = 0;
                buttonMoveUp.Enabled = false;
                buttonMoveDown.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds lstChoices from the first group whose ParentChoice matches the selected choice,
        /// ignoring case. A group with null Subchoices leaves the list empty.
        /// </summary>
        private void comboBoxParentFieldChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            ExManager.AddEvent("comboBoxParentFieldChoice_SelectedIndexChanged");

            string ParentFieldChoice = comboBoxParentFieldChoice.Text;
            
            lstChoices.Items.Clear();

            if (m_SubchoiceItems.SubchoiceGroups != null)
            {
                foreach (SubchoiceGroup subchoiceGroup in m_SubchoiceItems.SubchoiceGroups)
                {
                    if (subchoiceGroup.ParentChoice.ToLower() == ParentFieldChoice.ToLower())
                    {
                        if (subchoiceGroup.Subchoices != null)
                        {
                            foreach (string subchoice in subchoiceGroup.Subchoices)
                            {
                                lstChoices.Items.Add(subchoice);
                            }
                        }
                        break;
                    }
                }
            }
        }

        private void comboBoxParentField_SelectedIndexChanged(object sender, EventArgs e)
        {
            ExManager.AddEvent("comboBoxParentField_SelectedIndexChanged");

            // An unchanged field is ignored. This also stops the handler from undoing itself when
            // SetSubchoices or the No branch below sets the selection back.
            if (m_SubchoiceItems.ParentFieldName == comboBoxParentField.Text) { return; }

            if(m_SubchoiceItems.ParentFieldName != null)
            {
                // The user is asked to confirm only if subchoices already exist.
                if (m_SubchoiceItems.Count > 0)
                {
                    DialogResult result = UIMessageBox.Show(Program.Text.MsgChangeParentField, Program.Text.ChangeParentField, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        // Setting the old selection back re-enters this handler, which returns at
                        // the equality check.
                        this.comboBoxParentField.SelectedIndex = this.comboBoxParentField.Items.IndexOf(m_SubchoiceItems.ParentFieldName);
                        return;
                    }
                }
            }
            comboBoxParentFieldChoice.Items.Clear();

            // A new field throws away all existing subchoices. Each parent choice gets an empty
            // group, in the same order as the combo items.
            List<string> choices = TextChoiceControlManager.Choices(comboBoxParentField.Text);
            if(choices != null)
            {
                m_SubchoiceItems = new SubchoiceItems();
                m_SubchoiceItems.ParentFieldName = comboBoxParentField.Text;
                m_SubchoiceItems.SubchoiceGroups = new List<SubchoiceGroup>();

                foreach(string choice in choices)
                {
                    comboBoxParentFieldChoice.Items.Add(choice);
                    SubchoiceGroup subchoiceGroup = new SubchoiceGroup();
                    subchoiceGroup.ParentChoice = choice;
                    subchoiceGroup.Subchoices = new List<string>();
                    m_SubchoiceItems.SubchoiceGroups.Add(subchoiceGroup);
                }
                if(comboBoxParentFieldChoice.Items.Count > 0) comboBoxParentFieldChoice.SelectedIndex = 0;
            }
            // Add and the choice combo are enabled even when the field has no choices.
            // buttonAdd_Click still does nothing while the choice combo is empty.
            buttonAdd.Enabled = true;
            comboBoxParentFieldChoice.Enabled = true;
        }

        /// <summary>
        /// Moves the selected subchoice one place up in both the model and the list. For example,
        /// [a,b,c] with index 2 selected: Remove gives [a,b], Insert at 1 gives [a,c,b], and index
        /// 1 is selected.
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            //! Store position and text to be transferred
            int SelectedIndex = lstChoices.SelectedIndex;
            if (SelectedIndex < 0) return;
            string itemTextBeingMovedUp = lstChoices.Items[SelectedIndex].ToString();

            //If the selected item is on the top of the List, it can't be moved up
            if (SelectedIndex != 0)
            {
                Remove(itemTextBeingMovedUp);
                lstChoices.Items.RemoveAt(lstChoices.SelectedIndex);
                Insert(itemTextBeingMovedUp, SelectedIndex - 1);
                lstChoices.Items.Insert(SelectedIndex - 1, itemTextBeingMovedUp);
                // Rebuilds lstChoices from the group, so the list shows the order the model now
                // holds.
                LoadChoicesToForm();
                lstChoices.SelectedIndex = SelectedIndex - 1;
                lstChoices.Focus();
            }
        }

        /// <summary>
        /// Moves the selected subchoice one place down. For example, [a,b,c] with index 0 selected:
        /// Remove gives [b,c], Insert at 1 gives [b,a,c], and index 1 is selected. Insert stays in
        /// range because the item was not last.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            //! Store position and text to be transferred
            int SelectedIndex = lstChoices.SelectedIndex;
            if (SelectedIndex < 0) return;
            string itemTextBeingMovedDown = lstChoices.Items[SelectedIndex].ToString();

            //If the selected item is on the bottom of the List, it can't be moved low
            if (SelectedIndex != (lstChoices.Items.Count - 1))
            {
                Remove(itemTextBeingMovedDown);
                lstChoices.Items.RemoveAt(lstChoices.SelectedIndex);
                Insert(itemTextBeingMovedDown, SelectedIndex + 1);
                LoadChoicesToForm();
                lstChoices.SelectedIndex = SelectedIndex + 1;
                lstChoices.Focus();
            }
        }

        /// <summary>
        /// Matches the parent choice exactly, with case counted, unlike the case-insensitive
        /// lookups in Add, Insert and Remove. It selects the first item, and the move handlers then
        /// set their own selection.
        /// </summary>
        private void LoadChoicesToForm()
        {
            lstChoices.Items.Clear();
            foreach (SubchoiceGroup subchoiceGroup in m_SubchoiceItems.SubchoiceGroups)
            {
                if (subchoiceGroup.ParentChoice == comboBoxParentFieldChoice.Text)
                {
                    foreach (string subchoice in subchoiceGroup.Subchoices)
                    {
                        lstChoices.Items.Add(subchoice);
                    }
                    if (subchoiceGroup.Subchoices.Count > 0)
                    {
                        lstChoices.SelectedIndex = 0;
                        buttonRemove.Enabled = true;
                    }
                    else
                    {
                        buttonRemove.Enabled = false;
                    }
                    buttonMoveUp.Enabled = false;
                    if (lstChoices.Items.Count > 1)
                    {
                        buttonMoveDown.Enabled = true;
                    }
                    else
                    {
                        buttonMoveDown.Enabled = false;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the move buttons from the position of the selection. With 3 items, index 0 gives Up
        /// off and Down on, index 2 gives Up on and Down off, and -1 gives both off.
        /// </summary>
        private void lstChoices_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = ((ListBox)sender).SelectedIndex;
            if (selectedIndex == -1)
            {
                buttonMoveDown.Enabled = false;
                buttonMoveUp.Enabled = false;
            }
            else if (selectedIndex == 0)
            {
                buttonMoveUp.Enabled = false;
            }
            else if (selectedIndex > 0)
            {
                buttonMoveUp.Enabled = true;
            }
            if (selectedIndex >= 0 && (lstChoices.Items.Count - 1) != selectedIndex)
            {
                buttonMoveDown.Enabled = true;
            }
            else
            {
                buttonMoveDown.Enabled = false;
            }
        }


        #region Properties 

        /// <summary>
        /// Sorting only changes the order shown in the list, not the group's order in the model.
        /// Manual moves would mean nothing while sorting is on, so the move buttons are hidden.
        /// </summary>
        public bool Sorted
        {
            set{lstChoices.Sorted = value;buttonMoveDown.Visible = !value;buttonMoveUp.Visible = !value;}
        }

        #endregion
    }
}
