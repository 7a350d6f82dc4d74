/*
 * Shows and edits the display options held in Program.Settings. On Load the controls are filled
 * from those settings and given captions from Program.Text, while the three font buttons and the
 * recommended-fonts button only rewrite the font name and size text boxes. OK converts the boxes
 * and the check and radio states back into Program.Settings, storing fonts as PrtrackerFont
 * objects and flags as the strings "yes"/"no" and "first"/"last". It then saves the settings,
 * calls Program.SetFormFonts and closes. The text boxes, not the fnt field, carry a chosen font
 * through to OK.
 */
using Fenrerix;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Fenrerix
{
	/// <summary>
	/// Dialog for the display options kept in Program.Settings. Nothing changes until OK; Cancel
	/// only closes.
	/// </summary>
	internal class frmViewOptions : System.Windows.Forms.Form
	{

		#region Windows Form Designer generated code

		/// <summary>
		/// InitializeComponent gives the controls their layout and first text from the form's
		/// resources, and frmViewOptions_Load later replaces the captions with Program.Text
		/// strings.
		/// </summary>
		public frmViewOptions()
		{
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose call releases the components container; a finalizer call
			// goes straight to the base class.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.Container components = null;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblProblemList;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblOthers;
		/// <summary>
		/// Each of the three fonts has a name box and a size box. Load, the font buttons and the
		/// recommended button write them, and buttonOK_Click parses them back into PrtrackerFont
		/// values.
		/// </summary>
		private System.Windows.Forms.TextBox txtProblemListFont;
		private System.Windows.Forms.TextBox txtProblemDescriptionFont;
		private System.Windows.Forms.TextBox txtFont;
		private System.Windows.Forms.TextBox txtProblemListFontSize;
		private System.Windows.Forms.TextBox txtProblemDescriptionFontSize;
		private System.Windows.Forms.TextBox txtFontSize;
		private System.Windows.Forms.Button buttonProblemListFont;
		private System.Windows.Forms.Button buttonProblemDescriptionFont;
		private System.Windows.Forms.Button buttonFont;
		private System.Windows.Forms.Button buttonRecommendedFonts;
		private System.Windows.Forms.CheckBox chkShowColumnHeaders;
		private System.Windows.Forms.CheckBox chkShowToolbar;
		/// <summary>
		/// Load checks exactly one of these two, and as radio buttons in the same container they
		/// stay mutually exclusive after that.
		/// </summary>
		private System.Windows.Forms.RadioButton optSelectFirst;
		private System.Windows.Forms.RadioButton optSelectLast;
		/// <summary>
		/// This is the form's AcceptButton, so Enter also runs buttonOK_Click. The handler closes
		/// the form itself because this button has no DialogResult.
		/// </summary>
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Its DialogResult is Cancel and the form uses it as CancelButton, so both it and the
		/// Escape key close the dialog without writing to Program.Settings.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox chkGroupBy;

		//Required by the Windows Form Designer
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewOptions));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonRecommendedFonts = new System.Windows.Forms.Button();
			this.buttonFont = new System.Windows.Forms.Button();
			this.buttonProblemDescriptionFont = new System.Windows.Forms.Button();
			this.buttonProblemListFont = new System.Windows.Forms.Button();
			this.txtFontSize = new System.Windows.Forms.TextBox();
			this.txtProblemDescriptionFontSize = new System.Windows.Forms.TextBox();
			this.txtProblemListFontSize = new System.Windows.Forms.TextBox();
			this.txtFont = new System.Windows.Forms.TextBox();
			this.txtProblemDescriptionFont = new System.Windows.Forms.TextBox();
			this.txtProblemListFont = new System.Windows.Forms.TextBox();
			this.lblOthers = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblProblemList = new System.Windows.Forms.Label();
			this.chkShowColumnHeaders = new System.Windows.Forms.CheckBox();
			this.chkShowToolbar = new System.Windows.Forms.CheckBox();
			this.optSelectFirst = new System.Windows.Forms.RadioButton();
			this.optSelectLast = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.chkGroupBy = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonRecommendedFonts);
			this.groupBox1.Controls.Add(this.buttonFont);
			this.groupBox1.Controls.Add(this.buttonProblemDescriptionFont);
			this.groupBox1.Controls.Add(this.buttonProblemListFont);
			this.groupBox1.Controls.Add(this.txtFontSize);
			this.groupBox1.Controls.Add(this.txtProblemDescriptionFontSize);
			this.groupBox1.Controls.Add(this.txtProblemListFontSize);
			this.groupBox1.Controls.Add(this.txtFont);
			this.groupBox1.Controls.Add(this.txtProblemDescriptionFont);
			this.groupBox1.Controls.Add(this.txtProblemListFont);
			this.groupBox1.Controls.Add(this.lblOthers);
			this.groupBox1.Controls.Add(this.lblDescription);
			this.groupBox1.Controls.Add(this.lblProblemList);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// buttonRecommendedFonts
			// 
			resources.ApplyResources(this.buttonRecommendedFonts, "buttonRecommendedFonts");
			this.buttonRecommendedFonts.Name = "buttonRecommendedFonts";
			this.buttonRecommendedFonts.Click += new System.EventHandler(this.buttonRecommendedFonts_Click);
			// 
			// buttonFont
			// 
			resources.ApplyResources(this.buttonFont, "buttonFont");
			this.buttonFont.Name = "buttonFont";
			this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// buttonProblemDescriptionFont
			// 
			resources.ApplyResources(this.buttonProblemDescriptionFont, "buttonProblemDescriptionFont");
			this.buttonProblemDescriptionFont.Name = "buttonProblemDescriptionFont";
			this.buttonProblemDescriptionFont.Click += new System.EventHandler(this.buttonProblemDescriptionFont_Click);
			// 
			// buttonProblemListFont
			// 
			resources.ApplyResources(this.buttonProblemListFont, "buttonProblemListFont");
			this.buttonProblemListFont.Name = "buttonProblemListFont";
			this.buttonProblemListFont.Click += new System.EventHandler(this.buttonProblemListFont_Click);
			// 
			// txtFontSize
			// 
			resources.ApplyResources(this.txtFontSize, "txtFontSize");
			this.txtFontSize.Name = "txtFontSize";
			// 
			// txtProblemDescriptionFontSize
			// 
			resources.ApplyResources(this.txtProblemDescriptionFontSize, "txtProblemDescriptionFontSize");
			this.txtProblemDescriptionFontSize.Name = "txtProblemDescriptionFontSize";
			// 
			// txtProblemListFontSize
			// 
			resources.ApplyResources(this.txtProblemListFontSize, "txtProblemListFontSize");
			this.txtProblemListFontSize.Name = "txtProblemListFontSize";
			// 
			// txtFont
			// 
			resources.ApplyResources(this.txtFont, "txtFont");
			this.txtFont.Name = "txtFont";
			// 
			// txtProblemDescriptionFont
			// 
			resources.ApplyResources(this.txtProblemDescriptionFont, "txtProblemDescriptionFont");
			this.txtProblemDescriptionFont.Name = "txtProblemDescriptionFont";
			// 
			// txtProblemListFont
			// 
			resources.ApplyResources(this.txtProblemListFont, "txtProblemListFont");
			this.txtProblemListFont.Name = "txtProblemListFont";
			// 
			// lblOthers
			// 
			resources.ApplyResources(this.lblOthers, "lblOthers");
			this.lblOthers.Name = "lblOthers";
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// lblProblemList
			// 
			resources.ApplyResources(this.lblProblemList, "lblProblemList");
			this.lblProblemList.Name = "lblProblemList";
			// 
			// chkShowColumnHeaders
			// 
			resources.ApplyResources(this.chkShowColumnHeaders, "chkShowColumnHeaders");
			this.chkShowColumnHeaders.Name = "chkShowColumnHeaders";
			// 
			// chkShowToolbar
			// 
			resources.ApplyResources(this.chkShowToolbar, "chkShowToolbar");
			this.chkShowToolbar.Name = "chkShowToolbar";
			// 
			// optSelectFirst
			// 
			resources.ApplyResources(this.optSelectFirst, "optSelectFirst");
			this.optSelectFirst.Name = "optSelectFirst";
			// 
			// optSelectLast
			// 
			resources.ApplyResources(this.optSelectLast, "optSelectLast");
			this.optSelectLast.Name = "optSelectLast";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// chkGroupBy
			// 
			resources.ApplyResources(this.chkGroupBy, "chkGroupBy");
			this.chkGroupBy.Name = "chkGroupBy";
			// 
			// frmViewOptions
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.chkGroupBy);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.optSelectLast);
			this.Controls.Add(this.optSelectFirst);
			this.Controls.Add(this.chkShowToolbar);
			this.Controls.Add(this.chkShowColumnHeaders);
			this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmViewOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmViewOptions_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private void buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonOK_Click");
			// Each size box must hold a number in the current culture. Otherwise double.Parse
			// throws before SaveSettings runs, leaving any font already assigned here unsaved.
			Program.Settings.ProblemListFont = new PrtrackerFont(this.txtProblemListFont.Text, double.Parse(string.Format("{0:00}", this.txtProblemListFontSize.Text)));
			// The {0:00} format has no effect on a string argument, so each box reaches
			// double.Parse as typed. For example, "9.75" gives 9.75 and not 10, and under a
			// culture whose thousands separator is "," the text "9,75" gives 975.
			Program.Settings.AppFont = new PrtrackerFont(this.txtFont.Text, double.Parse(string.Format("{0:00}", this.txtFontSize.Text)));
			Program.Settings.ProblemDescriptionFont = new PrtrackerFont(this.txtProblemDescriptionFont.Text, double.Parse(string.Format("{0:00}", this.txtProblemDescriptionFontSize.Text)));

			// These strings must match what frmViewOptions_Load tests for, which is "yes" and
			// "first".
			if ((this.chkShowColumnHeaders.Checked))
			{
				Program.Settings.ShowColumnHeaders = "yes";
			}
			else
			{
				Program.Settings.ShowColumnHeaders = "no";
			}

			if ((this.chkShowToolbar.Checked))
			{
				Program.Settings.ShowToolbar = "yes";
			}
			else
			{
				Program.Settings.ShowToolbar = "no";
			}

			if ((this.chkGroupBy.Checked))
			{
				Program.Settings.ShowGroupByPanel = "yes";
			}
			else
			{
				Program.Settings.ShowGroupByPanel = "no";
			}

			// optSelectLast is never read here, so any state other than optSelectFirst being
			// checked is stored as "last".
			if(optSelectFirst.Checked)
			{
				Program.Settings.ProblemSelectedAfterQuery = "first";
			}
			else
			{
				Program.Settings.ProblemSelectedAfterQuery = "last";
			}

			// Saving comes after every assignment so that all of them are stored. SetFormFonts is
			// then called while Program.Settings already holds the new fonts.
			Program.SaveSettings();
			Program.SetFormFonts();
			Close();
		}

		private void buttonProblemListFont_Click(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonProblemListFont_Click");
			// A new dialog is made on each click and its Font is not set from the boxes, so it
			// does not open on the font currently shown.
			FontDialog ff = new FontDialog();
			ff.ShowColor = true;
			ff.AllowScriptChange = true;
			// This later assignment is the one in effect, so the dialog shows no color choice.
			ff.ShowColor = false;
			// Limits the dialog's choice to sizes from 8 through 10 points.
			ff.MaxSize = 10;
			ff.MinSize = 8;
			// On Cancel the boxes keep their current text.
			if (!(ff.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
			{
			// This overwrites the shared field and replaces any font picked earlier with another
			// button.
			fnt = ff.Font;
			this.txtProblemListFont.Text = fnt.Name.ToString();
			// The size is written in the current culture, for example 9.75 as "9.75" or "9,75".
			// That is the same form double.Parse reads back on OK.
			this.txtProblemListFontSize.Text = ((float)(fnt.Size)).ToString();
			}
		}

		private void buttonProblemDescriptionFont_Click(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonProblemDescriptionFont_Click");
			FontDialog ff = new FontDialog();
			ff.ShowColor = true;
			ff.AllowScriptChange = true;
			ff.ShowColor = false;
			ff.MaxSize = 10;
			ff.MinSize = 8;
			if (!(ff.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
			{
				fnt = ff.Font;
				this.txtProblemDescriptionFont.Text = fnt.Name.ToString();
				this.txtProblemDescriptionFontSize.Text = ((float)(fnt.Size)).ToString();
			}
		}

		private void buttonFont_Click(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonFont_Click");
			FontDialog ff = new FontDialog();
			ff.ShowColor = true;
			ff.AllowScriptChange = true;
			ff.ShowColor = false;
			ff.MaxSize = 10;
			ff.MinSize = 8;
			if (!(ff.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
			{
				fnt = ff.Font;
				this.txtFont.Text = fnt.Name.ToString();
				this.txtFontSize.Text = ((float)(fnt.Size)).ToString();
			}
		}

		private void frmViewOptions_Load(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("frmViewOptions_Load");
			Fonts.SetFonts(this);
			this.Text = Program.Text.ViewOptions;
			this.groupBox1.Text = Program.Text.FontSettings;
			this.lblDescription.Text = Program.Text.ProblemDescriptionWAmp;
			this.lblOthers.Text = Program.Text.OtherText;
			this.lblProblemList.Text = Program.Text.ProblemListWAmp;
			this.chkShowColumnHeaders.Text = Program.Text.ShowColumnHeader;
			this.chkShowToolbar.Text = Program.Text.ShowToolbar;
			this.chkGroupBy.Text = Program.Text.ShowGroupByPanel;
			this.optSelectFirst.Text = Program.Text.SelectFirstAfterQuery;
			this.optSelectLast.Text = Program.Text.SelectLastAfterQuery;
			this.buttonCancel.Text = Program.Text.Cancel;
			this.buttonFont.Text = Program.Text.SelectFont;
			this.buttonProblemDescriptionFont.Text = Program.Text.SelectFont;
			this.buttonProblemListFont.Text = Program.Text.SelectFont;
			this.buttonRecommendedFonts.Text = Program.Text.RecommendFont;
			this.buttonOK.Text = Program.Text.OK;

			// Only a stored "yes" checks the box; any other value leaves it as the designer set
			// it.
			if (Program.Settings.ShowColumnHeaders == "yes")
			{
				this.chkShowColumnHeaders.Checked = true;
			}

			if (Program.Settings.ShowToolbar == "yes")
			{
				this.chkShowToolbar.Checked = true;
			}

			if (Program.Settings.ShowGroupByPanel == "yes")
			{
				this.chkGroupBy.Checked = true;
			}

			// Any value other than "first", including null, selects the last item.
			if(Program.Settings.ProblemSelectedAfterQuery == "first")
			{
				this.optSelectFirst.Checked = true;
			}
			else
			{
				this.optSelectLast.Checked = true;
			}

			// A missing font leaves its two boxes with their designer text.
			if (Program.Settings.ProblemListFont != null)
			{
				this.txtProblemListFont.Text = Program.Settings.ProblemListFont.Name;
				this.txtProblemListFontSize.Text = Program.Settings.ProblemListFont.Size.ToString();
			}

			if (Program.Settings.ProblemDescriptionFont != null)
			{
				this.txtProblemDescriptionFont.Text = Program.Settings.ProblemDescriptionFont.Name;
				this.txtProblemDescriptionFontSize.Text = Program.Settings.ProblemDescriptionFont.Size.ToString();
			}

			if (Program.Settings.AppFont != null)
			{
				this.txtFont.Text = Program.Settings.AppFont.Name;
				this.txtFontSize.Text = Program.Settings.AppFont.Size.ToString();
			}
		}

		/// <summary>
		/// Only fills the boxes; nothing is stored until OK.
		/// </summary>
		private void buttonRecommendedFonts_Click(System.Object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonRecommendedFonts_Click");
			// The size 8 is the bottom of the 8 to 10 range the font dialogs allow, and it parses
			// as 8 on OK.
			this.txtProblemListFont.Text = "MS Sans Serif";
			this.txtProblemListFontSize.Text = "8";
			this.txtProblemDescriptionFont.Text = "MS Sans Serif";
			this.txtProblemDescriptionFontSize.Text = "8";
			this.txtFont.Text = "MS Sans Serif";
			this.txtFontSize.Text = "8";
		}

		/// <summary>
		/// Shared by the three font buttons, so it holds only the most recently chosen font.
		/// </summary>
		private Font fnt;
	}
}
