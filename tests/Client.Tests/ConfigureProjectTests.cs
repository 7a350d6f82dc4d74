/*
 * These tests build a temporary file-server folder holding one project, "Demo", and drive the
 * client's form designer, subchoice editor and configure dialog. They set the dialogs' private
 * controls and invoke their protected event handlers through reflection. The helpers chain:
 * AddField presses Enter in the toolbox, Save checks each field and clicks Save, Store round-trips
 * through the configuration file, and Configure wraps the designer in the configure dialog before
 * updating the database design that Columns reads back through ADOX. Program's statics, the
 * designer's used-name lists and FieldsRevisionManager.RevisionFlag are static state that all of
 * these steps share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// Configuring a project through the client's own code: the form designer and the configure
	/// dialog, driven without ShowDialog, on a file-server project "Demo". No dialogs.
	/// </summary>
	public class ConfigureProjectTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder; the "N"
		/// format gives 32 hex digits with no hyphens.
		/// </summary>
		readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "configure-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Program's statics are process-wide and are read by the client code, so each instance
		/// overwrites what an earlier test left there.
		/// </summary>
		public ConfigureProjectTests()
		{
			Program.Text = new PrtrackerStrings();
			Program.DatabaseFolder = m_DatabaseFolder;
			Program.Server = new PrtrackerInterface(m_DatabaseFolder);
			Program.OperationMode = OperationMode.Online;
			Program.Key = new Key();
			ProjectItem project = new ProjectItem();
			project.Name = project.Folder = "Demo";
			Program.Key.ProjectList.Add(project);
			ProjectConfiguration configuration = new ProjectConfiguration();
			configuration.Name = configuration.Folder = "Demo";
			// The Demo folder is made under the temp folder before the configuration is saved and
			// the database is created; Columns later opens Demo/Demo.mdb in that folder.
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, "Demo"));
			Project.SaveProjectConfiguration("Demo", configuration);
			Program.Server.CreateDB("Demo");
		}

		public void Dispose()
		{
			// ToArray takes a snapshot first, because disposing a form removes it from
			// Application.OpenForms and would change the collection while it is being enumerated.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			// The recursive delete also removes the database and the configuration files written
			// during the test.
			Directory.Delete(m_DatabaseFolder, true);
		}

		/// <summary>
		/// GetField with NonPublic and Instance does not return private fields declared on a base
		/// class, so the loop walks up BaseType and the most derived match wins. A name found
		/// nowhere throws ArgumentException, and a field of another type fails the cast.
		/// </summary>
		static T Get<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (field != null) return (T)field.GetValue(owner);
			}
			throw new ArgumentException(name);
		}

		static void Raise(Control control, string method, EventArgs e)
		{
			// The protected On* method is looked up on Control by the exact runtime type of e, so
			// a KeyEventArgs selects OnKeyUp(KeyEventArgs). Invoke dispatches virtually, so the
			// designer's overrides run.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		static ProblemReportFormDesigner OpenDesigner(ProblemReportConfiguration configuration)
		{
			ProblemReportFormDesigner designer = new ProblemReportFormDesigner();
			designer.ProblemReportConfiguration = configuration;
			// Show rather than ShowDialog returns at once, so the test can keep driving the form;
			// the form stays in OpenForms until Dispose.
			designer.Show();
			return designer;
		}

		static Control.ControlCollection Fields(ProblemReportFormDesigner designer)
		{
			// Every designed field and label is a child of the private panel "panelMain".
			return Get<Panel>(designer, "panelMain").Controls;
		}

		/// <summary>
		/// Picks the toolbox item and presses Enter in the toolbox, as the user does; gives the new
		/// field's control (none for a memo, which becomes a tab).
		/// </summary>
		static DesignerControl AddField(ProblemReportFormDesigner designer, string key)
		{
			UltraExplorerBar toolbox = Get<UltraExplorerBar>(designer, "UltraToolbox");
			// Snapshot of the panel's children before the add, so the new control is found by set
			// difference afterwards.
			List<Control> before = Fields(designer).Cast<Control>().ToList();
			// The checked item decides which kind of field the Enter key adds.
			toolbox.Groups["Fields"].Items[key].Checked = true;
			Raise(toolbox, "OnKeyDown", new KeyEventArgs(Keys.Return));
			// SingleOrDefault gives null when no new DesignerControl appears, as with a memo, and
			// throws if more than one appears.
			return Fields(designer).Cast<Control>().Except(before).OfType<DesignerControl>().SingleOrDefault();
		}

		/// <summary>
		/// A new field of the toolbox item, named and placed in the property grid.
		/// </summary>
		static T AddField<T>(ProblemReportFormDesigner designer, string key, string name, int y) where T : DesignerControl
		{
			T control = (T)AddField(designer, key);
			// DeclaredOnly finds only a FieldName declared on T itself, so T must declare one; a
			// property of that name on a base class is not considered.
			typeof(T).GetProperty("FieldName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).SetValue(control, name);
			control.Y = y;
			return control;
		}

		/// <summary>
		/// Saves the design with its Save button; every field must be valid (an invalid one would
		/// open a message box).
		/// </summary>
		static ProblemReportConfiguration Save(ProblemReportFormDesigner designer)
		{
			foreach (UserDefinedFieldControl control in Fields(designer).OfType<UserDefinedFieldControl>())
			{
				// VerifyField fills InvalidMessage, and an empty message means the field is valid;
				// the assertion text names the failing field.
				control.VerifyField();
				Assert.True(control.InvalidMessage == "", control.FieldName + ": " + control.InvalidMessage);
			}
			Get<Button>(designer, "buttonSave").PerformClick();
			// DialogResult OK shows that the Save click went through.
			Assert.Equal(DialogResult.OK, designer.DialogResult);
			return designer.ProblemReportConfiguration;
		}

		static string Xml(Field field)
		{
			// Fields are compared by their serialized XML, so two separately loaded configurations
			// can be matched value by value.
			return Helper<Field>.SerializeToXmlString(field);
		}

		[Fact]
		public void ADesignedFormWithAFieldOfEachTypeSavesAndLoadsBackTheSame()
		{
			ProblemReportFormDesigner designer = OpenDesigner(Project.GetProjectConfiguration("Demo").ProblemReportConfiguration);
			NewTextFieldControl text = (NewTextFieldControl)AddField(designer, "Text");
			text.FieldName = "Product";
			text.FieldLabel = "Product name";
			text.FieldLength = 30;
			text.DefaultValue = "Tracker";
			text.EntryRequired = true;
			text.LabelPosition = "Top";
			text.Modify = false;
			// Moved with the arrow keys and with the mouse.
			Point place = text.Location;
			// The expected offset of 41 and 21 matches one step each from Down and Right plus the
			// drag from (5,5) to (45,25), which is 40 and 20.
			Raise(designer, "OnKeyUp", new KeyEventArgs(Keys.Down));
			Raise(designer, "OnKeyUp", new KeyEventArgs(Keys.Right));
			// The MouseEventArgs arguments are button, clicks, x, y and wheel delta.
			Raise(text, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Raise(text, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 45, 25, 0));
			Raise(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 45, 25, 0));
			Assert.Equal(new Point(place.X + 41, place.Y + 21), text.Location);

			NewTextChoiceFieldControl choice = AddField<NewTextChoiceFieldControl>(designer, "TextChoice", "Severity", 40);
			choice.Items = new List<string> { "High", "Low" };
			choice.FieldLength = 10;
			choice.DefaultValue = "Low";
			choice.Mode = "Restricted";
			NewSubchoiceFieldControl subchoice = AddField<NewSubchoiceFieldControl>(designer, "Subchoice", "Area", 60);
			subchoice.FieldLength = 20;
			// Severity's choices are High and Low, so Disk goes with High and Net with Low, in
			// that order.
			EditSubchoices(subchoice, "Severity", "Disk", "Net");

			AddField<NewNumberFieldControl>(designer, "Number", "Cost", 80).DefaultValue = "2.5";
			NewNumberedChoiceFieldControl numbered = AddField<NewNumberedChoiceFieldControl>(designer, "NumberedChoice", "Rank", 100);
			numbered.Items = new List<string> { "first", "second", "third" };
			numbered.DefaultValue = "2";
			AddField<NewSectionedNumberFieldControl>(designer, "SectionedNumber", "Build", 120);
			AddField<NewDateFieldControl>(designer, "Date", "Due", 140).DefaultValue = "7";
			AddField<NewCheckboxFieldControl>(designer, "Checkbox", "Urgent", 160).FieldLabel = "Urgent!";
			DesignerLabel label = (DesignerLabel)AddField(designer, "Label");
			label.Text = "Where it happens";
			label.TextAlignment = "MiddleRight";
			label.Y = 180;
			// A memo adds no panel control; it adds a tab to ultraTabControl1, and Single checks
			// that there is exactly one tab, cast as a MemoFieldTab.
			Assert.Null(AddField(designer, "Memo"));
			MemoFieldTab memo = Get<Infragistics.Win.UltraWinTabControl.UltraTabControl>(designer, "ultraTabControl1").Tabs.Cast<MemoFieldTab>().Single();
			memo.FieldLabel = "Notes";
			memo.Close = false;

			// Saving and then storing means the assertions check what comes back from the
			// configuration file, not the designer's objects.
			ProblemReportConfiguration saved = Store(Save(designer));
			// Fields come back in the order they were added; the memo keeps the name Memo1 because
			// it was never renamed, and the label is kept in Labels, not Fields.
			Assert.Equal(new[] { "Product", "Severity", "Area", "Cost", "Rank", "Build", "Due", "Urgent", "Memo1" }, saved.Fields.Select(f => f.Name));
			Assert.Equal(new[] { FieldType.Text, FieldType.TextChoice, FieldType.Subchoice, FieldType.Number, FieldType.NumberedChoice, FieldType.SectionedNumber, FieldType.Date, FieldType.CheckBox, FieldType.Memo }, saved.Fields.Select(f => f.Type).ToArray());
			Field product = saved.GetField("Product");
			// The position reached by the keys and the drag survives the round trip.
			Assert.Equal(new object[] { "Product name", 30, "Tracker", true, "Top", place.X + 41, place.Y + 21, false },
				new object[] { product.Label, product.Length, product.DefaultValue, product.EntryRequired, product.LabelPosition, product.Location.X, product.Location.Y, product.TransactionsEnabledOptions.Modify });
			Assert.Equal(new object[] { "Low", "Restricted", 40 }, new object[] { saved.GetField("Severity").DefaultValue, saved.GetField("Severity").Mode, saved.GetField("Severity").Location.Y });
			Assert.Equal(new[] { "first", "second", "third" }, saved.GetField("Rank").Choices);
			Assert.Equal("Urgent!", saved.GetField("Urgent").Label);
			Assert.False(saved.GetField("Memo1").TransactionsEnabledOptions.Close);
			Assert.Equal("Severity", saved.GetField("Area").SubchoiceItems.ParentFieldName);
			Assert.Equal(new[] { "Disk", "Net" }, saved.GetField("Area").SubchoiceItems.SubchoiceGroups.Select(g => g.Subchoices.Single()));
			Assert.Equal("Where it happens", saved.Labels.Single().Text);

			// Through a second designer unchanged: the same fields and label, which shows only its text.
			ProblemReportFormDesigner second = OpenDesigner(saved);
			DesignerLabel loaded = Fields(second).OfType<DesignerLabel>().Single();
			// A loaded label hides both its Label and its textBox.
			Assert.False(loaded.Label.Visible || loaded.textBox.Visible);
			ProblemReportConfiguration again = Store(Save(second));
			// Every field must serialize identically after the second designer, in the same order.
			Assert.Equal(saved.Fields.Select(Xml), again.Fields.Select(Xml));
			Assert.Equal(Helper<UserDefinedLabel>.SerializeToXmlString(saved.Labels.Single()), Helper<UserDefinedLabel>.SerializeToXmlString(again.Labels.Single()));
			// AssignedToLabel takes its text from Program.Text, which the constructor set.
			Assert.Equal(Program.Text.AssignedTo, new AssignedToLabel().MakeLabel().Text);
		}

		/// <summary>
		/// Into the project's configuration file and out again.
		/// </summary>
		static ProblemReportConfiguration Store(ProblemReportConfiguration problemReportConfiguration)
		{
			// The configuration is reread so its other settings are kept, and reread again after
			// saving, so the caller gets what the file holds.
			ProjectConfiguration configuration = Project.GetProjectConfiguration("Demo");
			configuration.ProblemReportConfiguration = problemReportConfiguration;
			Project.SaveProjectConfiguration("Demo", configuration);
			return Project.GetProjectConfiguration("Demo").ProblemReportConfiguration;
		}

		/// <summary>
		/// The subchoice editor as the property grid opens it for the focused subchoice field: the
		/// parent field picked, one subchoice typed for each parent choice, OK. A second edit that
		/// is cancelled changes nothing.
		/// </summary>
		static void EditSubchoices(SubchoiceFieldControl subchoice, string parentField, params string[] subchoices)
		{
			// Focusing the text box makes this control the manager's active subchoice control; the
			// editor is created only after that.
			subchoice.textBox.Focus();
			Assert.Same(subchoice, TextChoiceControlManager.ActiveSubchoiceControl);
			SubchoiceEditorForm editor = new SubchoiceEditorForm();
			editor.Show();
			ComboBox parent = Get<ComboBox>(editor, "comboBoxParentField");
			parent.SelectedIndex = parent.Items.IndexOf(parentField);
			ComboBox parentChoice = Get<ComboBox>(editor, "comboBoxParentFieldChoice");
			for (int i = 0; i < subchoices.Length; i++)
			{
				// The i-th parent choice gets the i-th subchoice, so there may be no more
				// subchoices than the parent field has choices.
				parentChoice.SelectedIndex = i;
				Get<TextBox>(editor, "txtNewChoice").Text = subchoices[i];
				Get<Button>(editor, "buttonAdd").PerformClick();
			}
			Get<Button>(editor, "buttonOK").PerformClick();
			Assert.Equal(DialogResult.OK, editor.DialogResult);
			// The editor's result is copied into the control by hand, as the property grid would.
			subchoice.Items = editor.GetFinalChoices();
			editor.Close();

			editor = new SubchoiceEditorForm();
			editor.Show();
			Get<TextBox>(editor, "txtNewChoice").Text = "More";
			Get<Button>(editor, "buttonAdd").PerformClick();
			Get<Button>(editor, "buttonMoveUp").PerformClick();
			// The new editor lists the stored first subchoice; "More" is added and then moved up
			// above it.
			Assert.Equal(new[] { "More", subchoices[0] }, Get<ListBox>(editor, "lstChoices").Items.Cast<string>());
			Get<Button>(editor, "buttonCancel").PerformClick();
			editor.Close();
			// After Cancel, the field still holds exactly the subchoices given by the first edit.
			Assert.Equal(subchoices, subchoice.SubchoiceItems.SubchoiceGroups.Select(g => g.Subchoices.Single()));
		}

		/// <summary>
		/// The project's configuration edited as Program.ConfigureProject and the configure dialog's
		/// Design button do, without their modal dialogs: the designer works on a copy that the
		/// dialog takes on Save, OK saves the configuration, and a field change redesigns the
		/// database.
		/// </summary>
		static void Configure(System.Action<ProblemReportFormDesigner> design)
		{
			// The flag is cleared so that the assertion after OK shows that this run set it.
			FieldsRevisionManager.RevisionFlag = false;
			frmConfigureProject configure = new frmConfigureProject();
			configure.ProjectConfiguration = Project.GetProjectConfiguration("Demo");
			configure.Show();
			// The designer gets a clone, so the dialog's configuration changes only when Save's
			// result is assigned back.
			ProblemReportFormDesigner designer = OpenDesigner(Helper<ProblemReportConfiguration>.Clone(configure.ProjectConfiguration.ProblemReportConfiguration));
			design(designer);
			configure.ProjectConfiguration.ProblemReportConfiguration = Save(designer);
			Get<Button>(configure, "buttonOK").PerformClick();
			Assert.Equal(DialogResult.OK, configure.DialogResult);
			Assert.True(FieldsRevisionManager.RevisionFlag);
			// The database is redesigned after OK, so Columns sees the new columns.
			Program.Server.UpdateDatabaseDesign("Demo");
			configure.Close();
		}

		/// <summary>
		/// The user-defined columns of the project's problem reports table: name, type, size.
		/// </summary>
		List<string> Columns()
		{
			ADOX.Catalog catalog = new ADOX.CatalogClass();
			// The project database is opened through the Jet 4.0 OLE DB provider.
			catalog.ActiveConnection = "provider=Microsoft.Jet.OLEDB.4.0; data source=" + Path.Combine(m_DatabaseFolder, "Demo", "Demo.mdb") + ";";
			// Standard columns are dropped, and each remaining column reads as "name type size",
			// sorted, for example "Product adVarWChar 20".
			return catalog.Tables["Problem Reports"].Columns.Cast<ADOX.Column>().Where(c => !ProjectDb.IsStandardField(c.Name))
				.Select(c => c.Name + " " + c.Type + " " + c.DefinedSize).OrderBy(c => c).ToList();
		}

		[Fact]
		public void AddingDeletingAndResizingFieldsChangesTheDatabaseColumns()
		{
			Configure(designer =>
			{
				AddField<NewTextFieldControl>(designer, "Text", "Product", 20).FieldLength = 20;
				AddField<NewDateFieldControl>(designer, "Date", "Due", 40);
			});
			// The text field's length 20 becomes the column size; a date column reports size 0.
			Assert.Equal(new[] { "Due adDate 0", "Product adVarWChar 20" }, Columns());

			Configure(designer =>
			{
				// The date field deleted with the Delete key, the text field made longer.
				Fields(designer).OfType<DateFieldControl>().Single().textBox.Focus();
				// Delete acts on the field whose text box has focus.
				Raise(designer, "OnKeyUp", new KeyEventArgs(Keys.Delete));
				Assert.Empty(Fields(designer).OfType<DateFieldControl>());
				Fields(designer).OfType<TextFieldControl>().Single().FieldLength = 40;
			});
			Assert.Equal(new[] { "Product adVarWChar 40" }, Columns());
			// Two Configure runs that each changed the fields leave FieldsRevision at 2.
			Assert.Equal(2, Project.GetProjectConfiguration("Demo").ProblemReportConfiguration.FieldsRevision);
		}

		[Fact]
		public void EachTransactionKeepsTheTemplateTypedForIt()
		{
			frmConfigureProject configure = new frmConfigureProject();
			configure.ProjectConfiguration = Project.GetProjectConfiguration("Demo");
			configure.Show();
			Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = Get<Infragistics.Win.UltraWinTabControl.UltraTabControl>(configure, "ultraTabControl1");
			// The templates are on the second tab.
			tabs.SelectedTab = tabs.Tabs[1];
			TextBox template = Get<TextBox>(configure, "txtTemplate");
			// One text box serves all transactions; checking another radio button stores the text
			// typed for the one selected before and shows the new one's template.
			template.Text = "Found by $U";
			Get<RadioButton>(configure, "optResolve").Checked = true;
			template.Text = "Fixed by $U";
			Get<RadioButton>(configure, "optAssign").Checked = true;
			Get<Button>(configure, "buttonOK").PerformClick();
			ProjectConfiguration saved = Project.GetProjectConfiguration("Demo");
			// Assign was never typed into, so its template stays empty rather than taking over the
			// Resolve text.
			Assert.Equal(new[] { "Found by $U", "Fixed by $U", "" }, new[] { saved.TemplateNew, saved.TemplateResolve, saved.TemplateAssign });
		}

		[Fact]
		public void TheDesignerRefusesReservedTakenAndInvalidNamesAndFreesThoseOfDeletedFields()
		{
			ProblemReportConfiguration configuration = Project.GetProjectConfiguration("Demo").ProblemReportConfiguration;
			// A stored field named Product with the label "Product name" makes both strings taken.
			configuration.Fields.Add(new Field("Product", "Product name", FieldType.Text));
			ProblemReportFormDesigner designer = OpenDesigner(configuration);
			NewTextFieldControl text = (NewTextFieldControl)AddField(designer, "Text");
			// A rename to a reserved or taken name is refused (with a message) because the name
			// is listed as used; so is a label.
			Assert.Contains("status", ProblemReportFormDesigner.ListOfUsedFieldNames);
			// The used-name lists hold lowercase strings, and reserved names such as "status" are
			// listed alongside the taken ones.
			Assert.Contains("product", ProblemReportFormDesigner.ListOfUsedFieldNames);
			Assert.Contains("product name", ProblemReportFormDesigner.ListOfUsedFieldLabels);
			// A dot makes the name invalid, and the message formats the rejected name in.
			text.FieldName = "Build.Number";
			text.FieldLength = 10;
			text.VerifyField();
			Assert.Equal(string.Format(Program.Text.MsgInvalidFieldName, "Build.Number"), text.InvalidMessage);
			text.FieldName = "Build";
			text.FieldLabel = "Build number";
			text.VerifyField();
			Assert.Equal("", text.InvalidMessage);

			text.textBox.Focus();
			// Deleting the focused field frees its name and its label, and neither "build number"
			// nor "text1" remains listed.
			Raise(designer, "OnKeyUp", new KeyEventArgs(Keys.Delete));
			Assert.DoesNotContain("build", ProblemReportFormDesigner.ListOfUsedFieldNames);
			Assert.DoesNotContain("build number", ProblemReportFormDesigner.ListOfUsedFieldLabels);
			Assert.DoesNotContain("text1", ProblemReportFormDesigner.ListOfUsedFieldLabels);

			// The same dot rule refuses a choice field's name.
			NewTextChoiceFieldControl choice = AddField<NewTextChoiceFieldControl>(designer, "TextChoice", "Build.Kind", 40);
			choice.Items = new List<string> { "Debug" };
			choice.FieldLength = 10;
			choice.VerifyField();
			Assert.Equal(string.Format(Program.Text.MsgInvalidFieldName, "Build.Kind"), choice.InvalidMessage);
		}
	}
}
