/*
 * Property-grid editor for a list of string choices: EditValue loads a ChoiceEditorForm from the
 * current value and shows it modally. It returns the form's final choices on OK, or the incoming
 * value on any other result. GetEditStyle reports Modal, which tells the grid to offer a button
 * that calls EditValue.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// UITypeEditor for the choices property of the ComboBoxFieldControl
    /// </summary>
    public class ChoiceEditor : UITypeEditor
    {
        public ChoiceEditor()
            : base()
        { }

        public override object EditValue(
            ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            ChoiceEditorForm ceForm = null;
            try
            {
                ceForm = new ChoiceEditorForm();
                // A null value leaves the form with its own starting choices; a non-null value
                // must be a List<string> or the cast throws.
                if (value != null)
                {
                    if (ceForm.Choices != null)
                        ceForm.Choices.Clear();
                    ceForm.Choices = Helper<List<String>>.Clone((List<string>)value);
                }

                DialogResult result = ceForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    return ceForm.GetFinalChoices();
                }
            }
            finally
            {
                // Disposed in finally so the form is released whether the dialog returns normally
                // or an exception escapes.
                if (ceForm != null)
                    ceForm.Dispose();
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
