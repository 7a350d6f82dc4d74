/*
 * A drop-down list that shows each choice prefixed by its 1-based number and a space, and converts
 * between that text and the number. Choices fills the items, NumberOfChoice reads the number back
 * from the text or selects an item by number, and IsValidChoice checks the selection against the
 * assigned choice list, so Choices must be set before it is called.
 */
namespace Fenrerix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    class NumberedChoiceControl : PrtrackerComboBox
    {
        private List<string> m_Choices;

        public NumberedChoiceControl()
        {
            InitializeComponent();
            DropDownStyle = ComboBoxStyle.DropDownList;
            RestrictedChoice = true;
        }

        public List<string> Choices
        {
            set
            {
                // Numbering starts at 1, so ["Low", "High"] becomes "1 Low" and "2 High"; items
                // are appended to any already present.
                int number = 1;
                foreach (string s in value)
                {
                    Items.Add(number.ToString() + " " + s);
                    number++;
                }
                m_Choices = value;
            }
        }

        public object NumberOfChoice
        {
            get
            {
                if (Text.Trim() == "")
                    return null;
                else
                {
                    // Text "2 High" splits into "2" and "High", giving 2; Convert.ToInt32 throws
                    // if the leading part is not a number.
                    string[] numberpart = Text.Split(' ');
                    return Convert.ToInt32(numberpart[0]);
                }
            }
            set
            {
                int number = (int) value;
                // A number in range selects item number - 1, and 0 gives index -1, which clears
                // the selection; any other number is added as a bare item so the stored value
                // still shows.
                if (number >=0 && number <= Items.Count)
                    this.SelectedIndex = number-1;
                else
                {
                    Items.Add(number.ToString());
                    Text = number.ToString();
                }
            }
        }

        public bool IsValidChoice()
        {
           // A bare number added by the NumberOfChoice setter sits after the numbered choices, at
           // an index of at least m_Choices.Count, so it counts as invalid.
           return 0 <= this.SelectedIndex && this.SelectedIndex < m_Choices.Count;

        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberedChoiceControl_MouseDown);
            this.TextChanged += new System.EventHandler(this.NumberedChoiceControl_TextChanged);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Both handlers restore the default text color whenever the text changes or the control is
        /// clicked.
        /// </summary>
        private void NumberedChoiceControl_TextChanged(object sender, EventArgs e)
        {
            this.ForeColor = SystemColors.WindowText;
        }

        private void NumberedChoiceControl_MouseDown(object sender, MouseEventArgs e)
        {
            this.ForeColor = SystemColors.WindowText;
        }
    }
}
