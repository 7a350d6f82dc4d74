/*
 * Builds a problem report window whose fields are laid out at run time, and loads one report into
 * it, either for viewing or for one action. The constructor runs InitializeComponent, Localize and
 * LayoutFields once. After that, ViewProblemReport, EditProblemReport or OriginateProblemReport
 * sets m_Action, fills the controls through LoadProblemReport and opens the right ones through
 * EnableFields. Loading, checking, saving and closing all share m_Action, m_ProblemReport and
 * m_FieldControls, and m_Action 0 means view mode throughout. SaveProblemReport runs
 * VerifyEntries, writes the controls back into m_ProblemReport, sends it through Program.Server
 * and stores new attachments under the number the returned transaction carries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
	/// <summary>
	/// Views, originates and edits one problem report. The fields are laid out at run time from the
	/// project's ProblemReportConfiguration; an action makes editable only the fields it may change.
	/// The Edit and Attach menu items call the delegates that the focused MemoControl sets.
	/// </summary>
	public partial class ProblemReportForm : Form
	{
		/// <summary>
		/// Each delegate stays null until something sets it. The matching menu handler at the end
		/// of the class calls it only when it is not null, so a click with nothing set does
		/// nothing.
		/// </summary>
		public AttachDocumentDelegate AttachDocument_Click;
		public InsertHyperlinkDelegate InsertHyperlink_Click;
		public EditHyperlinkDelegate EditHyperlink_Click;
		public EditCopyDelegate EditCopy_Click;
		public EditCutDelegate EditCut_Click;
		public EditPasteDelegate EditPaste_Click;
		public EditSelectAllDelegate EditSelectAll_Click;
		public SaveAttachmentAsDelegate SaveAttachmentAs_Click;

		private ProjectConfiguration m_ProjectConfiguration;
		private ProblemReportConfiguration m_Configuration;
		/// <summary>
		/// Set through ParentProblemListForm. It is null when the form was not opened from a list,
		/// and then Previous, Next and Go To stay disabled.
		/// </summary>
		private ProblemListForm m_ParentProblemListForm;
		/// <summary>
		/// The report on show. SaveProblemReport writes the entries into this same object before
		/// sending it, and GetAttachmentFile and menuPrint_Click read it.
		/// </summary>
		private ProblemReport m_ProblemReport;
		/// <summary>
		/// The action being taken; 0 while the report is only viewed.
		/// </summary>
		private Action m_Action = 0;
		/// <summary>
		/// Reset by every LoadProblemReport and set once SaveProblemReport has gone through.
		/// ProblemReportForm_FormClosed reads it to decide whether the lock still has to be
		/// released.
		/// </summary>
		private bool m_Saved = false;

		/// <summary>
		/// The standard field controls are created with the form and always filled by
		/// LoadProblemReport, even when not shown: the Originator is placed on the panel only when
		/// visible, and the hours boxes are placed but may be hidden.
		/// </summary>
		private PrtrackerTextBox m_Title = new PrtrackerTextBox();
		private PrtrackerTextBox m_Originator = new PrtrackerTextBox();
		private NumberedChoiceControl m_Priority = new NumberedChoiceControl();
		private PrtrackerComboBox m_Status = new PrtrackerComboBox();
		private AssignmentControl m_Investigator = new AssignmentControl();
		private AssignmentControl m_Resolver = new AssignmentControl();
		private AssignmentControl m_Verifier = new AssignmentControl();
		private HoursControl m_EstInvHours = new HoursControl();
		private HoursControl m_EstResHours = new HoursControl();
		private HoursControl m_EstVerHours = new HoursControl();
		private HoursControl m_ActInvHours = new HoursControl();
		private HoursControl m_ActResHours = new HoursControl();
		private HoursControl m_ActVerHours = new HoursControl();
		private MemoControl m_Details = new MemoControl();
		/// <summary>
		/// The user-defined fields' controls, memo fields included, in the configuration's order.
		/// </summary>
		private Dictionary<Control, Field> m_FieldControls = new Dictionary<Control, Field>();

		public ProblemReportForm(ProjectConfiguration projectConfiguration)
		{
			// InitializeComponent must run first, because Localize and LayoutFields use the
			// designer's menus, panel and tab control. m_Configuration must be set before
			// LayoutFields reads it.
			InitializeComponent();
			m_ProjectConfiguration = projectConfiguration;
			m_Configuration = projectConfiguration.ProblemReportConfiguration;
			Localize();
			LayoutFields();
			// Registered with Program here and removed again in ProblemReportForm_FormClosed.
			Program.AddForm(this);
		}

		public ProblemListForm ParentProblemListForm
		{
			get { return m_ParentProblemListForm; }
			// EnableFields also re-evaluates navigation, and so does this setter, so the parent
			// list can be set before or after a report is loaded.
			set
			{
				m_ParentProblemListForm = value;
				EnableNavigation();
			}
		}

		#region Layout
		/// <summary>
		/// Only each item's Text changes. The designer's Name values, which SetMenuEnabledProperty
		/// looks up, stay the same in every language.
		/// </summary>
		private void Localize()
		{
			menuFile.Text = Program.Text.FileWAmp;
			menuSave.Text = Program.Text.SaveWAmp;
			menuPrint.Text = Program.Text.Print;
			menuPrevious.Text = Program.Text.Previous;
			menuNext.Text = Program.Text.Next;
			menuGotoProblem.Text = Program.Text.GotoProblemWDot;
			menuClose.Text = Program.Text.CloseWAmp;
			menuEdit.Text = Program.Text.EditWAmp;
			menuCut.Text = Program.Text.CutWAmp;
			menuCopy.Text = Program.Text.CopyWAmp;
			menuPaste.Text = Program.Text.PasteWAmp;
			menuSelectAll.Text = Program.Text.SelectAll;
			menuInsertHyperlink.Text = Program.Text.InsertHyperLink;
			menuEditHyperlink.Text = Program.Text.EditHyperlink;
			menuAttach.Text = Program.Text.AttachDocument;
			menuAttachDocument.Text = Program.Text.AttachDocument;
			menuSaveAttachmentAs.Text = Program.Text.SaveAttachmentAsWDot;
			statusProtected.Text = Program.Text.ProtectedArea;
		}

		/// <summary>
		/// Places the standard fields by their settings and the active user-defined fields by their
		/// designed location; memo fields become tabs after the Details tab.
		/// </summary>
		private void LayoutFields()
		{
			// Each standard field goes to the X, Y, width, tab index and label position of its
			// settings, through the short AddField overload.
			AddField(m_Title, "Title", Program.Text.TitleWAmp, m_Configuration.TitleSettings);
			if (m_Configuration.OriginatorSettings.Visible)
				AddField(m_Originator, "Originator", Program.Text.Originator, m_Configuration.OriginatorSettings);
			m_Priority.Choices = m_Configuration.PrioritySettings.Choices;
			AddField(m_Priority, "Priority", Program.Text.PriorityWAmp, m_Configuration.PrioritySettings);
			AddField(m_Status, "Status", Program.Text.Status, m_Configuration.StatusSettings);
			AddField(m_Investigator, "Investigator", Program.Text.InvestigationWAmp, m_Configuration.InvestigatorSettings);
			AddField(m_Resolver, "Resolver", Program.Text.ResolutionWAmp, m_Configuration.ResolverSettings);
			AddField(m_Verifier, "Verifier", Program.Text.Verification, m_Configuration.VerifierSettings);
			if (m_Configuration.AssignedToLabelVisible)
			{
				// The label sits above and to the left of the Investigator box by the
				// InvestigationControl offsets. It is as wide as that box, and its text is aligned
				// to its bottom edge, centered.
				Label assignedTo = AddLabel(Program.Text.AssignedTo, m_Investigator.Left - InvestigationControl.OffsetX, m_Investigator.Top - InvestigationControl.OffsetY);
				assignedTo.AutoSize = false;
				assignedTo.Size = new Size(m_Investigator.Width, InvestigationControl.AssignedToLabelHeight);
				assignedTo.TextAlign = ContentAlignment.BottomCenter;
			}
			// Only active users become choices, and all three assignment boxes get the same names
			// in the order of Program.Key.UserList.
			foreach (User user in Program.Key.UserList)
			{
				if (!user.IsActive) continue;
				m_Investigator.Items.Add(user.Username);
				m_Resolver.Items.Add(user.Username);
				m_Verifier.Items.Add(user.Username);
			}
			LayoutHours();

			// Details is always the first tab; each memo field then adds one tab, in the order the
			// loop meets it.
			AddMemoTab(m_Details, "Details", Program.Text.Details);
			foreach (Field field in m_Configuration.Fields)
			{
				// Inactive fields, and types MakeFieldControl returns null for, get no control, so
				// LoadProblemReport and SaveProblemReport skip them. Their stored settings stay in
				// the report untouched.
				if (!field.IsActive) continue;
				Control control = MakeFieldControl(field);
				if (control == null) continue;
				m_FieldControls.Add(control, field);
				if (field.Type == FieldType.Memo)
				{
					AddMemoTab(control, field.Name, field.Label);
					continue;
				}
				// A field without a designed location goes to the panel's top left corner, (0, 0).
				Point location = field.Location == null ? Point.Empty : new Point(field.Location.X, field.Location.Y);
				// A check box carries its own label.
				string label = field.Type == FieldType.CheckBox ? null : field.Label;
				AddField(control, field.Name, label, field.LabelPosition, location, field.Width, field.TabIndex);
			}
			// Binding runs only after the loop above has put every field control on panelFields,
			// the panel each subchoice is handed.
			foreach (Control control in m_FieldControls.Keys)
			{
				if (control is SubchoiceControl)
					((SubchoiceControl)control).BindToParentChoiceControl(panelFields);
			}
			// Free-standing labels from the configuration are one field height high, with their
			// own width and alignment.
			foreach (UserDefinedLabel userDefinedLabel in m_Configuration.Labels)
			{
				Label label = AddLabel(userDefinedLabel.Text, userDefinedLabel.X, userDefinedLabel.Y);
				label.AutoSize = false;
				label.Size = new Size(userDefinedLabel.Width, ProblemReportFormDesigner.FieldHeight);
				label.TextAlign = DesignerLabel.SetTextAlignment(userDefinedLabel.TextAlignment);
			}

			// The panel gets the height of its lowest control plus a 10 pixel margin: with the
			// lowest bottom at 185 it becomes 195 high. tabMemos, docked Fill, takes what remains.
			int bottom = 0;
			foreach (Control control in panelFields.Controls)
				bottom = Math.Max(bottom, control.Bottom);
			panelFields.Height = bottom + 10;
		}

		/// <summary>
		/// Lays the six boxes out in three rows of two. i % 2 picks the estimated column (OffsetX1)
		/// or the actual one (OffsetX3), and i / 2 picks the row. For i = 3, m_ActResHours, x is
		/// settings.X + OffsetX3 and y is settings.Y + OffsetY3.
		/// </summary>
		private void LayoutHours()
		{
			HoursSettings settings = m_Configuration.HoursSettings;
			HoursControl[] hours = { m_EstInvHours, m_ActInvHours, m_EstResHours, m_ActResHours, m_EstVerHours, m_ActVerHours };
			int[] rows = { HoursField.OffsetY2, HoursField.OffsetY3, HoursField.OffsetY4 };
			for (int i = 0; i < hours.Length; i++)
			{
				int x = settings.X + (i % 2 == 0 ? HoursField.OffsetX1 : HoursField.OffsetX3);
				// The boxes are named Hours0 to Hours5, each 45 pixels wide with tab index 0 and
				// no label of its own. The two column headings below serve as their labels.
				AddField(hours[i], "Hours" + i, null, null, new Point(x, settings.Y + rows[i / 2]), 45, 0);
				hours[i].TabStop = false;
				// The boxes are added even when hidden, so loading, checking and saving hours work
				// the same whatever the setting.
				hours[i].Visible = settings.Visible;
			}
			if (settings.Visible)
			{
				AddLabel(Program.Text.Estimated + "\n" + Program.Text.Hours, settings.X, settings.Y);
				AddLabel(Program.Text.Actual + "\n" + Program.Text.Hours, settings.X + HoursField.OffsetX2, settings.Y);
			}
		}

		/// <summary>
		/// Returns null for any type not listed, and LayoutFields skips those fields. A Number
		/// field is a plain text box whose text is parsed only in VerifyEntries and GetFieldValue.
		/// </summary>
		private Control MakeFieldControl(Field field)
		{
			switch (field.Type)
			{
				case FieldType.Text:
					PrtrackerTextBox textBox = new PrtrackerTextBox();
					// A length of 0 or less keeps the text box's default MaxLength.
					if (field.Length > 0) textBox.MaxLength = field.Length;
					return textBox;
				case FieldType.Number:
					return new PrtrackerTextBox();
				case FieldType.TextChoice:
					return new TextChoiceControl(field);
				case FieldType.Subchoice:
					return new SubchoiceControl(field);
				case FieldType.NumberedChoice:
					NumberedChoiceControl numberedChoice = new NumberedChoiceControl();
					numberedChoice.Choices = field.Choices;
					return numberedChoice;
				case FieldType.SectionedNumber:
					return new SectionedNumberControl();
				case FieldType.CheckBox:
					PrtrackerCheckBox checkBox = new PrtrackerCheckBox();
					checkBox.Text = field.Label;
					return checkBox;
				case FieldType.Date:
					DateTimePicker date = new DateTimePicker();
					date.Format = DateTimePickerFormat.Short;
					// The picker's check box records whether a date is set at all. SetFieldValue
					// ticks it only for a DateTime value, and GetFieldValue stores DBNull while it
					// is clear.
					date.ShowCheckBox = true;
					return date;
				case FieldType.Memo:
					return new MemoControl();
			}
			return null;
		}

		private void AddField(Control control, string name, string label, StandardFieldSettings settings)
		{
			AddField(control, name, label, settings.LabelPosition, new Point(settings.X, settings.Y), settings.Width, settings.TabIndex);
		}

		/// <summary>
		/// Adds the control to the fields panel (the read-only overlays need a Panel parent) with
		/// its label on the left, on top, or not at all.
		/// </summary>
		private void AddField(Control control, string name, string label, string labelPosition, Point location, int width, int tabIndex)
		{
			control.Name = name;
			control.Location = location;
			// A width of 0 or less keeps the control's own width, while the height is always the
			// designer's field height.
			if (width > 0) control.Width = width;
			control.Height = ProblemReportFormDesigner.FieldHeight;
			control.TabIndex = tabIndex;
			panelFields.Controls.Add(control);
			// No label is made for a check box (LayoutFields passes null), for the hours boxes, or
			// where the position is "Invisible".
			if (label == null || labelPosition == "Invisible") return;
			Label fieldLabel = AddLabel(label, 0, 0);
			// "Top" puts the label 3 pixels left of the control and its preferred height plus 3
			// pixels above it. Any other position ends the label at the control's left edge, 3
			// pixels lower. For example, a control at (120, 40) with a label 50 wide gets its
			// label at (70, 43).
			if (labelPosition == "Top")
				fieldLabel.Location = new Point(control.Left - 3, control.Top - fieldLabel.PreferredHeight - 3);
			else
				fieldLabel.Location = new Point(control.Left - fieldLabel.PreferredWidth, control.Top + 3);
		}

		/// <summary>
		/// Labels size themselves to their text; callers that need a fixed box turn AutoSize off
		/// and set Size afterwards.
		/// </summary>
		private Label AddLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = text;
			label.Location = new Point(x, y);
			panelFields.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// The memo takes the field's name, or "Details", and LoadProblemReport matches that name
		/// against each attachment's and hyperlink's FieldName.
		/// </summary>
		private void AddMemoTab(Control memo, string name, string label)
		{
			TabPage tabPage = new TabPage(label);
			memo.Name = name;
			memo.Dock = DockStyle.Fill;
			tabPage.Controls.Add(memo);
			tabMemos.TabPages.Add(tabPage);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Shows the report read-only.
		/// </summary>
		public void ViewProblemReport(int prNumber)
		{
			// The report is fetched before anything changes, so if fetching throws, m_Action and
			// the report on show are left as they were.
			ProblemReport problemReport = Program.GetProblemReport(prNumber, m_ProjectConfiguration.Folder);
			// m_Action must be set before LoadProblemReport, which uses it for the title and
			// default values, and before EnableFields.
			m_Action = 0;
			LoadProblemReport(problemReport);
			EnableFields();
			// Show and Activate bring the form forward again when Previous, Next or Go To reuse it
			// for another report.
			Show();
			Activate();
		}

		/// <summary>
		/// Takes the action on a report that Program.EditActionIsOk has checked and locked.
		/// </summary>
		public void EditProblemReport(ProblemReport problemReport, Action action)
		{
			// Set first for the same reason as in ViewProblemReport: LoadProblemReport and
			// EnableFields both read it.
			m_Action = action;
			LoadProblemReport(problemReport);
			// Earlier text stays as it is; only what is added after it can be edited, except
			// under Modify, which may change everything.
			if (action != Action.Modify)
			{
				// Protection is applied after LoadProblemReport, which sets ProtectedTextLength
				// back to 0 for every memo, and before the template is appended to Details.
				foreach (MemoControl memo in Memos())
					memo.ProtectExistingText();
			}
			m_Details.AppendTemplate(GetTemplate(action));
			EnableFields();
		}

		/// <summary>
		/// Starts a new report with the fields' default values and the New template.
		/// </summary>
		public void OriginateProblemReport()
		{
			// Without the Originate privilege the form shows a message and closes itself before
			// any report is made.
			if (!Program.UserHasPrivilegeForAction(Action.Originate, m_ProjectConfiguration))
			{
				string s = string.Format(Program.Text.MsgNoPrivilege, Program.ActionString(Action.Originate).ToUpper());
				UIMessageBox.Show(s, Program.Text.InvalidEditOperation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Close();
				return;
			}
			// The new report keeps Number 0 until SaveProblemReport takes a number from the
			// server's transaction. SaveProblemReport also sets OrigDate again at saving.
			ProblemReport problemReport = new ProblemReport();
			problemReport.Originator = Program.User.Username;
			problemReport.Priority = m_Configuration.PrioritySettings.DefaultValue;
			problemReport.StatusID = (int)Status.New;
			problemReport.OrigDate = DateTime.Now;
			// With Originate set, LoadProblemReport gives each user-defined field its configured
			// default wherever the report holds no setting for it.
			m_Action = Action.Originate;
			LoadProblemReport(problemReport);
			// No text is protected here, because a new report has no earlier text.
			m_Details.AppendTemplate(GetTemplate(Action.Originate));
			EnableFields();
		}

		public bool AttachmentAlreadyExists(Attachment attachment)
		{
			// Returns true as soon as any memo, Details included, reports the attachment as
			// present.
			foreach (MemoControl memo in Memos())
			{
				if (memo.AttachmentAlreadyExists(attachment))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Opens the attachment with the program the system associates with it; a new attachment
		/// is opened from where it was picked.
		/// </summary>
		public void HandleDisplayAttachment(Attachment attachment)
		{
			if (attachment == null) return;
			string pathname = GetAttachmentFile(attachment);
			// A missing file ends here, because GetAttachmentFile has already shown its message.
			// For xdg-open below, the backslashes the pathname was built with become slashes, and
			// the quotes keep a path with spaces as one argument.
			if (pathname == null) return;
			// Mono opens no document by itself: the desktop's opener does.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", "\"" + pathname.Replace('\\', '/') + "\"");
			else
				Process.Start(pathname);
		}

		public void HandleSaveAttachmentAs(Attachment attachment)
		{
			if (attachment == null) return;
			string pathname = GetAttachmentFile(attachment);
			if (pathname == null) return;
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				// The dialog proposes the attachment's own file name. The copy then overwrites an
				// existing file, which SaveFileDialog asks about by default.
				dialog.FileName = attachment.Filename;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					File.Copy(pathname, dialog.FileName, true);
			}
		}

		public void StatusBarMessage(string message)
		{
			statusText.Text = message;
		}

		public void ShowProtectedStatusPanel(bool visible)
		{
			statusProtected.Visible = visible;
		}

		/// <summary>
		/// key is an item's designer Name, such as "Select All" or "Attach Document", not its shown
		/// text. A key that no item has changes nothing, and the top-level menus themselves are
		/// never matched.
		/// </summary>
		public void SetMenuEnabledProperty(string key, bool enabled)
		{
			// Each menu is searched itself: Mono's Find does not look into drop-down items.
			foreach (ToolStripMenuItem menu in menuMain.Items)
				foreach (ToolStripItem item in menu.DropDownItems.Find(key, false))
					item.Enabled = enabled;
		}

		/// <summary>
		/// A report can be saved only while connected.
		/// </summary>
		public void SwitchOperationMode()
		{
			// EnableFields also calls this at its end. In view mode Save stays disabled whatever
			// the operation mode.
			menuSave.Enabled = m_Action != 0 && Program.OperationMode == OperationMode.Online;
		}
		#endregion

		#region Loading and saving
		/// <summary>
		/// Details comes first, then the memo fields in m_FieldControls order. The sequence is
		/// built anew on each enumeration.
		/// </summary>
		private IEnumerable<MemoControl> Memos()
		{
			yield return m_Details;
			foreach (Control control in m_FieldControls.Keys)
			{
				if (control is MemoControl)
					yield return (MemoControl)control;
			}
		}

		private void LoadProblemReport(ProblemReport problemReport)
		{
			m_ProblemReport = problemReport;
			// A loaded report counts as unsaved until SaveProblemReport succeeds.
			m_Saved = false;
			// The title joins the ProblemReport text, the number when it is not 0 and the project
			// name with " - ", and an action's name follows after one more " - ".
			if (problemReport.Number == 0)
				Text = string.Format("{0} - {1}", Program.Text.ProblemReport, m_ProjectConfiguration.Name);
			else
				Text = string.Format("{0} {1} - {2}", Program.Text.ProblemReport, problemReport.Number, m_ProjectConfiguration.Name);
			if (m_Action != 0)
				Text += " - " + Program.ActionString(m_Action);

			// Null strings become empty, so no box is given null.
			m_Title.Text = problemReport.Title ?? "";
			m_Originator.Text = problemReport.Originator ?? "";
			m_Priority.NumberOfChoice = problemReport.Priority;
			m_Status.Text = Print.GetStatusString(problemReport.StatusID);
			m_Investigator.Text = problemReport.Investigator ?? "";
			m_Resolver.Text = problemReport.Resolver ?? "";
			m_Verifier.Text = problemReport.Verifier ?? "";
			m_EstInvHours.Hours = problemReport.EstInvHours;
			m_EstResHours.Hours = problemReport.EstResHours;
			m_EstVerHours.Hours = problemReport.EstVerHours;
			m_ActInvHours.Hours = problemReport.ActInvHours;
			m_ActResHours.Hours = problemReport.ActResHours;
			m_ActVerHours.Hours = problemReport.ActVerHours;

			// Each field takes its stored DbValue, or, when originating and nothing is stored, the
			// field's default. DBNull is turned into null so that SetFieldValue has only one empty
			// case.
			foreach (KeyValuePair<Control, Field> pair in m_FieldControls)
			{
				FieldSetting setting = problemReport.GetFieldSetting(pair.Value.Name);
				object value = setting == null ? null : setting.DbValue;
				if (setting == null && m_Action == Action.Originate)
					value = pair.Value.DefaultValue;
				SetFieldValue(pair.Key, pair.Value, value == DBNull.Value ? null : value);
			}

			// Details is not in m_FieldControls, so its text is set on its own here.
			m_Details.Text = problemReport.Details ?? "";
			foreach (MemoControl memo in Memos())
			{
				// Protection left from a report shown earlier is dropped; EditProblemReport sets
				// it again after loading.
				memo.ProtectedTextLength = 0;
				// Attachments and hyperlinks are shared out by matching their FieldName to the
				// memo's Name, so an item whose FieldName matches no memo is shown in none.
				memo.Attachments = problemReport.Attachments.FindAll(delegate(Attachment a) { return a.FieldName == memo.Name; });
				memo.Hyperlinks = problemReport.Hyperlinks.FindAll(delegate(Hyperlink h) { return h.FieldName == memo.Name; });
				memo.MarkLinks();
			}
		}

		private static void SetFieldValue(Control control, Field field, object value)
		{
			// Null, which also stands for DBNull here, becomes "" for the text-based cases.
			string text = value == null ? "" : value.ToString();
			switch (field.Type)
			{
				case FieldType.CheckBox:
					((CheckBox)control).Checked = value is bool ? (bool)value : (text == "Yes" || text == "True");
					break;
				case FieldType.Date:
					DateTimePicker date = (DateTimePicker)control;
					date.Checked = value is DateTime;
					if (value is DateTime) date.Value = (DateTime)value;
					break;
				case FieldType.NumberedChoice:
					// Only a non-empty value is converted, by Convert.ToInt32, so a stored "3" and
					// a stored 3 both give choice 3.
					if (text != "")
						((NumberedChoiceControl)control).NumberOfChoice = Convert.ToInt32(value);
					break;
				case FieldType.SectionedNumber:
					((SectionedNumberControl)control).Value = text;
					break;
				default:
					control.Text = text;
					break;
			}
		}

		/// <summary>
		/// The value to store for a field: a typed value, or DBNull for an empty date or number.
		/// </summary>
		private static object GetFieldValue(Control control, Field field)
		{
			// The text is trimmed for the empty tests below, but the default branch returns Text
			// as typed.
			string text = control.Text.Trim();
			switch (field.Type)
			{
				case FieldType.CheckBox:
					return ((CheckBox)control).Checked;
				case FieldType.Date:
					DateTimePicker date = (DateTimePicker)control;
					// Only the date part is stored, and an unticked picker gives DBNull.
					return date.Checked ? (object)date.Value.Date : DBNull.Value;
				case FieldType.NumberedChoice:
					return ((NumberedChoiceControl)control).NumberOfChoice ?? DBNull.Value;
				case FieldType.Number:
					// float.Parse uses the current culture, as the TryParse in VerifyEntries does,
					// so an entry accepted there parses here too: "2.5" gives 2.5 where the
					// decimal separator is a point.
					return text == "" ? DBNull.Value : (object)float.Parse(text);
				case FieldType.SectionedNumber:
					// An empty sectioned number is stored as an empty string, not DBNull.
					return text == "" ? "" : ((SectionedNumberControl)control).DatabaseValue;
				default:
					return control.Text;
			}
		}

		/// <summary>
		/// View mode leaves everything read-only. An action opens the standard fields it changes
		/// and the user-defined fields whose transactions include it.
		/// </summary>
		private void EnableFields()
		{
			bool edit = m_Action != 0;
			bool modify = m_Action == Action.Modify;
			// assign covers Modify and Assign. It also covers Originate when the project does not
			// make assignment mandatory and the user holds the Assign privilege, so such an
			// originator can name assignees at once.
			bool assign = modify || m_Action == Action.Assign || (m_Action == Action.Originate &&
				m_ProjectConfiguration.WhenToAssign != AssignmentOption.Mandatory && Program.UserHasPrivilegeForAction(Action.Assign, m_ProjectConfiguration));
			// regress lets the Status box offer earlier statuses, and only under Modify where the
			// project allows status changes.
			bool regress = modify && m_ProjectConfiguration.AllowStatusModification;

			SetReadOnly(m_Title, !(modify || m_Action == Action.Originate));
			SetReadOnly(m_Originator, true);
			// Modify may set the report back to an earlier status of the workflow where the project allows it.
			m_Status.Items.Clear();
			// The list is rebuilt for every report. Only statuses numbered below the report's
			// StatusID are offered, and only when regress holds; otherwise the list stays empty
			// and the box read-only, still showing the status LoadProblemReport set.
			foreach (Status status in new Status[] { Status.New, Status.Assigned, Status.Investigating, Status.Resolved, Status.Verified })
				if (regress && (int)status < m_ProblemReport.StatusID) m_Status.Items.Add(Print.GetStatusString((int)status));
			SetReadOnly(m_Status, !regress);
			// Priority opens whenever assignees do, and when originating.
			SetReadOnly(m_Priority, !(assign || m_Action == Action.Originate));
			// The assignment boxes and the estimated hours follow assign. Each actual-hours box
			// opens under Modify or under its own step, and the verification hours also open under
			// Fail.
			foreach (Control control in new Control[] { m_Investigator, m_Resolver, m_Verifier, m_EstInvHours, m_EstResHours, m_EstVerHours })
				SetReadOnly(control, !assign);
			SetReadOnly(m_ActInvHours, !(modify || m_Action == Action.Investigate));
			SetReadOnly(m_ActResHours, !(modify || m_Action == Action.Resolve));
			SetReadOnly(m_ActVerHours, !(modify || m_Action == Action.Verify || m_Action == Action.Fail));
			// Details opens for any action.
			SetReadOnly(m_Details, !edit);
			// A user-defined field opens only for an action that its IsEnabled accepts.
			foreach (KeyValuePair<Control, Field> pair in m_FieldControls)
				SetReadOnly(pair.Key, !edit || !pair.Value.IsEnabled(m_Action));
			// Links are marked again now that read-only states have changed.
			foreach (MemoControl memo in Memos())
				memo.MarkLinks();
			// The read-only overlays show the fields below them as they are now.
			panelFields.Invalidate(true);

			EnableNavigation();
			// These items start disabled on every load and are turned on only by later
			// SetMenuEnabledProperty calls.
			foreach (string key in new string[] { "Cut", "Copy", "Paste", "Select All", "Insert Hyperlink", "Edit Hyperlink", "Attach Document", "Save Attachment As" })
				SetMenuEnabledProperty(key, false);
			// Runs last, so it alone decides whether Save is enabled.
			SwitchOperationMode();
		}

		/// <summary>
		/// Next, Previous and Go To walk the list the report was opened from, and only while
		/// viewing.
		/// </summary>
		private void EnableNavigation()
		{
			// A report opened for an action never navigates, and neither does a form without a
			// parent list.
			bool inList = m_Action == 0 && m_ParentProblemListForm != null;
			menuPrevious.Enabled = inList;
			menuNext.Enabled = inList;
			menuGotoProblem.Enabled = inList;
		}

		private static void SetReadOnly(Control control, bool readOnly)
		{
			// The tests run in this order and the first matching type wins. A control of none of
			// these types, such as the DateTimePicker, is disabled instead, which also greys it
			// out.
			if (control is PrtrackerTextBox) ((PrtrackerTextBox)control).ReadOnly = readOnly;
			else if (control is PrtrackerComboBox) ((PrtrackerComboBox)control).ReadOnly = readOnly;
			else if (control is AssignmentControl) ((AssignmentControl)control).ReadOnly = readOnly;
			else if (control is HoursControl) ((HoursControl)control).ReadOnly = readOnly;
			else if (control is PrtrackerCheckBox) ((PrtrackerCheckBox)control).ReadOnly = readOnly;
			else if (control is MemoControl) ((MemoControl)control).ReadOnly = readOnly;
			else control.Enabled = !readOnly;
		}

		private bool IsEditable(Control control)
		{
			// control must be a key of m_FieldControls, or the indexer throws
			// KeyNotFoundException. VerifyEntries passes only keys.
			return m_Action != 0 && m_FieldControls[control].IsEnabled(m_Action);
		}

		private string GetTemplate(Action action)
		{
			// An action without a case gives null, and AppendTemplate receives that null as it is.
			switch (action)
			{
				case Action.Originate: return m_ProjectConfiguration.TemplateNew;
				case Action.Assign: return m_ProjectConfiguration.TemplateAssign;
				case Action.Investigate: return m_ProjectConfiguration.TemplateInvestigate;
				case Action.Resolve: return m_ProjectConfiguration.TemplateResolve;
				case Action.Verify: return m_ProjectConfiguration.TemplateVerify;
				case Action.Fail: return m_ProjectConfiguration.TemplateFail;
				case Action.Postpone: return m_ProjectConfiguration.TemplatePostpone;
				case Action.Close: return m_ProjectConfiguration.TemplateClose;
				case Action.Append: return m_ProjectConfiguration.TemplateAppend;
				case Action.Modify: return m_ProjectConfiguration.TemplateModify;
			}
			return null;
		}

		/// <summary>
		/// Checks the entries the action may change: the title, the hours, required fields, and
		/// that numbers, sectioned numbers and restricted choices hold valid values.
		/// </summary>
		private bool VerifyEntries()
		{
			// Checks stop at the first failure, which focuses the control concerned. The title is
			// required for every action, even when it is read-only.
			if (m_Title.Text.Trim() == "")
				return Refuse(m_Title, string.Format(Program.Text.MsgCustomFieldValueRequired, Program.Text.Title));
			// Every hours box is checked, editable or not. An empty box passes; anything else must
			// parse as a float, so "2.5" passes and "2h" fails.
			foreach (HoursControl hours in new HoursControl[] { m_EstInvHours, m_EstResHours, m_EstVerHours, m_ActInvHours, m_ActResHours, m_ActVerHours })
			{
				float value;
				if (hours.Text.Trim() != "" && !float.TryParse(hours.Text, out value))
					return Refuse(hours, string.Format(Program.Text.MsgInvalidHours, hours.Text));
			}
			foreach (KeyValuePair<Control, Field> pair in m_FieldControls)
			{
				Control control = pair.Key;
				Field field = pair.Value;
				// Fields the current action cannot change are not checked.
				if (!IsEditable(control)) continue;
				string text = control.Text.Trim();
				// A check box always holds a value, so it is never refused as empty.
				if (field.EntryRequired && text == "" && field.Type != FieldType.CheckBox)
					return Refuse(control, string.Format(Program.Text.MsgCustomFieldValueRequired, field.Label));
				// An empty optional field skips the format checks.
				if (text == "") continue;
				float number;
				if (field.Type == FieldType.Number && !float.TryParse(text, out number))
					return Refuse(control, string.Format(Program.Text.MsgCheckNumberValue, text));
				if (field.Type == FieldType.SectionedNumber && !((SectionedNumberControl)control).IsValidSectionedNumber())
					return Refuse(control, string.Format(Program.Text.MsgCheckSectionedNumberValue, text));
				if (field.Type == FieldType.NumberedChoice && !((NumberedChoiceControl)control).IsValidChoice())
					return Refuse(control, string.Format(Program.Text.MsgCheckRestrictedChoiceValue, text, field.Label));
				// An unknown text choice or subchoice is refused outright in "Restricted" mode. In
				// any other mode the user is asked: Yes accepts it, and No focuses the control
				// without a further message.
				bool validChoice = true;
				if (field.Type == FieldType.TextChoice) validChoice = ((TextChoiceControl)control).IsValidChoice(text);
				if (field.Type == FieldType.Subchoice) validChoice = ((SubchoiceControl)control).IsValidSubchoice();
				if (validChoice) continue;
				if (field.Mode == "Restricted")
					return Refuse(control, string.Format(Program.Text.MsgCheckRestrictedChoiceValue, text, field.Label));
				string s = string.Format(Program.Text.MsgCheckUnrestrictedChoiceValue, text, field.Label);
				if (UIMessageBox.Show(s, Program.Text.InvalidInput, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return Refuse(control, null);
			}
			// Under Assign, leaving any of the three assignees empty needs a Yes to go on.
			if (m_Action == Action.Assign && (m_Investigator.Text == "" || m_Resolver.Text == "" || m_Verifier.Text == ""))
			{
				if (UIMessageBox.Show(Program.Text.MsgPartialAssign, Program.Text.Assign, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return Refuse(m_Investigator, null);
			}
			// With overt assignment a new report must name an investigator or a resolver; a
			// verifier alone is not enough.
			if (m_Action == Action.Originate && m_ProjectConfiguration.WhenToAssign == AssignmentOption.Overt && m_Investigator.Text == "" && m_Resolver.Text == "")
				return Refuse(m_Investigator, string.Format(Program.Text.MsgCustomFieldValueRequired, Program.Text.AssignedTo));
			return true;
		}

		private bool Refuse(Control control, string message)
		{
			// Always returns false, so callers can return it directly. A null message only moves
			// the focus.
			if (message != null)
				UIMessageBox.Show(message, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			control.Focus();
			return false;
		}

		/// <summary>
		/// Writes the form into the report and saves it through the server. A new report gets its
		/// number from the transaction that comes back; its attachments are then copied to the
		/// database, the lock is released and the list row is brought up to date.
		/// </summary>
		internal bool SaveProblemReport()
		{
			// Entries are checked before anything is written into m_ProblemReport, so a refused
			// entry leaves the report as it was.
			if (!VerifyEntries()) return false;
			try
			{
				Cursor = Cursors.WaitCursor;
				ProblemReport problemReport = m_ProblemReport;
				problemReport.Title = m_Title.Text.Trim();
				object priority = m_Priority.NumberOfChoice;
				// No chosen priority is stored as 0.
				problemReport.Priority = priority == null ? 0 : (int)priority;
				problemReport.Investigator = m_Investigator.Text;
				problemReport.Resolver = m_Resolver.Text;
				problemReport.Verifier = m_Verifier.Text;
				problemReport.EstInvHours = m_EstInvHours.Hours;
				problemReport.EstResHours = m_EstResHours.Hours;
				problemReport.EstVerHours = m_EstVerHours.Hours;
				problemReport.ActInvHours = m_ActInvHours.Hours;
				problemReport.ActResHours = m_ActResHours.Hours;
				problemReport.ActVerHours = m_ActVerHours.Hours;
				problemReport.Details = m_Details.Text;
				// StatusID is worked out before AssignedTo, which picks the assignee from the new
				// status. StatusAfter may ask the user about closing.
				problemReport.StatusID = StatusAfter(m_Action, problemReport);
				problemReport.AssignedTo = AssignedTo(problemReport);
				problemReport.ModDate = DateTime.Now;
				// For a new report the original date equals ModDate.
				if (m_Action == Action.Originate)
					problemReport.OrigDate = problemReport.ModDate;

				// Each shown field's setting replaces any setting of the same name, so the report
				// holds one setting per shown field. Settings of fields without a control stay as
				// they are.
				foreach (KeyValuePair<Control, Field> pair in m_FieldControls)
				{
					FieldSetting setting = new FieldSetting(pair.Value.Name, GetFieldValue(pair.Key, pair.Value), pair.Value.Type);
					problemReport.Fields.RemoveAll(delegate(FieldSetting f) { return f.Name == setting.Name; });
					problemReport.Fields.Add(setting);
				}
				// Attachments and hyperlinks are rebuilt from the memos, so the report carries
				// exactly what the memos hold now.
				problemReport.Attachments.Clear();
				problemReport.Hyperlinks.Clear();
				foreach (MemoControl memo in Memos())
				{
					problemReport.Attachments.AddRange(memo.Attachments);
					problemReport.Hyperlinks.AddRange(memo.Hyperlinks);
				}

				// The report goes to the server as XML, together with the folder, the user and the
				// action as a number; a transaction comes back as XML.
				string transactionXml = Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(problemReport),
					m_ProjectConfiguration.Folder, Program.User.Username, (int)m_Action);
				Transaction transaction = Helper<Transaction>.DeserializeXmlString(transactionXml);
				// A new report has number 0 until this point. CopyNewAttachments needs the number
				// from the transaction to name the attachments folder.
				problemReport.Number = transaction.PrNumber;
				problemReport.Transactions.Add(transaction);
				CopyNewAttachments(problemReport);
				// OriginateProblemReport takes no lock, so only the other actions unlock here.
				if (m_Action != Action.Originate)
					Program.UnlockProblemReport(m_ProjectConfiguration.Folder, problemReport.Number);
				// m_Saved is set only after every step above has succeeded, and it keeps
				// FormClosed from unlocking a second time.
				m_Saved = true;
				if (m_ParentProblemListForm != null)
					m_ParentProblemListForm.UpdateProblemReportListItem(problemReport);
				return true;
			}
			catch (Exception ex)
			{
				// On failure the error is logged and shown. Returning false keeps the form open,
				// because menuSave_Click closes only on true.
				ExManager.LogException(ex);
				UIMessageBox.Show(Program.Text.MsgUnableToSave + "\r\n\r\n" + ex.Message, Program.Text.SaveProblemReport,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				// The cursor is restored however the save ends.
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Actions 1 to 8 end in the status of the same number (Originate gives New, or Assigned when
		/// the report names its investigator or resolver; Close gives Closed); Append keeps the status,
		/// Modify takes the one the Status box shows. The Resolve or Verify at which the project closes
		/// reports (WhenToClose 4 or 6) closes it, after a Yes where the project prompts first.
		/// </summary>
		private int StatusAfter(Action action, ProblemReport problemReport)
		{
			// Under Modify the loop maps the Status box's text back to its number, from 1 up to
			// Closed. A text that matches none falls through and keeps StatusID. For any other
			// action the loop condition is false at once.
			for (int status = 1; action == Action.Modify && status <= (int)Status.Closed; status++)
				if (Print.GetStatusString(status) == m_Status.Text) return status;
			if (action == Action.Append || action == Action.Modify)
				return problemReport.StatusID;
			// A new report that names an investigator or a resolver starts as Assigned rather than
			// New.
			if (action == Action.Originate && (problemReport.Investigator != "" || problemReport.Resolver != ""))
				return (int)Status.Assigned;
			// Take WhenToClose 4 with PromptBeforeClose set: a Resolve answered Yes returns
			// Closed, and one answered No returns (int)Action.Resolve, which is 4. Close is left
			// out of this test, so it never prompts.
			if (action != Action.Close && (int)action == m_ProjectConfiguration.WhenToClose && (!m_ProjectConfiguration.PromptBeforeClose ||
				UIMessageBox.Show(Program.Text.MsgAskToClose, Program.Text.Close, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
				return (int)Status.Closed;
			// Every other action maps by number; Investigate, for example, gives the status of the
			// same number.
			return (int)action;
		}

		/// <summary>
		/// The user who takes the next step for the report's status.
		/// </summary>
		private string AssignedTo(ProblemReport problemReport)
		{
			// For Assigned, the investigator takes the report if one is named, and the resolver
			// otherwise. Closed and any unlisted status give "", and a missing Assigner or Closer
			// also gives "".
			switch ((Status)problemReport.StatusID)
			{
				case Status.New:
				case Status.Postponed:
					return m_ProjectConfiguration.Assigner ?? "";
				case Status.Assigned:
					return problemReport.Investigator != "" ? problemReport.Investigator : problemReport.Resolver;
				case Status.Investigating:
				case Status.Failed:
					return problemReport.Resolver;
				case Status.Resolved:
					return problemReport.Verifier;
				case Status.Verified:
					return m_ProjectConfiguration.Closer ?? "";
			}
			return "";
		}

		private string AttachmentRelativePathname(int prNumber, string filename)
		{
			// For example, folder P1, number 12 and file log.txt give P1\Attachments\12\log.txt,
			// relative to Program.DatabaseFolder, with backslashes whatever the platform.
			return string.Format(@"{0}\Attachments\{1}\{2}", m_ProjectConfiguration.Folder, prNumber, filename);
		}

		/// <summary>
		/// Copies the files attached during this edit to the report's attachments folder (the
		/// cache folder for a client, which then uploads them).
		/// </summary>
		private void CopyNewAttachments(ProblemReport problemReport)
		{
			foreach (Attachment attachment in problemReport.Attachments)
			{
				// A non-empty Pathname marks a file picked during this edit. Stored attachments
				// have an empty one and are skipped.
				if (string.IsNullOrEmpty(attachment.Pathname)) continue;
				string relativePathname = AttachmentRelativePathname(problemReport.Number, attachment.Filename);
				string pathname = Program.DatabaseFolder + @"\" + relativePathname;
				// CreateDirectory does nothing when the folder already exists, so the report's
				// first new attachment creates its folder.
				Directory.CreateDirectory(Path.GetDirectoryName(pathname));
				File.Copy(attachment.Pathname, pathname, true);
				if (Program.IsClient())
					CacheManager.UploadFile(relativePathname);
				// Clearing Pathname marks the attachment as stored, so GetAttachmentFile later
				// looks for it in the database folder.
				attachment.Pathname = "";
			}
		}

		/// <summary>
		/// The file behind an attachment: the picked file while it is new, else the stored copy
		/// (brought into the cache first for a client). Null, after a message, when it is missing.
		/// </summary>
		private string GetAttachmentFile(Attachment attachment)
		{
			string pathname = attachment.Pathname;
			if (string.IsNullOrEmpty(pathname))
			{
				// A stored attachment is found by m_ProblemReport.Number, and a client refreshes
				// its cached copy first.
				string relativePathname = AttachmentRelativePathname(m_ProblemReport.Number, attachment.Filename);
				if (Program.IsClient())
					CacheManager.UpdateAttachment(relativePathname);
				pathname = Program.DatabaseFolder + @"\" + relativePathname;
			}
			// When the file is absent, a message is shown and null is returned, so callers only
			// have to test for null.
			if (File.Exists(pathname))
				return pathname;
			UIMessageBox.Show(string.Format(Program.Text.MsgAttachmentNotFound, attachment.Filename), Program.Text.AttachmentNotFound,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return null;
		}
		#endregion

		#region Event handlers
		private void ProblemReportForm_Load(object sender, EventArgs e)
		{
			Fonts.SetFonts(this);
			// A new font clears the memos' link colors: a report shown before loading is marked again.
			foreach (MemoControl memo in Memos())
				memo.MarkLinks();
		}

		private void ProblemReportForm_Activated(object sender, EventArgs e)
		{
			Program.ActiveForm = this;
		}

		/// <summary>
		/// Closing an action without saving releases the report's lock.
		/// </summary>
		private void ProblemReportForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only an action other than Originate holds a lock, and after a successful save
			// SaveProblemReport has already released it. m_ProblemReport is null when no report
			// was ever loaded.
			if (m_Action != 0 && m_Action != Action.Originate && !m_Saved && m_ProblemReport != null)
				Program.UnlockProblemReport(m_ProjectConfiguration.Folder, m_ProblemReport.Number);
			// Pairs with Program.AddForm in the constructor.
			Program.RemoveForm(this);
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("ProblemReportForm:Save_Click");
			// The form closes only after a successful save; a refused or failed save leaves the
			// entries on screen.
			if (SaveProblemReport())
				Close();
		}

		private void menuPrint_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("ProblemReportForm:Print_Click");
			// Prints m_ProblemReport as last loaded or saved, not entries on the form that have
			// not been saved yet.
			Print.PrintProblemReport(m_ProblemReport, m_Configuration, m_ProjectConfiguration.Name);
		}

		private void menuPrevious_Click(object sender, EventArgs e)
		{
			// Previous and Next are enabled only while m_ParentProblemListForm is set, as
			// EnableNavigation arranges, and the list's answer goes straight to GotoProblem.
			GotoProblem(m_ParentProblemListForm.GotoPreviousProblemInList());
		}

		private void menuNext_Click(object sender, EventArgs e)
		{
			GotoProblem(m_ParentProblemListForm.GotoNextProblemInList());
		}

		private void menuGotoProblem_Click(object sender, EventArgs e)
		{
			int prNumber = Program.ShowGotoProblemDialog();
			// A 0 from the dialog ends here, without moving the list.
			if (prNumber == 0) return;
			// The list moves to the number before the report is loaded. A number with no report
			// therefore still reaches the list, and the catch below shows the message while the
			// form keeps its previous report.
			m_ParentProblemListForm.GotoProblemInList(prNumber);
			try
			{
				GotoProblem(prNumber);
			}
			catch (ProblemReportDoesntExist)
			{
				string s = string.Format(Program.Text.MsgDoesntExistPRNumber, prNumber);
				UIMessageBox.Show(s, Program.Text.GotoProblemReport, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 0 means there is no report to go to (the end of the list).
		/// </summary>
		private void GotoProblem(int prNumber)
		{
			if (prNumber != 0)
				ViewProblemReport(prNumber);
		}

		private void menuClose_Click(object sender, EventArgs e)
		{
			// Close raises FormClosed, which releases the lock of an unsaved action.
			Close();
		}

		private void menuCut_Click(object sender, EventArgs e)
		{
			if (EditCut_Click != null) EditCut_Click();
		}

		private void menuCopy_Click(object sender, EventArgs e)
		{
			if (EditCopy_Click != null) EditCopy_Click();
		}

		private void menuPaste_Click(object sender, EventArgs e)
		{
			if (EditPaste_Click != null) EditPaste_Click();
		}

		private void menuSelectAll_Click(object sender, EventArgs e)
		{
			if (EditSelectAll_Click != null) EditSelectAll_Click();
		}

		private void menuInsertHyperlink_Click(object sender, EventArgs e)
		{
			if (InsertHyperlink_Click != null) InsertHyperlink_Click();
		}

		private void menuEditHyperlink_Click(object sender, EventArgs e)
		{
			if (EditHyperlink_Click != null) EditHyperlink_Click();
		}

		private void menuAttachDocument_Click(object sender, EventArgs e)
		{
			if (AttachDocument_Click != null) AttachDocument_Click();
		}

		private void menuSaveAttachmentAs_Click(object sender, EventArgs e)
		{
			if (SaveAttachmentAs_Click != null) SaveAttachmentAs_Click();
		}
		#endregion
	}
}
