/*
 * Writes an HTML template for the problem list page, chosen through a small modal dialog. On load
 * the combo box gets a default entry followed by each view name, and the designer captions are
 * replaced with text from Program.Text. Clicking the make-template button writes either a fixed
 * four-column template (first entry) or one built from the chosen view's fields, then closes the
 * dialog. Both paths create the templates folder if it is absent, write through
 * Program.WriteToTextFile, and show a confirmation only when that call returns 0.
 * MakeProblemListTemplate is public and needs CurrentProjectConfiguration set so field names can
 * be turned into labels.
 */
#region Using Directives

using System;

using System.IO;

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.UltraWinToolbars;

#endregion

namespace Fenrerix
{
	class DefaultProblemListTemplateForm : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the components container when disposing; components starts as null and
		/// InitializeComponent does not assign it, so the null check is needed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonMakeTemplate = new System.Windows.Forms.Button();
			this.labelView = new System.Windows.Forms.Label();
			this.comboView = new System.Windows.Forms.ComboBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(283, 217);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 23);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "#&Cancel";
			// 
			// buttonMakeTemplate
			// 
			this.buttonMakeTemplate.AutoSize = true;
			this.buttonMakeTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonMakeTemplate.Location = new System.Drawing.Point(93, 217);
			this.buttonMakeTemplate.Name = "buttonMakeTemplate";
			this.buttonMakeTemplate.Size = new System.Drawing.Size(144, 23);
			this.buttonMakeTemplate.TabIndex = 11;
			this.buttonMakeTemplate.Text = "#&Make Template";
			this.buttonMakeTemplate.Click += new System.EventHandler(this.buttonMakeTemplate_Click);
			// 
			// labelView
			// 
			this.labelView.AutoSize = true;
			this.labelView.Location = new System.Drawing.Point(20, 177);
			this.labelView.Name = "labelView";
			this.labelView.Size = new System.Drawing.Size(40, 13);
			this.labelView.TabIndex = 16;
			this.labelView.Text = "#&View:";
			// 
			// comboView
			// 
			this.comboView.Location = new System.Drawing.Point(60, 177);
			this.comboView.Name = "comboView";
			this.comboView.Size = new System.Drawing.Size(360, 21);
			this.comboView.TabIndex = 8;
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 9);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(424, 165);
			this.labelMessage.TabIndex = 9;
			this.labelMessage.Text = "#If you haven\'t yet created any templates for the Problem List page, this will cre" +
				"ate one template for you. The template created will have the same view as the v" +
				"iew you select in the list below.";
			// 
			// DefaultProblemListTemplateForm
			// 
			this.AcceptButton = this.buttonMakeTemplate;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(456, 269);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonMakeTemplate);
			this.Controls.Add(this.labelView);
			this.Controls.Add(this.comboView);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Name = "DefaultProblemListTemplateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Make Problem List Template";
			this.Load += new System.EventHandler(this.DefaultProblemListTemplateForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

        #region Data Members
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonMakeTemplate;
        private System.Windows.Forms.Label labelView;
        private System.Windows.Forms.ComboBox comboView;
        private System.Windows.Forms.Label labelMessage;

        /// <summary>
        /// Set by the caller before templates are built; it is passed to Program.FieldNameToLabel
        /// for every field, and this class never assigns it.
        /// </summary>
        public ProjectConfiguration CurrentProjectConfiguration;

        #region Fields

        /// <summary>
        /// Ends with a separator so a file name can be appended directly, as the view-based path
        /// does with viewName + ".html".
        /// </summary>
        string TEMPLATE_LIST_PATH = 
           Program.UserAppDataFolder + "\\HTML Templates\\";
        /// <summary>
        /// Target of the fixed template when no path is given.
        /// </summary>
        string TEMPLATE_LIST_DEFAULT_PATH = 
           Program.UserAppDataFolder + "\\HTML Templates\\DefaultList.html";

        #endregion

        #endregion

        #region Constructors
        public DefaultProblemListTemplateForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Index 0 is always the default entry and views follow in ViewList order, so index i above
        /// 0 is ViewList[i - 1]; adding the default entry first makes SelectedIndex = 0 valid even
        /// when there are no views.
        /// </summary>
        private void DefaultProblemListTemplateForm_Load(object sender, System.EventArgs e)
        {
            // initialize this form
            comboView.Items.Add(Program.Text.DefaultViewInHtml);
            foreach (View v in Program.ViewSettings.ViewList)
            {
                comboView.Items.Add(v.Name);
            }

            comboView.SelectedIndex = 0;

            // Runs after the combo is filled and overwrites the placeholder captions set by
            // InitializeComponent.
            LocalizeToolsCaptions();
        }

        private void LocalizeToolsCaptions()
        {
            this.Text = Program.Text.MakeProblemListTemplate;

            buttonCancel.Text = Program.Text.Cancel;
            buttonMakeTemplate.Text = Program.Text.MakeTemplate;

            labelMessage.Text = Program.Text.MsgCreateProblemListTemplate;
            labelView.Text = Program.Text.ViewWAmp;
        }

        private void MakeTemplateListDefault(string fileTemplatePath) 
        {
            string html = "";
            html = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"">
<html>
	<head>
		<meta content=""text/html; charset=windows-1252"" http-equiv=""Content-Type"">
		<meta content=""Microsoft FrontPage 3.0"" name=""GENERATOR"">
		<meta content=""FrontPage.Editor.Document"" name=""ProgId"">
		<meta content=""none"" name=""Microsoft Theme"">
		<title>Problem List</title>
	</head>
<body background text=""#000080"">
	<table border=""0"" width=""640"">
		<tr>
			<td width=""20""><font face=""Tahoma"" size=""2"" color=""#000000"">Number</font></td>
			<td width=""30""><font face=""Tahoma"" size=""2"" color=""#000000"">Priority</font></td>
			<td width=""30""><font face=""Tahoma"" size=""2"" color=""#000000"">Status</font></td>
			<td width=""420""><font face=""Tahoma"" size=""2"" color=""#000000"">Title</font></td>
		</tr>
		<tr>
			<td width=""20""><font face=""Tahoma"" size=""2"" color=""#000000"">[$$Number]</font></td>
			<td width=""30""><font face=""Tahoma"" size=""2"" color=""#000000"">[$Priority]</font></td>
			<td width=""30""><font face=""Tahoma"" size=""2"" color=""#000000"">[$Status]</font></td>			<td width=""420""><font face=""Tahoma"" size=""2"" color=""#000000"">[$Title]</font></td>
		</tr>
	</table>
<p><font face=""Tahoma"" size=""2"" color=""#000000"">Last Updated: [@Date]&nbsp;&nbsp; [@Time] </font></p>
</body>
</html>";

            // An empty string selects the default path; a null argument would throw here.
            if (fileTemplatePath.Equals("")) 
            {
                fileTemplatePath = TEMPLATE_LIST_DEFAULT_PATH;
            }
            // Only the templates folder is created, so a caller-supplied path in another folder
            // must already exist.
            if(!Directory.Exists(TEMPLATE_LIST_PATH)) Directory.CreateDirectory(TEMPLATE_LIST_PATH);

            // Any return value other than 0 shows nothing to the user.
            if (Program.WriteToTextFile(fileTemplatePath, html, true) == 0)
            {
                UIMessageBox.Show(Program.Text.FinishMakingProblemListTemplateHTML,
                    "HTML Report Generator",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Builds one header cell and one detail cell per field of the named view and substitutes
        /// them into a skeleton; if GetCurrentView returns null, nothing is written and no message
        /// appears.
        /// </summary>
        public void MakeProblemListTemplate(string viewName, string fileTemplatePath)
        {
            string html = "";
            
            // template 
            string sHeader = "";
            string sDetail = "";
            string sKolomHeader;
            string sKolomDetail;

            // The <%TableWidth%>, <%Header%> and <%Detail%> markers are filled by the ReplaceList
            // call after the field loop.
            html = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"">
<html>
	<head>
		<meta content=""text/html; charset=windows-1252"" http-equiv=""Content-Type"">
		<meta content=""Microsoft FrontPage 3.0"" name=""GENERATOR"">
		<meta content=""FrontPage.Editor.Document"" name=""ProgId"">
		<meta content=""none"" name=""Microsoft Theme"">
		<title>Problem List</title>
	</head>
<body background text=""#000080"">
	<table border=""0"" width=""<%TableWidth%>"">
		<tr>
			<%Header%>
		</tr>
		<tr>
			<%Detail%>
		</tr>
	</table>
<p><font face=""Tahoma"" size=""2"" color=""#000000"">Last Updated: [@Date]&nbsp;&nbsp; [@Time] </font></p>
</body>
</html>";
            // Each cell pattern takes a column width plus either the field label (header row) or a
            // value placeholder (detail row).
            sKolomHeader ="\t\t\t<td width=\"<%ColWidth%>\"><font face=\"Tahoma\" size=\"2\" color=\"#000000\"><%FieldName%></font></td>\n";
            sKolomDetail ="\t\t\t<td width=\"<%ColWidth%>\"><font face=\"Tahoma\" size=\"2\" color=\"#000000\"><%FieldValue%></font></td>\n";

            // Get the view
            View v = Program.GetCurrentView(viewName);
            if (v != null) 
            {
                // Example: fields Number (width 20) and Title (width 420) give detail cells "[$$"
                // + label + "]" and "[$" + label + "]"; the Number test uses the raw field name,
                // but the placeholder holds the mapped label.
                foreach (ViewField f in v.ViewFields) 
                {
                    sHeader += Program.ReplaceList(sKolomHeader, 
                        new string[] {"<%ColWidth%>", "<%FieldName%>"},
                        new string[] {f.Width.ToString(),
                            Program.FieldNameToLabel(f.Name, CurrentProjectConfiguration)
                        });
                    if (f.Name.Equals("Number"))  
                    {
                        sDetail += Program.ReplaceList(sKolomDetail, 
                            new string[] {"<%ColWidth%>", "<%FieldValue%>"},
                            new string[] {f.Width.ToString(), 
                              "[$$" + 
                                Program.FieldNameToLabel(f.Name, CurrentProjectConfiguration) +
                              "]"
                          });
                    }
                    else  
                    {
                        sDetail += Program.ReplaceList(sKolomDetail, 
                            new string[] {"<%ColWidth%>", "<%FieldValue%>"},
                            new string[] {f.Width.ToString(), 
                              "[$" + 
                              Program.FieldNameToLabel(f.Name, CurrentProjectConfiguration) +
                              "]"                                      
                          });
                    }
                }

                // The table width comes from Program.ViewSettings.Width, not from the sum of the
                // field widths.
                html = Program.ReplaceList(html, 
                    new string[] {"<%TableWidth%>", "<%Header%>", "<%Detail%>"},
                    new string[] {Program.ViewSettings.Width.ToString(), sHeader, sDetail});

                if (fileTemplatePath.Equals("")) 
                {
                    // With no path given, a view named "Open" is written to the templates folder
                    // as "Open.html".
                    fileTemplatePath = TEMPLATE_LIST_PATH + viewName + ".html";
                }
                if(!Directory.Exists(TEMPLATE_LIST_PATH)) Directory.CreateDirectory(TEMPLATE_LIST_PATH);

                if (Program.WriteToTextFile(fileTemplatePath, html, true) == 0)
                {
                    UIMessageBox.Show(Program.Text.FinishMakingProblemListTemplateHTML,
                        "HTML Report Generator",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
        }
        #endregion

        #region Event Handlers
        private void buttonMakeTemplate_Click(object sender, System.EventArgs e)
        {
            // Index 0 is the default entry added first in Load; otherwise the combo text is the
            // view name. The dialog closes whatever the write result.
            if (comboView.SelectedIndex == 0) 
            {
                MakeTemplateListDefault("");
            } 
            else 
            {
                MakeProblemListTemplate(comboView.Text, "");
            }
            this.Close();
        }
        #endregion
    }
}
