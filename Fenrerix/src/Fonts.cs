/*
 * Applies the user's font settings to a form's direct child controls, chosen by each control's
 * runtime type name. When a setting is null, MS Sans Serif at size 8 is used instead. Controls
 * nested inside containers are not visited.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace Fenrerix
{
	internal class Fonts
	{
		public static void SetFonts(Form frm)
		{
			foreach(Control c in frm.Controls)
			{
				// GetType().ToString() returns the full name, so the cases below use
				// fully qualified type names.
				switch(c.GetType().ToString())
				{
					case "System.Windows.Forms.TextBox":
						if(Program.Settings.AppFont != null)
							c.Font = new Font(Program.Settings.AppFont.Name, (float)Program.Settings.AppFont.Size);
						else
							c.Font = new Font("MS Sans Serif", 8);
						break;

					case "ListBox":
						break;

					case "ComboBox":
						break;

					// Memo controls take the problem description font.
					case "Fenrerix.MemoControl":
						if(Program.Settings.ProblemDescriptionFont != null)
							c.Font = new Font(Program.Settings.ProblemDescriptionFont.Name, (float)Program.Settings.ProblemDescriptionFont.Size);
						else
							c.Font = new Font("MS Sans Serif", 8);
						break;

					case "Infragistics.Win.UltraWinGrid.UltraGrid":
						// Set the font of the problem list grid...
						if(Program.Settings.ProblemListFont != null)
							c.Font = new Font(Program.Settings.ProblemListFont.Name, (float)Program.Settings.ProblemListFont.Size);
						else
							c.Font = new Font("MS Sans Serif", 8);
						break;
				}				
			}
		}
	}
}
