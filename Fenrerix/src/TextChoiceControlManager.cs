/*
 * A static registry of text choice field controls, plus the currently active choice and subchoice
 * controls, shared by the whole process. Controls are registered and removed explicitly, Choices
 * looks up the first control with a matching field name, and TextChoiceControlList hands out the
 * list itself, so changes made by callers change the registry.
 */
using System.Collections.Generic;

namespace Fenrerix
{
    public static class TextChoiceControlManager
    {
        static List<TextChoiceFieldControl> m_TextChoiceControls = new List<TextChoiceFieldControl>();
        static TextChoiceFieldControl m_ActiveControl;
        static SubchoiceFieldControl m_ActiveSubchoiceControl;

        public static void AddControl(TextChoiceFieldControl control)
        {
            // Duplicates are not checked, and Remove takes out only the first occurrence.
            m_TextChoiceControls.Add(control);
        }

        public static void RemoveControl(TextChoiceFieldControl control)
        {
            m_TextChoiceControls.Remove(control);
        }

        public static void Clear()
        {
            // Only the list is emptied; ActiveControl and ActiveSubchoiceControl keep their
            // values.
            m_TextChoiceControls.Clear();
        }

        public static List<string> Choices( string controlName )
        {
            foreach( TextChoiceFieldControl control in m_TextChoiceControls )
            {
                if( control.FieldName == controlName )
                {
                    // Choices are read from a Field newly built from the control; null is returned
                    // when no control has that name.
                    Field field = control.MakeField();
                    return field.Choices;
                }
            }

            return null;
        }

        public static List<TextChoiceFieldControl> TextChoiceControlList
        {
            get
            {
                return m_TextChoiceControls;
            }
        }

        public static TextChoiceFieldControl ActiveControl
        {
            get
            {
                return m_ActiveControl;
            }
            set
            {
                m_ActiveControl = value;
            }
        }

        public static SubchoiceFieldControl ActiveSubchoiceControl
        {
            get
            {
                return m_ActiveSubchoiceControl;
            }
            set
            {
                m_ActiveSubchoiceControl = value;
            }
        }
    }
}
