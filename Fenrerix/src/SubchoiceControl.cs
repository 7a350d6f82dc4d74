/*
 * A combo box whose items depend on the current text of a parent choice control. The constructor
 * takes sorting and restricted mode from the field, BindToParentChoiceControl finds the parent in
 * a panel by name, and on each focus the items are rebuilt from the subchoice groups whose parent
 * choice matches. BindToParentChoiceControl must run before focus or validation, since both read
 * the parent's Text.
 */
namespace Fenrerix
{
    using System;
    using System.Windows.Forms;

    class SubchoiceControl: PrtrackerComboBox
    {
        private SubchoiceItems m_SubchoiceItems;
        private TextChoiceControl m_ParentChoiceControl;

        private Field m_Field;

        public SubchoiceControl(Field field)
        {
            m_Field = field;
            this.Sorted = field.Sorted;

            if (field.Mode == "Restricted")
                DropDownStyle = ComboBoxStyle.DropDownList;
            else
                DropDownStyle = ComboBoxStyle.DropDown;

            //bind subchoice collection
            m_SubchoiceItems = field.SubchoiceItems;

            //bind event
            GotFocus += new EventHandler(SubchoiceControl_GotFocus);
        }

        public bool IsValidSubchoice()
        {
            // A parent choice with no matching group, or with no subchoices, accepts any text; only
            // the first group whose parent choice matches is checked.
            foreach (SubchoiceGroup sg in m_SubchoiceItems.SubchoiceGroups)
            {
                if (sg.ParentChoice == m_ParentChoiceControl.Text && sg.Subchoices != null)
                {
                    foreach (string s in sg.Subchoices)
                        if (Text == s)
                            return true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the panel's direct children are searched, and the first control with the parent
        /// field's name is cast to TextChoiceControl, which throws if it is another type; with no
        /// match the parent stays unset.
        /// </summary>
        public void BindToParentChoiceControl(Panel controlPanel)
        {
            for (int i = 0; i < controlPanel.Controls.Count; i++)
            {
                Control control = controlPanel.Controls[i];
                if (control.Name == m_SubchoiceItems.ParentFieldName)
                {
                    m_ParentChoiceControl = (TextChoiceControl)control;
                    break;
                }
            }
        }

        private void SubchoiceControl_GotFocus(object sender, System.EventArgs e)
        {
            // Unlike IsValidSubchoice, which checks only the first matching group, this adds the
            // subchoices of every group that matches the parent text.
            Items.Clear();
            foreach (SubchoiceGroup sg in m_SubchoiceItems.SubchoiceGroups)
            {
                if (sg.ParentChoice == m_ParentChoiceControl.Text && sg.Subchoices != null)
                {
                    foreach (string s in sg.Subchoices)
                        Items.Add(s);
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Adding a missing value first lets text from outside the current items, such as a
                // stored value, still be shown, even in DropDownList mode.
                if (!Items.Contains(value))
                    Items.Add(value);
                base.Text = value;
            }
        }
    }
}
