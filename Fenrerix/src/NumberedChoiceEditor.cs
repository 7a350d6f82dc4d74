using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// This class pops up the choice editor
    /// </summary>
    public class NumberedChoiceEditor : UITypeEditor
    {
        public NumberedChoiceEditor() : base() { }

        // this is the method that is overridden from the base class to edit values
        public override object EditValue(
                                            ITypeDescriptorContext context,
                                            IServiceProvider provider,
                                            object value)
        {
            NumberedChoiceEditorForm editor_ui = null;
            try
            {
                // create our editor form
                editor_ui = new NumberedChoiceEditorForm();
                // set the initial choices based upon what we have
                // now -- only if this isn't a new value (null)
                if (value != null)
                {
                    if (editor_ui.choices != null)
                        editor_ui.choices.Clear();
                    // The form keeps a reference to the caller's list; clearing the previous
                    // choices first discards whatever the form created on its own.
                    editor_ui.choices = (List<string>)value;                    
                }
                // call this to pop up the form modally
                DialogResult result = editor_ui.ShowDialog();
                // if we chose okay, then return the final choices
                // from the editor form
                if (result == DialogResult.OK)
                    return editor_ui.GetFinalChoices();
            }
            finally
            {
                // Disposed on every path, including when ShowDialog throws.
                if (editor_ui != null)
                    editor_ui.Dispose();
            }

            // otherwise return the current value
            // which is what was passed in to start with
            return value;
        }
        // overridden to pop up the editor -- UITypeEditorEditStyle.Modal pops up the editor
        // like a modal dialog (it still uses Windows to control placement, though)
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that opens the form.
            return UITypeEditorEditStyle.Modal;
        }
    }
}
