/*
 * Base designer control for a user-defined field. The constructor copies a Field's settings into
 * member state and onto the control, and the property grid edits that state through setters that
 * validate and prompt. MakeField builds a fresh Field back from that state plus the control's
 * current width, tab index and location. Name and label changes keep the designer's shared
 * lower-case lists of used names and labels in step by adding the new entry and removing the old
 * one. The first FieldLabel assignment, made in the constructor while m_FieldLabel is null, skips
 * the duplicate check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Fenrerix
{
    /// <summary>
    /// Designer control for the user-defined fields
    /// </summary>
    public class UserDefinedFieldControl : DesignerControl
    {

        #region Declarations

        /// <summary>
        /// Background color for fields that have a problem
        /// </summary>
        protected Color m_ErrorColor = Color.LightGoldenrodYellow;

        /// <summary>
        /// Exists In Database
        /// </summary>
        protected bool m_ExistsInDatabase;

        /// <summary>
        /// Name of the field in the database
        /// </summary>
        protected string m_FieldName;

        /// <summary>
        /// Default value for the field
        /// </summary>
        private string m_DefaultValue;

        /// <summary>
        /// Maximum number of character that can be kept in the field
        /// </summary>
        private int m_FieldLength;

        /// <summary>
        /// Largest field length that may be entered
        /// </summary>
        private int MAXLENGTH = 255;

        /// <summary>
        /// Defines the type of user-defined field
        /// </summary>
        protected FieldType m_FieldType;

        /// <summary>
        /// True if the field must be completed before the form can be saved
        /// </summary>
        private bool m_EntryRequired;

        /// <summary>
        /// How the field is labeled on the problem report form
        /// </summary>
        protected string m_FieldLabel;

        /// <summary>
        /// Transactions options
        /// </summary>
        private TransactionsEnabledOptions m_TransactionsEnabledOptions;        

        #endregion Declarations


        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="field">Existing field</param>
        public UserDefinedFieldControl(Field field)
        {
            // Copies each setting from the given Field; the name is assigned directly, so this
            // constructor neither checks it nor adds it to ListOfUsedFieldNames.
            m_FieldName = field.Name;
            m_FieldType = field.Type;
            // The designer has already listed the label as used. Because m_FieldLabel is still
            // null here, the duplicate check is skipped for the first label.
            this.FieldLabel = field.Label;
            m_EntryRequired = field.EntryRequired;
            this.BaseTabIndex = field.TabIndex;
            m_ExistsInDatabase = field.ExistsInDatabase;
            m_TransactionsEnabledOptions = field.TransactionsEnabledOptions;
            // Stored directly, so the FieldLength setter's prompt and MAXLENGTH check do not run
            // for loaded values; a stored length of 300 is kept as is.
            m_FieldLength = field.Length;
            // A null default leaves m_DefaultValue null rather than empty.
            if (field.DefaultValue != null)
                m_DefaultValue = field.DefaultValue;
            this.Width = field.Width;
            // Height comes from the designer constant, not from the Field, so every field control
            // gets the same height.
            this.Height = ProblemReportFormDesigner.FieldHeight;

            // Label position and location are applied only when the Field supplies them; otherwise
            // the control keeps its own defaults.
            if(field.LabelPosition != null)
            {
                this.LabelPosition = field.LabelPosition;
            }

            if (field.Location != null)
                this.Location = new Point(field.Location.X, field.Location.Y);
        }

        #endregion Constructor


        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Field Settings")]
        [Description("Name of the field in the database")]
        public virtual string FieldName
        {
            // Read-only here; NewDateFieldControl and NewSectionedNumberFieldControl hide it with
            // a settable version that calls RenameField.
            get { return m_FieldName; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Category("Field Settings")]
        [Description("Default Value")]
        public virtual string DefaultValue
        {
            get { return m_DefaultValue; }
            // Stored without checks here; DateFieldControl overrides the setter to enforce its
            // format.
            set { m_DefaultValue = value; }
        }

        [Description("Maximum number of characters the field can contain")]
        [Category("Field Settings")]
        [Browsable(true)]
        public virtual int FieldLength
        {
            get { return m_FieldLength; }
            set
            {

                // A shorter length for a field already in the database needs a Yes to the warning,
                // e.g. 50 to 30; No leaves 50. This test runs before the MAXLENGTH one, and a
                // longer value above 255 falls to the error branch.
                if (m_ExistsInDatabase && value < m_FieldLength)
                {
                    DialogResult result = UIMessageBox.Show(
                        Program.Text.MsgConfirmShortenFieldLength,
                        Program.Text.Warning,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (result == DialogResult.Yes)
                    {
                        m_FieldLength = value;
                        FieldsRevisionManager.RevisionFlag = true;
                    }
                }

                else if (value > MAXLENGTH)
                {
                    // Rejected with an error box; m_FieldLength keeps its old value.
                    UIMessageBox.Show(
                            Program.Text.MsgLengthOfFieldTooLong,
                            Program.Text.Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                }
                else
                {
                    // Reached for new fields and for equal or larger lengths up to 255; the
                    // revision flag is set whenever a length is stored, even if it equals the old
                    // one.
                    m_FieldLength = value;
                    FieldsRevisionManager.RevisionFlag = true;
                }
            }
        }

        [Category("Field Settings")]
        [Description("Field Type")]
        public FieldType FieldType
        {
            get { return m_FieldType; }
        }

        [Category("Field Settings")]
        [Description("Entry Required")]
        [TypeConverter(typeof(YesNoTypeConverter))]
        public virtual bool EntryRequired
        {
            get { return m_EntryRequired; }
            set { m_EntryRequired = value; }
        }

        [Description("How the field is labeled on the problem report form")]
        [Category("Field Settings")]
        [Browsable(true)]
        public virtual string FieldLabel
        {
            get { return m_FieldLabel; }
            set
            {
                // An empty string is ignored without a message; null is not caught here and
                // reaches RenameFieldLabel.
                if (value == "") return;
                
                RenameFieldLabel(value);

                // the change is too early in the initializatio process
                // so verify that the designer control is active before addressing the label
                if (Label != null)
                {
                    // Shows m_FieldLabel rather than value, so a rejected duplicate leaves the old
                    // text on the label.
                    Label.Text = m_FieldLabel;
                    PositionLabel();
                }
            }
        }
        #region TransactionsEnabledOptions
        /// <summary>
        /// Each of these grid properties reads or writes one flag of m_TransactionsEnabledOptions,
        /// converted for display by YesNoTypeConverter.
        /// </summary>
        [Category("Transactions When Enabled")]
        [TypeConverter(typeof(YesNoTypeConverter))]
        public bool Originate
        {
            get { return m_TransactionsEnabledOptions.Originate; }
            set { m_TransactionsEnabledOptions.Originate = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Assign
        {
            get { return m_TransactionsEnabledOptions.Assign; }
            set { m_TransactionsEnabledOptions.Assign = value; }
        }

        [Category("Transactions When Enabled")]
        [TypeConverter(typeof(YesNoTypeConverter))]
        public bool Postpone
        {
            get { return m_TransactionsEnabledOptions.Postpone; }
            set { m_TransactionsEnabledOptions.Postpone = value; }
        }

        [Category("Transactions When Enabled")]
        [TypeConverter(typeof(YesNoTypeConverter))]
        public bool Investigate
        {
            get { return m_TransactionsEnabledOptions.Investigate; }
            set { m_TransactionsEnabledOptions.Investigate = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Resolve
        {
            get { return m_TransactionsEnabledOptions.Resolve; }
            set { m_TransactionsEnabledOptions.Resolve = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Verify
        {
            get { return m_TransactionsEnabledOptions.Verify; }
            set { m_TransactionsEnabledOptions.Verify = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Fail
        {
            get { return m_TransactionsEnabledOptions.Fail; }
            set { m_TransactionsEnabledOptions.Fail = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Close
        {
            get { return m_TransactionsEnabledOptions.Close; }
            set { m_TransactionsEnabledOptions.Close = value; }
        }

        [Category("Transactions When Enabled")]
        [TypeConverter(typeof(YesNoTypeConverter))]
        public bool Append
        {
            get { return m_TransactionsEnabledOptions.Append; }
            set { m_TransactionsEnabledOptions.Append = value; }
        }

        [TypeConverter(typeof(YesNoTypeConverter))]
        [Category("Transactions When Enabled")]
        public bool Modify
        {
            get { return m_TransactionsEnabledOptions.Modify; }
            set { m_TransactionsEnabledOptions.Modify = value; }
        }
        #endregion
        [Browsable(false)]
        public ContextMenu SetContextMenu
        {
            // Hidden from the grid; gets and sets the control's own ContextMenu.
            get { return ContextMenu; }
            set { ContextMenu = value; }
        }
        [Browsable(false)]
        public bool ExistsInDatabase
        {
            get { return m_ExistsInDatabase; }
        }

        #endregion Public Properties


        #region Public Methods

        
        /// <summary>
        /// Builds a new Field from member state, reading width, tab index and location from the
        /// live control so designer moves and resizes are captured; subclasses call this and then
        /// overwrite Length.
        /// </summary>
        public virtual Field MakeField()
        {
            Field f = new Field();
            f.Name = m_FieldName;
            f.DefaultValue = m_DefaultValue;
            f.EntryRequired = m_EntryRequired;
            f.Length = m_FieldLength;
            f.Width = Width;
            f.Type = m_FieldType;
            f.Label = m_FieldLabel;
            f.LabelPosition = this.m_LabelPosition;
            f.TabIndex = this.TabIndex;
            f.Location = new FieldLocation(Location.X, Location.Y);
            f.TransactionsEnabledOptions = m_TransactionsEnabledOptions;
            f.ExistsInDatabase = m_ExistsInDatabase;

            return f;
        }

        #endregion Public Methods


        #region Protected Methods

        protected void RenameField(string newName)
        {
            // Trimmed and compared in lower case, so "Cost " collides with an existing "cost";
            // renaming "cost" to "Cost" is also rejected, because the old name is still listed.
            newName = newName.Trim();

            if (ProblemReportFormDesigner.ListOfUsedFieldNames.Contains(newName.ToLower()))
            {
                string msg = String.Format(Program.Text.MsgFieldNameAlreadyInUse, newName);

                UIMessageBox.Show(msg,
                    Program.Text.InvalidProperty, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // On success the new lower-case name is listed and the old one removed, which frees
            // the old name for other fields.
            ProblemReportFormDesigner.ListOfUsedFieldNames.Add(newName.ToLower());
            ProblemReportFormDesigner.ListOfUsedFieldNames.Remove(m_FieldName.ToLower());
            m_FieldName = newName;
        }

        protected void RenameFieldLabel(string newLabel)
        {

            // in the constructor the label can be null
            // FieldLabel is a property instead of a field because it's a public api function
            // which requires a public get/set as described in Framework Guidelines

            if (newLabel != null)
                newLabel = newLabel.Trim();

            // The first call, made from the constructor, takes the label that the designer has
            // already listed, and does not check for duplicates.
            if (m_FieldLabel == null)
            {
                m_FieldLabel = newLabel;
                return;
            }

            // Case-insensitive like RenameField; a rejected label shows a message and m_FieldLabel
            // keeps its old value.
            if (ProblemReportFormDesigner.ListOfUsedFieldLabels.Contains(newLabel.ToLower()))
            {
                string msg = String.Format(Program.Text.MsgFieldLabelAlreadyInUse, newLabel);

                UIMessageBox.Show(msg,
                    Program.Text.InvalidProperty, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // E.g. changing "Priority" to "Urgency" adds "urgency" and removes "priority" from the
            // designer's list.
            ProblemReportFormDesigner.ListOfUsedFieldLabels.Add(newLabel.ToLower());
            ProblemReportFormDesigner.ListOfUsedFieldLabels.Remove(m_FieldLabel.ToLower());
            m_FieldLabel = newLabel;
        }

        public override void VerifyField()
        {
            // Base checks run first; each of the five characters below that appears in the name
            // calls FlagInvalidFieldName, so "a.b" gets the message and error background, and
            // several hits just repeat the same assignment.
            base.VerifyField();

            if (m_FieldName.Contains("`"))
                FlagInvalidFieldName();
            if (m_FieldName.Contains("!"))
                FlagInvalidFieldName();
            if (m_FieldName.Contains("."))
                FlagInvalidFieldName();
            if (m_FieldName.Contains("["))
                FlagInvalidFieldName();
            if (m_FieldName.Contains("]"))
                FlagInvalidFieldName();

            return;
        }

        private void FlagInvalidFieldName()
        {
            // Formats the message with the current name and paints the control with m_ErrorColor.
            this.InvalidMessage = String.Format(Program.Text.MsgInvalidFieldName, m_FieldName);
            this.BackColor = m_ErrorColor;
        }
        #endregion Protected Methods

    }
}
