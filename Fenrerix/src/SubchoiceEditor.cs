/*
 * Lets a property grid edit a list of SubchoiceGroup objects in a modal dialog. EditValue gives
 * the dialog a cloned copy of the current list, so edits touch the original only if they are
 * accepted. It returns the dialog's final choices when it closes with Yes or OK, and otherwise
 * returns the value it was given.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Fenrerix
{
	public class SubchoiceEditor : UITypeEditor
	{
		//*****************************************************
		//*****************************************************
		public SubchoiceEditor()
		{
		}

		//*****************************************************
		//*****************************************************
		public override object EditValue(ITypeDescriptorContext context,
										IServiceProvider provider, object value)
		{
			// Starts as null so the finally block can tell whether the form was ever created.
			SubchoiceEditorForm dialog = null;
			try
			{
				dialog = new SubchoiceEditorForm();
				if( value != null )
				{
					// With a null value, the dialog keeps whatever Subchoices it starts with.
					dialog.Subchoices = Helper<List<SubchoiceGroup>>.Clone( (List<SubchoiceGroup>) value );
				}
				DialogResult result = dialog.ShowDialog();
				// Yes and OK both count as acceptance; any other result falls through and returns
				// the unchanged value.
				if( result == DialogResult.Yes || result == DialogResult.OK )
				{
					return dialog.GetFinalChoices();
				}
			}
			finally
			{
				if( dialog != null )
				{
					dialog.Dispose();
				}
			}
			return value;
		}

		//*****************************************************
		//*****************************************************
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			// Modal style makes the property grid offer a button that opens the dialog through
			// EditValue.
			return UITypeEditorEditStyle.Modal;
		}
	}
}
