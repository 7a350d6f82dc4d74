/*
 * Designer control for a date field whose stored length is always zero and whose default value
 * must be an integer string, which the grid describes as a day offset from today. The subclass
 * NewDateFieldControl starts 90 pixels wide and makes the field name editable through RenameField.
 */
using System;
using System.ComponentModel;

namespace Fenrerix
{
    /// <summary>
    /// Designer control class DateFieldControl.
    /// </summary>
    public class DateFieldControl : UserDefinedFieldControl
    {

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="field">Existing field</param>
        public DateFieldControl(Field field)
            : base(field)
        {
        }

        [Browsable(false)]
        public override int FieldLength
        {
            get
            {
                return base.FieldLength;
            }
            set
            {
                // The incoming value is ignored and 0 goes to the base setter, which may still
                // prompt before shortening a field already in the database and sets the revision
                // flag when it stores the value.
                base.FieldLength = 0;
            }

        }

        [Description("Default Date: 0=Today, -1=Yesterday, +1=Tomorrow, etc")]
        public override string DefaultValue
        {
            get
            {
                return base.DefaultValue;
            }
            set
            {
                int newValue;
                // Accepts any string int.TryParse reads, such as "-1" or "+1", or the empty
                // string; "today" or null goes to ShowInvalidPropertyMessage and the stored
                // default stays as it was.
                if (int.TryParse(value, out newValue) || value == String.Empty)
                    base.DefaultValue = value;
                else
                    ShowInvalidPropertyMessage(value);
            }
        }

        public override Field MakeField()
        {
            Field f = base.MakeField();
            // Replaces whatever length the base copied from the control's state.
            f.Length = 0;
            return f;
        }    
    }


    /// <summary>
    /// Designer control class DateFieldControl.
    /// </summary>
    public class NewDateFieldControl : DateFieldControl
    {

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="field">Existing field</param>
        public NewDateFieldControl(Field field)
            : base(field)
        {
            Width = 90;
        }

        public new string FieldName
        {
            get { return base.FieldName; }
            // Assignment goes through RenameField, which rejects a name already in use.
            set { RenameField(value); }
        }
    }
}
