/*
 * A dialog builds a problem-report query and can also edit one. The query is made of a status rule
 * (letter A, from eight checkboxes), up to seven field rules (letters B to H, from rule controls)
 * and a boolean condition that combines those letters. When OK is pressed, the form validates the
 * input, moves the defined rules up into the first free controls, rewrites the condition to match,
 * and builds a Query. For a new query it then offers to save it. To edit an existing query, call
 * CopyQueryToForm before the form is shown; that sets the edit flag, and the save prompt is
 * skipped. Callers read the Query property after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace Fenrerix {
	internal class frmMakeQuery : System.Windows.Forms.Form {
		#region Variable declarations

		/// <summary>
		/// Configuration taken from the active problem list form. It maps field labels to field
		/// names in both directions and supplies field choices to the rule controls.
		/// </summary>
		private ProjectConfiguration m_ProjectConfiguration;
		private ProblemReportConfiguration m_ProblemReportConfiguration;
		/// <summary>
		/// Stays null until an OK click passes validation, so Query returns null after Cancel.
		/// </summary>
		private Query m_NewQuery;
		#endregion

		#region Constructor

		public frmMakeQuery() {
			InitializeComponent();
			// Array slots 0 to 6 hold the controls for letters B to H, in that order.
			// VerifyThatReferencedRulesAreDefined and AdjustRuleSettings both depend on this
			// order.
			m_QueryRuleControlArray[0] = queryRuleControlB;
			m_QueryRuleControlArray[1] = queryRuleControlC;
			m_QueryRuleControlArray[2] = queryRuleControlD;
			m_QueryRuleControlArray[3] = queryRuleControlE;
			m_QueryRuleControlArray[4] = queryRuleControlF;
			m_QueryRuleControlArray[5] = queryRuleControlG;
			m_QueryRuleControlArray[6] = queryRuleControlH;
			// Program.ActiveProblemListForm must already be set when this form is constructed,
			// because the configuration is read here and not in Load.
			m_ProjectConfiguration = Program.ActiveProblemListForm.ProjectConfiguration;
			m_ProblemReportConfiguration = m_ProjectConfiguration.ProblemReportConfiguration;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Standard designer dispose: it releases the component container and then lets the base
		/// form dispose its controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Constructor property procedure

		/// <summary>
		/// The query built by the last successful OK click, or null if there was none.
		/// </summary>
		public Query Query {
			get {
				return m_NewQuery;
			}
		}
		#endregion

		#region Begin generated code

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout, with text and positions taken from the form's resources. Every rule
		/// control starts with Letter "A"; Load later gives them their real letters. OK is the
		/// AcceptButton and Cancel is the CancelButton with DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMakeQuery));
			this.lblQueryName = new System.Windows.Forms.Label();
			this.txtQueryName = new System.Windows.Forms.TextBox();
			this.lblA = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonInvert = new System.Windows.Forms.Button();
			this.checkBoxClosed = new System.Windows.Forms.CheckBox();
			this.checkBoxPostponed = new System.Windows.Forms.CheckBox();
			this.checkBoxFailed = new System.Windows.Forms.CheckBox();
			this.checkBoxVerified = new System.Windows.Forms.CheckBox();
			this.checkBoxResolved = new System.Windows.Forms.CheckBox();
			this.checkBoxInvestigated = new System.Windows.Forms.CheckBox();
			this.checkBoxAssigned = new System.Windows.Forms.CheckBox();
			this.checkBoxNew = new System.Windows.Forms.CheckBox();
			this.labelExample = new System.Windows.Forms.Label();
			this.lblCondition = new System.Windows.Forms.Label();
			this.txtCondition = new System.Windows.Forms.TextBox();
			this.lblView = new System.Windows.Forms.Label();
			this.cmbView = new System.Windows.Forms.ComboBox();
			this.buttonAdjust = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.queryRuleControlB = new QueryRuleControl();
			this.queryRuleControlC = new QueryRuleControl();
			this.queryRuleControlD = new QueryRuleControl();
			this.queryRuleControlE = new QueryRuleControl();
			this.queryRuleControlF = new QueryRuleControl();
			this.queryRuleControlG = new QueryRuleControl();
			this.queryRuleControlH = new QueryRuleControl();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			//lblQueryName
			//
			resources.ApplyResources(this.lblQueryName, "lblQueryName");
			this.lblQueryName.Name = "lblQueryName";
			//
			//txtQueryName
			//
			resources.ApplyResources(this.txtQueryName, "txtQueryName");
			this.txtQueryName.Name = "txtQueryName";
			//
			//lblA
			//
			resources.ApplyResources(this.lblA, "lblA");
			this.lblA.Name = "lblA";
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.buttonInvert);
			this.groupBox1.Controls.Add(this.checkBoxClosed);
			this.groupBox1.Controls.Add(this.checkBoxPostponed);
			this.groupBox1.Controls.Add(this.checkBoxFailed);
			this.groupBox1.Controls.Add(this.checkBoxVerified);
			this.groupBox1.Controls.Add(this.checkBoxResolved);
			this.groupBox1.Controls.Add(this.checkBoxInvestigated);
			this.groupBox1.Controls.Add(this.checkBoxAssigned);
			this.groupBox1.Controls.Add(this.checkBoxNew);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			//buttonInvert
			//
			resources.ApplyResources(this.buttonInvert, "buttonInvert");
			this.buttonInvert.Name = "buttonInvert";
			this.buttonInvert.Click += new System.EventHandler(this.buttonInvert_Click);
			//
			//checkBoxClosed
			//
			resources.ApplyResources(this.checkBoxClosed, "checkBoxClosed");
			this.checkBoxClosed.Name = "checkBoxClosed";
			//
			//checkBoxPostponed
			//
			resources.ApplyResources(this.checkBoxPostponed, "checkBoxPostponed");
			this.checkBoxPostponed.Name = "checkBoxPostponed";
			//
			//checkBoxFailed
			//
			resources.ApplyResources(this.checkBoxFailed, "checkBoxFailed");
			this.checkBoxFailed.Name = "checkBoxFailed";
			//
			//checkBoxVerified
			//
			resources.ApplyResources(this.checkBoxVerified, "checkBoxVerified");
			this.checkBoxVerified.Name = "checkBoxVerified";
			//
			//checkBoxResolved
			//
			resources.ApplyResources(this.checkBoxResolved, "checkBoxResolved");
			this.checkBoxResolved.Name = "checkBoxResolved";
			//
			//checkBoxInvestigated
			//
			resources.ApplyResources(this.checkBoxInvestigated, "checkBoxInvestigated");
			this.checkBoxInvestigated.Name = "checkBoxInvestigated";
			//
			//checkBoxAssigned
			//
			resources.ApplyResources(this.checkBoxAssigned, "checkBoxAssigned");
			this.checkBoxAssigned.Name = "checkBoxAssigned";
			//
			//checkBoxNew
			//
			resources.ApplyResources(this.checkBoxNew, "checkBoxNew");
			this.checkBoxNew.Name = "checkBoxNew";
			//
			//labelExample
			//
			resources.ApplyResources(this.labelExample, "labelExample");
			this.labelExample.Name = "labelExample";
			//
			//lblCondition
			//
			resources.ApplyResources(this.lblCondition, "lblCondition");
			this.lblCondition.Name = "lblCondition";
			//
			//txtCondition
			//
			resources.ApplyResources(this.txtCondition, "txtCondition");
			this.txtCondition.Name = "txtCondition";
			this.txtCondition.TextChanged += new System.EventHandler(this.txtCondition_TextChanged);
			//
			//lblView
			//
			resources.ApplyResources(this.lblView, "lblView");
			this.lblView.Name = "lblView";
			//
			//cmbView
			//
			resources.ApplyResources(this.cmbView, "cmbView");
			this.cmbView.Name = "cmbView";
			this.cmbView.SelectedIndexChanged += new System.EventHandler(this.cmbView_SelectedIndexChanged);
			//
			//buttonAdjust
			//
			resources.ApplyResources(this.buttonAdjust, "buttonAdjust");
			this.buttonAdjust.Name = "buttonAdjust";
			this.buttonAdjust.Click += new System.EventHandler(this.buttonAdjust_Click);
			//
			//buttonOK
			//
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			//buttonCancel
			//
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			//
			//queryRuleControlB
			//
			this.queryRuleControlB.Label = "";
			this.queryRuleControlB.Letter = "A";
			resources.ApplyResources(this.queryRuleControlB, "queryRuleControlB");
			this.queryRuleControlB.Name = "queryRuleControlB";
			this.queryRuleControlB.ProblemReportConfiguration = null;
			this.queryRuleControlB.Relation = "";
			//
			//queryRuleControlC
			//
			this.queryRuleControlC.Label = "";
			this.queryRuleControlC.Letter = "A";
			resources.ApplyResources(this.queryRuleControlC, "queryRuleControlC");
			this.queryRuleControlC.Name = "queryRuleControlC";
			this.queryRuleControlC.ProblemReportConfiguration = null;
			this.queryRuleControlC.Relation = "";
			//
			//queryRuleControlD
			//
			this.queryRuleControlD.Label = "";
			this.queryRuleControlD.Letter = "A";
			resources.ApplyResources(this.queryRuleControlD, "queryRuleControlD");
			this.queryRuleControlD.Name = "queryRuleControlD";
			this.queryRuleControlD.ProblemReportConfiguration = null;
			this.queryRuleControlD.Relation = "";
			//
			//queryRuleControlE
			//
			this.queryRuleControlE.Label = "";
			this.queryRuleControlE.Letter = "A";
			resources.ApplyResources(this.queryRuleControlE, "queryRuleControlE");
			this.queryRuleControlE.Name = "queryRuleControlE";
			this.queryRuleControlE.ProblemReportConfiguration = null;
			this.queryRuleControlE.Relation = "";
			//
			//queryRuleControlF
			//
			this.queryRuleControlF.Label = "";
			this.queryRuleControlF.Letter = "A";
			resources.ApplyResources(this.queryRuleControlF, "queryRuleControlF");
			this.queryRuleControlF.Name = "queryRuleControlF";
			this.queryRuleControlF.ProblemReportConfiguration = null;
			this.queryRuleControlF.Relation = "";
			//
			//queryRuleControlG
			//
			this.queryRuleControlG.Label = "";
			this.queryRuleControlG.Letter = "A";
			resources.ApplyResources(this.queryRuleControlG, "queryRuleControlG");
			this.queryRuleControlG.Name = "queryRuleControlG";
			this.queryRuleControlG.ProblemReportConfiguration = null;
			this.queryRuleControlG.Relation = "";
			//
			//queryRuleControlH
			//
			this.queryRuleControlH.Label = "";
			this.queryRuleControlH.Letter = "A";
			resources.ApplyResources(this.queryRuleControlH, "queryRuleControlH");
			this.queryRuleControlH.Name = "queryRuleControlH";
			this.queryRuleControlH.ProblemReportConfiguration = null;
			this.queryRuleControlH.Relation = "";
			//
			//frmMakeQuery
			//
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.queryRuleControlH);
			this.Controls.Add(this.queryRuleControlG);
			this.Controls.Add(this.queryRuleControlF);
			this.Controls.Add(this.queryRuleControlE);
			this.Controls.Add(this.queryRuleControlD);
			this.Controls.Add(this.queryRuleControlC);
			this.Controls.Add(this.queryRuleControlB);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonAdjust);
			this.Controls.Add(this.cmbView);
			this.Controls.Add(this.lblView);
			this.Controls.Add(this.txtCondition);
			this.Controls.Add(this.lblCondition);
			this.Controls.Add(this.labelExample);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblA);
			this.Controls.Add(this.txtQueryName);
			this.Controls.Add(this.lblQueryName);
			this.Name = "frmMakeQuery";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmMakeQuery_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Variable Declarations

		/// <summary>
		/// Required by the Windows Form Designer
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblQueryName;
		private System.Windows.Forms.TextBox txtQueryName;
		private System.Windows.Forms.Label lblA;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// The eight status checkboxes make up rule A. In the stored rule value they stand for the
		/// letters N, A, I, R, V, F, P and C.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxNew;
		private System.Windows.Forms.CheckBox checkBoxAssigned;
		private System.Windows.Forms.CheckBox checkBoxInvestigated;
		private System.Windows.Forms.CheckBox checkBoxResolved;
		private System.Windows.Forms.CheckBox checkBoxVerified;
		private System.Windows.Forms.CheckBox checkBoxFailed;
		private System.Windows.Forms.CheckBox checkBoxPostponed;
		private System.Windows.Forms.CheckBox checkBoxClosed;
		private System.Windows.Forms.Button buttonInvert;
		private System.Windows.Forms.Label labelExample;
		private System.Windows.Forms.Label lblCondition;
		private System.Windows.Forms.TextBox txtCondition;
		private System.Windows.Forms.Label lblView;
		private System.Windows.Forms.ComboBox cmbView;
		private System.Windows.Forms.Button buttonAdjust;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// The seven rule controls behind letters B to H; m_QueryRuleControlArray refers to them in
		/// index order.
		/// </summary>
		private QueryRuleControl queryRuleControlB;
		private QueryRuleControl queryRuleControlC;
		private QueryRuleControl queryRuleControlD;
		private QueryRuleControl queryRuleControlE;
		private QueryRuleControl queryRuleControlF;
		private QueryRuleControl queryRuleControlG;
		private QueryRuleControl queryRuleControlH;
		/// <summary>
		/// Set by CopyQueryToForm. When it is true, the OK click returns the query without the save
		/// prompt.
		/// </summary>
		private bool m_EditingExistingQuery = false;
		private QueryRuleControl[] m_QueryRuleControlArray = new QueryRuleControl[7];
		/// <summary>
		/// Built up by MakeDefaultCondition and AppendToDefaultCondition, and kept as a field so
		/// the append helper can extend it.
		/// </summary>
		string m_DefaultCondition = "";
		#endregion
		#endregion

		#region Events

		/// <summary>
		/// Localizes every caption and fills the view list. The query name and the view are filled
		/// in only when they are blank, so values already placed by CopyQueryToForm survive Load.
		/// </summary>
		private void frmMakeQuery_Load(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("frmMakeQuery_Load");
			Fonts.SetFonts(this);

			// Initialize objects and variables
			this.Text = Program.Text.MakeQuery;
			lblQueryName.Text = Program.Text.QueryNameWAmp;
			groupBox1.Text = Program.Text.PRsWithStatusMatching;
			checkBoxAssigned.Text = Program.Text.Assigned;
			checkBoxClosed.Text = Program.Text.Closed;
			checkBoxFailed.Text = Program.Text.Failed;
			checkBoxInvestigated.Text = Program.Text.Investigated;
			checkBoxNew.Text = Program.Text.New;
			checkBoxPostponed.Text = Program.Text.Postponed;
			checkBoxResolved.Text = Program.Text.Resolved;
			checkBoxVerified.Text = Program.Text.Verified;
			buttonAdjust.Text = Program.Text.AdjustWAmp;
			buttonInvert.Text = Program.Text.Invert;
			buttonCancel.Text = Program.Text.Cancel;
			buttonOK.Text = Program.Text.OK;
			lblCondition.Text = Program.Text.ConditionWAmp;
			labelExample.Text = Program.Text.ConditionEg;
			lblView.Text = Program.Text.UseThisView;
			// The current-view entry always comes first. A saved view whose name equals that text
			// is skipped so it is not listed twice.
			cmbView.Items.Add(Program.Text.CurrentView);
			foreach(View view in Program.ViewSettings.ViewList) {
				if(view.Name != Program.Text.CurrentView) {
					cmbView.Items.Add(view.Name);
				}
			}
			if(cmbView.Text == "") cmbView.Text = Program.Text.CurrentView;
			if(txtQueryName.Text == "") txtQueryName.Text = Program.QuerySettings.GenerateUniqueQueryName();

			// Replaces the designer's placeholder letter "A" on each control with its real letter,
			// B to H, and loads the field choices.
			queryRuleControlB.Letter = "B";
			queryRuleControlB.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlC.Letter = "C";
			queryRuleControlC.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlD.Letter = "D";
			queryRuleControlD.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlE.Letter = "E";
			queryRuleControlE.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlF.Letter = "F";
			queryRuleControlF.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlG.Letter = "G";
			queryRuleControlG.InitializeFieldChoices(m_ProblemReportConfiguration);
			queryRuleControlH.Letter = "H";
			queryRuleControlH.InitializeFieldChoices(m_ProblemReportConfiguration);

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Validation comes first, then compaction, then building the query. AdjustRuleSettings
		/// must run before CopyQueryFromForm so the saved rule letters and the condition agree.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("buttonOK_Click");

			if(QueryIsValid() == false) return;
			AdjustRuleSettings();
			m_NewQuery = CopyQueryFromForm();
			// Only a new query is offered for saving. If the save dialog returns anything other
			// than Yes, the query is still returned to the caller; it is just not stored.
			if(m_EditingExistingQuery == false) {
				frmSaveQuery frmSaveQuery = new frmSaveQuery();
				frmSaveQuery.QueryName = m_NewQuery.Name;
				DialogResult result = frmSaveQuery.ShowDialog();
				if(result == System.Windows.Forms.DialogResult.Yes) {
					m_NewQuery.Name = frmSaveQuery.QueryName;
					SaveQuery(frmSaveQuery.MakeStartupQuery, m_NewQuery);
				}
				frmSaveQuery.Dispose();
			}
			// Setting DialogResult closes the modal form. It is reached only after validation has
			// passed.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Loads a saved query into the controls and switches the form into edit mode. The status
		/// rule is decoded by which letters its value contains; for example "[NC]" ticks New and
		/// Closed. Boxes are only ever ticked here, never cleared.
		/// </summary>
		public void CopyQueryToForm(Query query) {
			#region Prologue

			#endregion

			this.Text = Program.Text.EditQuery;
			m_EditingExistingQuery = true;
			txtQueryName.Text = query.Name;
			txtCondition.Text = query.Condition;
			cmbView.Text = query.View;
			int controlCounter = 0;
			// Field rules fill the controls in the order they appear in the query, whatever their
			// stored letter. controlCounter advances only for rules other than A.
			foreach(QueryRule rule in query.Rules) {
				if(rule.Letter == "A") {
					if(rule.FieldValue.IndexOf("N") >= 0) checkBoxNew.Checked = true;
					if(rule.FieldValue.IndexOf("A") >= 0) checkBoxAssigned.Checked = true;
					if(rule.FieldValue.IndexOf("I") >= 0) checkBoxInvestigated.Checked = true;
					if(rule.FieldValue.IndexOf("R") >= 0) checkBoxResolved.Checked = true;
					if(rule.FieldValue.IndexOf("F") >= 0) checkBoxFailed.Checked = true;
					if(rule.FieldValue.IndexOf("V") >= 0) checkBoxVerified.Checked = true;
					if(rule.FieldValue.IndexOf("P") >= 0) checkBoxPostponed.Checked = true;
					if(rule.FieldValue.IndexOf("C") >= 0) checkBoxClosed.Checked = true;
				} else {
					m_QueryRuleControlArray[controlCounter].InitializeFieldChoices(m_ProblemReportConfiguration);
					// The two label lookups are joined. The result is empty only when neither the
					// configuration nor the standard fields know the field name; the control is
					// then marked with the invalid name, a warning is shown, and loading carries
					// on.
					m_QueryRuleControlArray[controlCounter].Label = m_ProblemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
					if(m_QueryRuleControlArray[controlCounter].Label == "") {
						m_QueryRuleControlArray[controlCounter].InvalidFieldName = rule.FieldName;
						string message = string.Format(Program.Text.MsgQueryWInvalidField, rule.FieldName);
						ShowInvalidQueryMessage(message);
					}
					m_QueryRuleControlArray[controlCounter].Relation = LocalizeRelation(rule.Relation);
					m_QueryRuleControlArray[controlCounter].ComparisonValue = rule.FieldValue;
					controlCounter++;
				}
			}

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Builds a Query from the controls; it is called only after validation and compaction.
		/// Status letters are appended in the fixed order N, A, I, R, V, F, P, C and wrapped in
		/// brackets. For example, New plus Closed gives the rule ("Status Abbreviation", "[like]",
		/// "[NC]", "A").
		/// </summary>
		private Query CopyQueryFromForm() {
			#region Prologue

			#endregion

			Query query = new Query();
			query.Name = txtQueryName.Text.Trim();
			if(RuleAIsDefined()) {
				string statusSpec = "";
				if(checkBoxNew.Checked) statusSpec = "N";
				if(checkBoxAssigned.Checked) statusSpec += "A";
				if(checkBoxInvestigated.Checked) statusSpec += "I";
				if(checkBoxResolved.Checked) statusSpec += "R";
				if(checkBoxVerified.Checked) statusSpec += "V";
				if(checkBoxFailed.Checked) statusSpec += "F";
				if(checkBoxPostponed.Checked) statusSpec += "P";
				if(checkBoxClosed.Checked) statusSpec += "C";
				statusSpec = "[" + statusSpec + "]";
				QueryRule rule = new QueryRule("Status Abbreviation", "[like]", statusSpec, "A");
				query.Rules.Add(rule);
			}
			// Each defined control becomes a rule. The field name is looked up from the displayed
			// label in the configuration first, then in the standard fields, and the relation is
			// turned back into its stored keyword.
			for(int x=0;x<m_QueryRuleControlArray.Length;x++) {
				if(m_QueryRuleControlArray[x].IsDefined) {
					string fieldName = m_ProblemReportConfiguration.GetFieldName(m_QueryRuleControlArray[x].Label);
					if(fieldName == "") fieldName = StandardFields.GetFieldName(m_QueryRuleControlArray[x].Label);
					string unlocalizedRelation = UnlocalizeRelation(m_QueryRuleControlArray[x].Relation);
					QueryRule rule = new QueryRule(fieldName, unlocalizedRelation, m_QueryRuleControlArray[x].ComparisonValue, m_QueryRuleControlArray[x].Letter);
					query.Rules.Add(rule);
				}
			}
			// The condition is trimmed when stored. The view is stored as its displayed text,
			// which can be the current-view caption.
			query.Condition = txtCondition.Text.Trim();
			query.View = cmbView.Text;
			return query;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Turns a displayed relation back into the stored keyword. Any text outside the ten known
		/// captions throws InvalidExecutionPath. LocalizeRelation must stay an exact inverse of
		/// this method.
		/// </summary>
		private string UnlocalizeRelation(string localizedRelation) {
			#region Prologue

			#endregion

			#region Epilogue

			#endregion

			if(localizedRelation == Program.Text.Equal) return "equals";
			if(localizedRelation == Program.Text.NotEqual) return "not equal";
			if(localizedRelation == Program.Text.GreaterThan) return "greater than";
			if(localizedRelation == Program.Text.GreaterOrEqual) return "greater or equal";
			if(localizedRelation == Program.Text.LessThan) return "less than";
			if(localizedRelation == Program.Text.LessOrEqual) return "less or equal";
			if(localizedRelation == Program.Text.IsNull) return "is null";
			if(localizedRelation == Program.Text.Contains) return "contains";
			if(localizedRelation == Program.Text.DoesntContain) return "doesn't contain";
			if(localizedRelation == Program.Text.BeginsWith) return "begins with";
			throw new InvalidExecutionPath();

		}

		/// <summary>
		/// Inverse of UnlocalizeRelation, used when loading a saved rule. An unknown stored keyword
		/// throws InvalidExecutionPath.
		/// </summary>
		private string LocalizeRelation(string unlocalizedRelation) {
			#region Prologue

			#endregion

			#region Epilogue

			#endregion

			if(unlocalizedRelation == "equals") return Program.Text.Equal;
			if(unlocalizedRelation == "not equal") return Program.Text.NotEqual;
			if(unlocalizedRelation == "greater than") return Program.Text.GreaterThan;
			if(unlocalizedRelation == "greater or equal") return Program.Text.GreaterOrEqual;
			if(unlocalizedRelation == "less than") return Program.Text.LessThan;
			if(unlocalizedRelation == "less or equal") return Program.Text.LessOrEqual;
			if(unlocalizedRelation == "is null") return Program.Text.IsNull;
			if(unlocalizedRelation == "contains") return Program.Text.Contains;
			if(unlocalizedRelation == "doesn't contain") return Program.Text.DoesntContain;
			if(unlocalizedRelation == "begins with") return Program.Text.BeginsWith;
			throw new InvalidExecutionPath();
		}

		/// <summary>
		/// Appends the query to the global list, optionally makes it the startup query, saves the
		/// settings, and then refreshes the query menus on every problem list.
		/// </summary>
		private void SaveQuery(bool makeStartupQuery, Query query) {
			#region Prologue

			#endregion

			Program.QuerySettings.QueryList.Add(query);
			if(makeStartupQuery) Program.QuerySettings.StartupQueryName = query.Name;
			Program.SaveQuerySettings();
			Program.UpdateQueryMenusOnEachProblemList();

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Toggles each status box on its own, so the set of ticked statuses becomes its
		/// complement. For example, only New ticked becomes the other seven ticked.
		/// </summary>
		private void buttonInvert_Click(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("buttonInvert_Click");
			checkBoxAssigned.Checked = !checkBoxAssigned.Checked;
			checkBoxClosed.Checked = !checkBoxClosed.Checked;
			checkBoxFailed.Checked = !checkBoxFailed.Checked;
			checkBoxInvestigated.Checked = !checkBoxInvestigated.Checked;
			checkBoxNew.Checked = !checkBoxNew.Checked;
			checkBoxPostponed.Checked = !checkBoxPostponed.Checked;
			checkBoxResolved.Checked = !checkBoxResolved.Checked;
			checkBoxVerified.Checked = !checkBoxVerified.Checked;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Lets the user run the same compaction that the OK click runs.
		/// </summary>
		private void buttonAdjust_Click(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("buttonAdjust_Click");
			AdjustRuleSettings();

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Moves defined rules into the earliest empty controls and renames their letters in the
		/// condition. Example: B and C empty, D and E defined. At x=0 the inner loop finds D at
		/// y=2, copies it into B, clears D, rewrites D to B, and moves x to 1. It then finds E at
		/// y=3, which goes to C with E rewritten to C. The x++ inside the inner loop lets one pass
		/// fill consecutive gaps.
		/// </summary>
		private void AdjustRuleSettings() {
			#region Prologue

			#endregion

			for(int x=0;x<m_QueryRuleControlArray.Length-1;x++) {
				if(m_QueryRuleControlArray[x].IsDefined == false) {
					for(int y = x+1;y<m_QueryRuleControlArray.Length;y++) {
						Debug.Print("Rule " + m_QueryRuleControlArray[y].Letter);
						if(m_QueryRuleControlArray[y].IsDefined) {
							m_QueryRuleControlArray[x].Label = m_QueryRuleControlArray[y].Label;
							m_QueryRuleControlArray[x].Relation = m_QueryRuleControlArray[y].Relation;
							m_QueryRuleControlArray[x].ComparisonValue = m_QueryRuleControlArray[y].ComparisonValue;
							m_QueryRuleControlArray[y].Clear();
							AdjustCondition(m_QueryRuleControlArray[y].Letter, m_QueryRuleControlArray[x].Letter);
							x++;
						}
					}
				}
			}

			#region Epilogue

			#endregion
		}

		private void AdjustCondition(string r1, string r2) {
			#region Prologue

			#endregion
			// The condition is normalized first, so the keywords are lowercase and rule letters
			// are uppercase. The letter replace below then cannot touch the letters inside and, or
			// or not.
			ConditionTheCondition();
			txtCondition.Text = txtCondition.Text.Replace(r1, r2);
			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Trims and uppercases the condition, then lowercases the three keywords. Example: "a And
		/// (b or not c)" becomes "A and (B or not C)". Writing to txtCondition raises TextChanged,
		/// which resets the text colour.
		/// </summary>
		private void ConditionTheCondition() {
			#region Prologue

			#endregion
			string condition = txtCondition.Text.Trim().ToUpper();
			condition = condition.Replace("AND", "and");
			condition = condition.Replace("OR", "or");
			txtCondition.Text = condition.Replace("NOT", "not");
			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Builds the simplest condition that joins every defined rule with and. Example: a status
		/// ticked and B and D defined gives "A and B and D". No rules defined gives an empty
		/// string.
		/// </summary>
		private string MakeDefaultCondition() {
			#region Prologue

			#endregion

			m_DefaultCondition = "";
			if(checkBoxAssigned.Checked == true || checkBoxClosed.Checked == true || checkBoxFailed.Checked == true || checkBoxInvestigated.Checked == true || checkBoxNew.Checked == true || checkBoxPostponed.Checked == true || checkBoxResolved.Checked == true || checkBoxVerified.Checked == true) {
				m_DefaultCondition = "A";
			}
			if(queryRuleControlB.IsDefined) AppendToDefaultCondition("B");
			if(queryRuleControlC.IsDefined) AppendToDefaultCondition("C");
			if(queryRuleControlD.IsDefined) AppendToDefaultCondition("D");
			if(queryRuleControlE.IsDefined) AppendToDefaultCondition("E");
			if(queryRuleControlF.IsDefined) AppendToDefaultCondition("F");
			if(queryRuleControlG.IsDefined) AppendToDefaultCondition("G");
			if(queryRuleControlH.IsDefined) AppendToDefaultCondition("H");

			#region Epilogue
			return m_DefaultCondition;
			#endregion
		}

		private void AppendToDefaultCondition(string ruleLetter) {
			#region Prologue

			#endregion

			// The first letter is added without a leading "and"; each later letter is added with
			// one.
			if(m_DefaultCondition == "") m_DefaultCondition = ruleLetter;
			else m_DefaultCondition = m_DefaultCondition + " and " + ruleLetter;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Resets the colour to black when the user edits a condition that ConditionIsValid filled
		/// in blue.
		/// </summary>
		private void txtCondition_TextChanged(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("txtCondition_TextChanged");
			txtCondition.ForeColor = Color.Black;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Only records the event; the chosen view is read from cmbView.Text when the query is
		/// built.
		/// </summary>
		private void cmbView_SelectedIndexChanged(object sender, System.EventArgs e) {
			#region Prologue

			#endregion

			ExManager.AddEvent("cmbView_SelectedIndexChanged");

			#region Epilogue

			#endregion
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Case-insensitive name check, first against the standard fields and then against the
		/// configuration's fields. It returns true on the first match.
		/// </summary>
		public bool FieldExists(string Fieldname, ProblemReportConfiguration problemReportConfiguration) {
			#region Prologue

			#endregion

			foreach(StandardField standardField in StandardFields.FieldList) {
				if(standardField.Name.ToLower() == Fieldname.ToLower()) {
					return true;
				}
			}
			foreach(Field field in problemReportConfiguration.Fields) {
				if(Fieldname.ToLower() == field.Name.ToLower()) {
					return true;
				}
			}
			return false;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Stops at the first failed check. The blank-name, no-rules and condition checks show
		/// their own messages; the per-control IsValid checks add no message here.
		/// </summary>
		private bool QueryIsValid() {
			#region Prologue

			#endregion

			if(txtQueryName.Text.Trim() == "") {
				ShowInvalidQueryMessage(Program.Text.MsgQueryNameBlank);
				txtQueryName.Focus();
				return false;
			}
			if(AtLeastOneRuleIsDefined() == false) return false;
			if(queryRuleControlB.IsValid == false) return false;
			if(queryRuleControlC.IsValid == false) return false;
			if(queryRuleControlD.IsValid == false) return false;
			if(queryRuleControlE.IsValid == false) return false;
			if(queryRuleControlF.IsValid == false) return false;
			if(queryRuleControlG.IsValid == false) return false;
			if(queryRuleControlH.IsValid == false) return false;
			if(ConditionIsValid() == false) return false;

			#region Epilogue
			return true;
			#endregion
		}

		/// <summary>
		/// A ticked status box is enough. Otherwise any defined rule control counts. If neither is
		/// found, the no-rules message is shown.
		/// </summary>
		private bool AtLeastOneRuleIsDefined() {
			#region Prologue

			#endregion

			if(RuleAIsDefined() == true) return true;
			for(int x = 0; x<m_QueryRuleControlArray.Length;x++) {
				if(m_QueryRuleControlArray[x].IsDefined == true) return true;
			}
			ShowInvalidQueryMessage(Program.Text.MsgNoQueryRulesDefined);
			return false;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// txtCondition gets focus first so the user lands there after any message. A blank
		/// condition is replaced with the default one in blue, and the method returns false so the
		/// user can review it and press OK again. The parenthesis balance is checked before
		/// tokenizing, and token validity before token order.
		/// </summary>
		private bool ConditionIsValid() {
			#region Prologue

			#endregion

			txtCondition.Focus();
			if(txtCondition.Text == "") {
				ShowInvalidQueryMessage(Program.Text.MsgConditionBlank);
				txtCondition.Text = MakeDefaultCondition();
				txtCondition.ForeColor = Color.Blue;
				return false;
			}
			if(VerifyParenthesesAreBalanced() == false) {
				ShowInvalidQueryMessage(Program.Text.MsgUnbalanceParentheses);
				return false;
			}
			string[] tokens = GetConditionTokens();
			if(VerifyTokensAreValid(tokens) == false) return false;
			if(VerifyTokensAreInValidOrder(tokens) == false) {
				ShowInvalidQueryMessage(Program.Text.MsgInvalidConditionSyntax);
				return false;
			}
			if(VerifyThatDefinedRulesAreReferenced(tokens) == false) return false;
			if(VerifyThatReferencedRulesAreDefined(tokens) == false) return false;

			#region Epilogue
			return true;
			#endregion
		}

		/// <summary>
		/// The count must never go below zero and must end at zero. Example: "(A))(" goes 1, 1, 0,
		/// -1 and fails at the second ")".
		/// </summary>
		private bool VerifyParenthesesAreBalanced() {
			#region Prologue

			#endregion

			int parenthesisCount = 0;
			string condition = txtCondition.Text.Trim();
			for(int x = 0;x<condition.Length;x++) {
				string character = condition.Substring(x, 1);
				if(character == "(") parenthesisCount++;
				if(character == ")") parenthesisCount--;
				if(parenthesisCount < 0) return false;
			}
			return (parenthesisCount == 0);

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Pads each parenthesis with spaces and splits on spaces only, dropping empty pieces.
		/// Single-character tokens are uppercased and longer ones lowercased. Example: "(a AND b)or
		/// c" gives "(", "A", "and", "B", ")", "or", "C".
		/// </summary>
		private string[] GetConditionTokens() {

			string condition = txtCondition.Text;
			//by space and/or parenthesis
			condition = condition.Replace("(", " ( ");
			condition = condition.Replace(")", " ) ");
			string[] strings = condition.Split(' ');
			ArrayList arrayList = new ArrayList();
			for(int x=0; x<strings.Length; x++) {
				if(strings[x] != "") {
					arrayList.Add(strings[x]);
				}
			}
			string[] tokens = new string[arrayList.Count];
			int i = 0;
			foreach(string token in arrayList) {
				if(token.Length == 1) {
					tokens[i] = token.ToUpper();
				}
				else {
					tokens[i] = token.ToLower();
				}
				i++;
			}
			return tokens;
		}

		/// <summary>
		/// Accepts only the letters A to H, parentheses and the three keywords. Any other token,
		/// such as "I" or "x1", shows an error naming it. The textbox is normalized here, but the
		/// tokens passed in were already cased by GetConditionTokens.
		/// </summary>
		private bool VerifyTokensAreValid(string[] tokens) {
			#region Prologue

			#endregion

			ConditionTheCondition();
			for(int x=0;x<tokens.Length;x++) {
				switch(tokens[x]) {
					case "A":
					case "B":
					case "C":
					case "D":
					case "E":
					case "F":
					case "G":
					case "H":
					case "(":
					case ")":
					case "and":
					case "or":
					case "not":
						break;
					default:
						txtCondition.Focus();
						string message = string.Format(Program.Text.MsgInvaidConditionToken, tokens[x]);
						ShowInvalidQueryMessage(message);
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Checks each token against the token after it; the end of the list counts as an empty
		/// token. A letter or ")" may not be followed by a letter, "not" or "(". "(" may not be
		/// followed by "and", "or" or ")". "and" and "or" need an operand on both sides. "not"
		/// needs an operand after it. So "A and not B" passes, while "A not B" and "and A" fail.
		/// </summary>
		private bool VerifyTokensAreInValidOrder(string[] tokens) {
			#region Prologue
			//Verify that the tokens are in a valid order.
			#endregion

			string priorToken = "";
			for(int x=0;x<tokens.Length;x++) {
				string token = tokens[x];
				string nextToken = ((x+1) < tokens.Length) ? tokens[x+1] : "";
				switch(token) {
					case "A":
					case "B":
					case "C":
					case "D":
					case "E":
					case "F":
					case "G":
					case "H":
						if(IsLetter(nextToken)) return false;
						if(nextToken == "not") return false;
						if(nextToken == "(") return false;
						break;
					case "(":
						if(nextToken == "and") return false;
						if(nextToken == "or") return false;
						if(nextToken == ")") return false;
						break;
					case ")":
						if(IsLetter(nextToken)) return false;
						if(nextToken == "not") return false;
						if(nextToken == "(") return false ;
						break;
					case "and":
					case "or":
						if(nextToken == "and") return false;
						if(nextToken == "or") return false;
						if(nextToken == ")") return false;
						if(nextToken == "") return false;
						if(priorToken == "") return false;
						break;
					case "not":
						if(nextToken == "and") return false;
						if(nextToken == "or") return false;
						if(nextToken == ")") return false;
						if(nextToken == "") return false;
						break;
				}
				// priorToken is only consulted to reject "and" or "or" as the first token.
				priorToken = token;
			}
			return true;
		}

		/// <summary>
		/// True only for the rule letters A to H. The empty end-of-list token returns false, so a
		/// letter can end the condition.
		/// </summary>
		private bool IsLetter(string token) {
			#region Prologue

			#endregion

			switch(token) {
				case "A":
				case "B":
				case "C":
				case "D":
				case "E":
				case "F":
				case "G":
				case "H":
					return true;
				default:
					return false;
			}

			#region Epilogue

			#endregion
		}
		/// <summary>
		/// Every defined rule, the status rule included, must appear in the condition at least
		/// once. The first one missing is reported by letter.
		/// </summary>
		private bool VerifyThatDefinedRulesAreReferenced(string[] tokens) {
			#region Prologue

			#endregion

			if(RuleAIsDefined()) {
				if(RuleIsReferenced("A", tokens) == false) {
					string message = string.Format(Program.Text.MsgRuleDefineNotInUse, "A");
					ShowInvalidQueryMessage(message);
					return false;
				}
			}
			for(int x = 0;x<m_QueryRuleControlArray.Length;x++) {
				if(m_QueryRuleControlArray[x].IsDefined) {
					string ruleLetter = m_QueryRuleControlArray[x].Letter;
					if(RuleIsReferenced(ruleLetter, tokens) == false) {
						string message = string.Format(Program.Text.MsgRuleDefineNotInUse, ruleLetter);
						ShowInvalidQueryMessage(message);
						return false;
					}
				}
			}
			return true;
			#region Epilogue

			#endregion
		}
		/// <summary>
		/// Exact token comparison, which works because letters were uppercased during tokenizing.
		/// </summary>
		private bool RuleIsReferenced(string ruleLetter, string[] tokens) {
			#region Prologue

			#endregion

			for(int x=0;x<tokens.Length;x++)
				if(ruleLetter == tokens[x])
					return true;
			return false;

			#region Epilogue

			#endregion

		}

		/// <summary>
		/// Rule A counts as defined exactly when at least one status box is ticked.
		/// </summary>
		private bool RuleAIsDefined() {
			#region Prologue

			#endregion

			bool isDefined = (checkBoxNew.Checked || checkBoxAssigned.Checked || checkBoxPostponed.Checked || checkBoxInvestigated.Checked || checkBoxResolved.Checked || checkBoxVerified.Checked || checkBoxFailed.Checked || checkBoxClosed.Checked);
			return isDefined;

			#region Epilogue

			#endregion
		}
		/// <summary>
		/// The reverse of VerifyThatDefinedRulesAreReferenced: every letter used in the condition
		/// must have a defined rule behind it.
		/// </summary>
		private bool VerifyThatReferencedRulesAreDefined(string[] tokens) {
			#region Prologue

			#endregion

			for(int x=0;x<tokens.Length;x++) {
				if(IsLetter(tokens[x])) {
					if(tokens[x] == "A") {
						if(RuleAIsDefined() == false) {
							string message = string.Format(Program.Text.MsgRuleInUseNotDefined, "A");
							ShowInvalidQueryMessage(message);
							return false;
						}
					} else {
						char token = char.Parse(tokens[x]);
						// The code uses CompareTo against 'B' as the letter's offset: 0 for B
						// through 6 for H, matching the constructor's array order. Tokens have
						// already passed IsLetter and the A branch, so only B to H reach this
						// point.
						int controlIndex = token.CompareTo('B');
						if(m_QueryRuleControlArray[controlIndex].IsDefined == false) {
							string message = string.Format(Program.Text.MsgRuleInUseNotDefined, tokens[x]);
							ShowInvalidQueryMessage(message);
							return false;
						}
					}
				}
			}
			return true;

			#region Epilogue

			#endregion
		}

		/// <summary>
		/// Shared by every validation step: shows the message with the invalid-query title and a
		/// warning icon.
		/// </summary>
		public void ShowInvalidQueryMessage(string message) {
			#region Prologue

			#endregion

			UIMessageBox.Show(message, Program.Text.InvalidQuery, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

		}
		#endregion
	}
}
