/*
 * Supplies WinForms input controls for field editing: a combo box built from a Field's choices, a
 * text box whose read-only state also sets colours and tab stop, and a text box that converts
 * sectioned numbers between display and database form through SectionedNumber.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Fenrerix
{
    class TextChoiceControl : PrtrackerComboBox
    {
        /// <summary>
        /// Kept so IsValidChoice checks against the Field's own choices rather than Items, which
        /// the Text setter can grow.
        /// </summary>
        private Field m_Field;
        public TextChoiceControl(Field field)
        {
            m_Field = field;
            Sorted = field.Sorted;
            // Only the exact string "Restricted" gives a list-only drop-down; any other mode
            // allows free typing.
            if (field.Mode == "Restricted")
            {
                RestrictedChoice = true;
                DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                RestrictedChoice = false;
                DropDownStyle = ComboBoxStyle.DropDown;
            }
            foreach (string choice in field.Choices)
            {
                Items.Add(choice);
            }
        }


        public bool IsValidChoice(string choice)
        {
            foreach (string validChoice in m_Field.Choices)
            {
                if (choice == validChoice) return true;
            }
            return false;
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Adding a missing value first lets it show even in DropDownList style; such
                // values then sit in Items but still fail IsValidChoice.
                if (!Items.Contains(value)) Items.Add(value);
                base.Text = value;
            }
        }
    }
    public class PrtrackerTextBox : TextBox
    {
        public PrtrackerTextBox()
        {
        }
        /// <summary>
        /// Declared with new, so the colour and tab-stop changes happen only when set through a
        /// PrtrackerTextBox reference; setting ReadOnly through a plain TextBox reference skips
        /// them.
        /// </summary>
        public new bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                if (value)
                {
                    BackColor = Program.ReadOnlyBackColor;
                    ForeColor = Program.ReadOnlyForeColor;
                    TabStop = false;
                }
                else
                {
                    BackColor = SystemColors.Window;
                    ForeColor = SystemColors.WindowText;
                    TabStop = true;
                }
            }
        }
    }

    public class SectionedNumberControl : PrtrackerTextBox
    {
        public SectionedNumberControl()
        {
        }
        public bool IsValidSectionedNumber()
        {
            return SectionedNumber.IsValidSectionedNumber(Text);
        }
        public object DatabaseValue
        {
            get
            {
                // Parses the current Text on every read, so the result follows what is on screen.
                SectionedNumber section = new SectionedNumber(Text);
                return section.DatabaseValue;
            }
        }

        /// <summary>
        /// Set value in display format.
        /// </summary>
        public string Value
        {
            set
            {
                // Text with a dot or under five characters is taken as display form, e.g. "1.2"
                // goes straight to Text; a string of five or more characters without a dot is
                // treated as database form and converted. A null value throws at Contains.
                if (value.Contains(".") || value.Length < 5)
                {
                    Text = value;
                }
                else
                {
                    SectionedNumber section = new SectionedNumber();
                    //convert to display format
                    section.DatabaseValue = value;
                    //display the value on the screen
                    Text = section.DisplayValue;
                }
            }
        }
    }
}
