using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Fenrerix
{
    /// <summary>
    /// Normally in order to get a library List box fields, 
    /// there would be an extra table with Name of field, ID of the field etc. 
    /// That can be overkill if you just want to select from a short list of numbers. 
    /// This type of Field is very similar to Choice, except instead
    /// of putting in a list of choices, put in 10, and a list of 1-10 will automatically
    /// show up.
    /// </summary>
    [DefaultProperty("DefaultValue"), DefaultEvent("FieldNameChanged")]
    public class NumberedChoiceFieldControl : UserDefinedFieldControl
    {
        public NumberedChoiceFieldControl(Field field) : base(field)
        {
            dropDownImage.Visible = true;
            // The list from the initializer is replaced by the field's own choices.
            m_Items = field.Choices;
        }

        List<string> m_Items = new List<string>();

        [Editor(typeof(NumberedChoiceEditor), typeof(UITypeEditor))]
        public List<string> Items { get => m_Items; set => m_Items = value; }

        public override Field MakeField()
        {
            Field field = base.MakeField();
            // Choices are set after the base builds the field, so the returned field carries the
            // current Items.
            field.Choices = m_Items;

            return field;
        }

        public override string DefaultValue
        {
            get => base.DefaultValue;
            set
            {
                try
                {
                    // Non-numeric or out-of-int-range text throws here and lands in the catch. A
                    // null string converts to 0, which the range check below then rejects.
                    int defValue = Convert.ToInt32(value);
                    // Valid defaults run from 1 to the number of items, so with 5 items only 1 to
                    // 5 are accepted. A rejected value leaves the previous default in place.
                    if (defValue < 1 || defValue > Items.Count)
                    {
                        UIMessageBox.Show(Program.Text.MsgDefaultValueIsNotInChoiceRange, Program.Text.InvalidProperty,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        base.DefaultValue = value;
                    }
                }
                catch (Exception)
                {
                    // Only a warning is shown; the stored default stays as it was.
                    UIMessageBox.Show(Program.Text.MsgInvalidDefaultValueForNumberedChoice, Program.Text.InvalidProperty,
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        public override void VerifyField()
        {
            base.VerifyField();

            // A null list and an empty list both mark the field invalid with the same message.
            if (this.Items == null)
            {
                InvalidMessage = Program.Text.MsgNoChoicesSpecified;
                this.BackColor = m_ErrorColor;
            }
            else if (this.Items.Count == 0)
            {
                InvalidMessage = Program.Text.MsgNoChoicesSpecified;
                this.BackColor = m_ErrorColor;
            }
            else if (this.Items.Count < Convert.ToInt32(DefaultValue))
            {
                InvalidMessage = Program.Text.MsgDefaultValueIsNotInChoiceRange;
                this.BackColor = m_ErrorColor;
            }
        }
    }

    /// <summary>
    /// This FieldControl is used only when the user is making this field.
    /// </summary>
    public class NewNumberedChoiceFieldControl : NumberedChoiceFieldControl
    {
        public NewNumberedChoiceFieldControl(Field field) : base(field)
        {
            Width = 110;
        }
        #region new stuff
        [Category("Field Settings"),
         Description("Name of the field"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new string FieldName
        {
            get => base.FieldName;
            // Renaming goes through RenameField rather than assigning the base name directly.
            set => RenameField(value);
        }
        #endregion
    }
}
