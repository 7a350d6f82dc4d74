/*
 * Places standard fields on a designer surface from stored settings and writes them back out.
 * Configure copies tab index, position, width and label position from a StandardFieldSettings, and
 * MakeSettings builds a new settings object from the current control. Subclasses override both and
 * call the base version first. The choice control only shows the drop-down image, and the priority
 * control adds its choice list and a 1-based default value to the round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Fenrerix
{
    public class StandardFieldControl : DesignerControl
    {
        public StandardFieldControl()
        {
        }

        public virtual void Configure(StandardFieldSettings settings)
        {
            this.BaseTabIndex = settings.TabIndex;
            this.Left = settings.X;
            this.Top = settings.Y;
            this.Width = settings.Width;
            this.LabelPosition = settings.LabelPosition;
        }
        public virtual StandardFieldSettings MakeSettings()
        {
            StandardFieldSettings settings = new StandardFieldSettings();
            settings.LabelPosition = this.LabelPosition;
            settings.Width = this.Width;
            settings.TabIndex = this.TabIndex;
            settings.X = this.Left;
            settings.Y = this.Top;
            return settings;
        }
    }

    public class StandardChoiceControl : StandardFieldControl
    {
        public StandardChoiceControl()
        {
			dropDownImage.Visible = true;
        }
    }
    public class PriorityControl : StandardChoiceControl
    {
        private List<string> m_Items = new List<string>();
        int m_DefaultValue;
        public override void Configure(StandardFieldSettings settings)
        {
            base.Configure(settings);
            // The settings' list object itself is kept, so Items and a later MakeSettings share
            // that same list.
            m_Items = settings.Choices;
            m_DefaultValue = settings.DefaultValue;
        }

        [Category("Data"), 
        Description("Items in the list"), 
        Editor(typeof(Fenrerix.NumberedChoiceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> Items
        {
            get
            {
                return m_Items;
            }
            set
            {
                m_Items = value;
            }
        }
        [Description("Default Value"), 
        DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), 
        System.ComponentModel.DefaultValue(""), 
        Category("Field Settings")]
        public int DefaultValue {
            get {
                return m_DefaultValue;
            }
            // A default of 0, or one above the number of items, only raises a warning box, and the
            // value is stored anyway; for example, 4 with three items warns but is kept.
            set {
                if (m_Items.Count == 0 && (value != 0 || value.ToString() != ""))
                {
                    UIMessageBox.Show(Program.Text.MsgDefaultValueDoesntMatchAnyChoice, Program.Text.InvalidProperty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                if (m_Items.Count < value || value == 0)
                {
                    UIMessageBox.Show(Program.Text.MsgDefaultValueDoesntMatchAnyChoice, Program.Text.InvalidProperty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                m_DefaultValue = value;
            }
        }
        public override StandardFieldSettings MakeSettings()
        {
            // The base fills in geometry first; this adds the choice list and the default value.
            StandardFieldSettings settings = base.MakeSettings();
            settings.Choices = m_Items;
			settings.DefaultValue = m_DefaultValue;
            return settings;
        }
    }
}
