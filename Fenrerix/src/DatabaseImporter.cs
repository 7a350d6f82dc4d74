/*
 * Imports projects, users and settings from an older database folder into the current one.
 * ImportDatabase is the entry point: while holding the system configuration lock it loads the
 * current key and asks for the older key file. It then parses that file with Read5xxKeyFile into
 * the static m_ImportedKeyData and m_ImporteeDatabaseFolder, shows a project selection form and
 * saves the key. Incorporate5xxKeyData and Import5xxProject read that static state, so
 * Read5xxKeyFile must have run first. Import5xxProject turns one project's .cfg file into a
 * ProjectConfiguration, copies its .mdb and attachments, adds it to the key and creates its
 * problem report XML files.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinGrid;

namespace Fenrerix
{
	internal static class DatabaseImporter
	{
		/// <summary>
		/// Key data parsed from the older key file. Read5xxKeyFile replaces it on every call, and
		/// Incorporate5xxKeyData merges it into Program.Key.
		/// </summary>
		private static Key m_ImportedKeyData;
		/// <summary>
		/// Folder that held the older key file. Every source path for the .cfg, UserPrivileges.key,
		/// .mdb and attachment files is built under it.
		/// </summary>
		private static string m_ImporteeDatabaseFolder;

		internal static void ImportDatabase() 
		{
			// Without the setup privilege the user only sees a message, and nothing is locked or
			// read.
			if (Program.User.Privileges.SetupPrivilege == false) 
			{
				UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.SetupLicense, 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			frmImportDatabase frmImport = null;
			frmSelectProjectsToImport frmSelectProjects = null;

			// The outer finally disposes whichever forms were created, whether the lock fails, the
			// dialog is cancelled or a step throws.
			try
			{
				// Lock system configuration for writing.
				if (Program.LockSystemConfiguration())
				{
					// Reached only when the lock was taken; otherwise the method ends with no
					// message and nothing changed. The inner finally releases the lock on every
					// path, including the early return on Cancel.
					try
					{
						// Make sure we have the latest copy of the database file.
						CacheManager.UpdateDBFile("prtracker.key");
						// The key is loaded after UpdateDBFile so that edits start from the newest
						// copy. Save and ReplaceDBFile below write it back in the same order.
						Program.Key = Key.Load(Program.DatabaseFolder + @"\prtracker.key");

						// Display the form
						frmImport = new frmImportDatabase();
						DialogResult result = frmImport.ShowDialog();

						// Returning here still runs both finally blocks, so the lock is released
						// and the form is disposed without the key being saved.
						if (result == System.Windows.Forms.DialogResult.Cancel)
							return;

						// Read prtracker.key, and add importable projects to a list.
						Read5xxKeyFile(frmImport.PrtrackerKeyPath);
						frmSelectProjects = new frmSelectProjectsToImport();
						// The selection form receives the parsed data, including each project's
						// name and folder from the "project" lines.
						frmSelectProjects.CopyProjectsToList(m_ImportedKeyData);

						result = frmSelectProjects.ShowDialog();
						// The key is saved whatever the selection dialog returns.
						Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");

						// Replace the database file with the updated copy.
						CacheManager.ReplaceDBFile("prtracker.key");
					}
					finally
					{
						Program.UnlockSystemConfiguration();
					}
				}
			}
			finally
			{
				if (frmImport != null)
					frmImport.Dispose();

				if (frmSelectProjects != null)
					frmSelectProjects.Dispose();
			}
		}

		/// <summary>
		/// Parses a key file of "name=value" lines into a fresh Key and records the file's folder.
		/// Reading stops at an "EOF" line or at the end of the text.
		/// </summary>
		private static void Read5xxKeyFile(string prtrackerKeyPath)
		{
			ExManager.AddEventTag("ImportKeyFile");

			FileInfo fi = new FileInfo(prtrackerKeyPath);
			m_ImporteeDatabaseFolder = fi.DirectoryName;

			m_ImportedKeyData = new Key();

			string keyContents = Key.ReadKeyFile(prtrackerKeyPath);
			// Removing carriage returns lets a split on '\n' handle both CRLF and LF line endings.
			keyContents = keyContents.Replace("\r", "");
			string[] settings = keyContents.Split('\n');

			// Get key values
			foreach(string setting in settings)
			{
				try
				{
					// The email password is masked in the event tag.
					ExManager.AddEventTag("setting: " + (setting.StartsWith("email_password=") ? "email_password=***" : setting));
					if(setting=="EOF")
						return;
	
					// Only the text between the first and second '=' is used as the value. A line
					// without '=' throws on the index and is handled by the catch below.
					string settingName = setting.Split('=')[0];
					string settingValue = setting.Split('=')[1];
					switch(settingName)
					{
						case "version":
							break;

						case "registration":
							m_ImportedKeyData.RegistrationNumber = settingValue;
							break;

						case "project":
							ProjectItem aProject = new ProjectItem();
							// The value has the form "name;folder", so "Alpha;alpha" gives Name
							// "Alpha" and Folder "alpha".
							aProject.Name = settingValue.Split(';')[0];
							aProject.Folder = settingValue.Split(';')[1];
							m_ImportedKeyData.ProjectList.Add(aProject);
							break;

						case "user_properties":
							User aUser = new User();
							// The value has the form "username;privileges;email". If it has fewer
							// than three parts, the line throws and that user is not added.
							aUser.Username = settingValue.Split(';')[0];
							aUser.Privileges.PrivilegesString = settingValue.Split(';')[1];
							aUser.EmailAddress = settingValue.Split(';')[2];
							m_ImportedKeyData.UserList.Add(aUser);
							break;

						case "check_login":
							// Any value other than "yes" gives Unrestricted.
							if(settingValue=="yes")
								m_ImportedKeyData.UserSecurityMode = UserSecurityMode.Restricted;
							else
								m_ImportedKeyData.UserSecurityMode = UserSecurityMode.Unrestricted;
							break;

						case "company":
							m_ImportedKeyData.CompanyName = settingValue;
							break;

						case "email_host":
							m_ImportedKeyData.EmailNofificationSettings.EmailHost = settingValue;
							break;

						case "from_email_address":
							m_ImportedKeyData.EmailNofificationSettings.SenderEmail = settingValue;
							break;

						case "email_logon_name":
							m_ImportedKeyData.EmailNofificationSettings.EmailAccount = settingValue;
							break;

						case "email_password":
							m_ImportedKeyData.EmailNofificationSettings.EmailPassword = settingValue;
							break;

						default:
							break;
					}
				}
				catch(Exception ex2)
				{
					// Each failing line is displayed and logged, and the loop goes on to the next
					// line, so one bad setting does not stop the rest.
					ExManager.DisplayException(ex2);
					ExManager.LogException(ex2);
				}
			} // foreach setting
		}

		/// <summary>
		/// Incorporates 5xx key data with existing key data.
		/// </summary>
		public static void Incorporate5xxKeyData()
		{
			// Merges the parsed data into Program.Key. Users with new names are added, and each
			// string setting is filled only where the current key has none.
			ExManager.AddEventTag("Incorporate5xxKeyData");

			// Add imported users to the database.
			foreach(User aUser in m_ImportedKeyData.UserList)
			{
				// A user whose name is already present keeps the current record, and the imported
				// one is dropped.
				if(Program.Key.GetUser(aUser.Username) == null)
				{
					// IDs follow the list size: with 3 users, the first new user gets 4 and the
					// next gets 5.
					aUser.UserID = Program.Key.UserList.Count + 1;
					aUser.IsActive = true;
					Program.Key.UserList.Add(aUser);
				}
			}

			Program.Key.RegistrationNumber = IncorporateSetting(m_ImportedKeyData.RegistrationNumber, Program.Key.RegistrationNumber);
			Program.Key.LicenseCode = IncorporateSetting(m_ImportedKeyData.LicenseCode, Program.Key.LicenseCode);
			Program.Key.CompanyName = IncorporateSetting(m_ImportedKeyData.CompanyName, Program.Key.CompanyName);
			Program.Key.EmailNofificationSettings.EmailHost = IncorporateSetting(m_ImportedKeyData.EmailNofificationSettings.EmailHost, Program.Key.EmailNofificationSettings.EmailHost);
			Program.Key.EmailNofificationSettings.SenderEmail = IncorporateSetting(m_ImportedKeyData.EmailNofificationSettings.SenderEmail, Program.Key.EmailNofificationSettings.SenderEmail);
			Program.Key.EmailNofificationSettings.EmailAccount = IncorporateSetting(m_ImportedKeyData.EmailNofificationSettings.EmailAccount, Program.Key.EmailNofificationSettings.EmailAccount);
			Program.Key.EmailNofificationSettings.EmailPassword = IncorporateSetting(m_ImportedKeyData.EmailNofificationSettings.EmailPassword, Program.Key.EmailNofificationSettings.EmailPassword);

			// Security is only ever raised from Unrestricted, never lowered.
			if(Program.Key.UserSecurityMode == UserSecurityMode.Unrestricted)
				Program.Key.UserSecurityMode = m_ImportedKeyData.UserSecurityMode;
		}

		/// <summary>
		/// Gives the imported value where the current one is empty, else the current one.
		/// </summary>
		public static string IncorporateSetting(string source, string destination)
		{
			// Only null and "" count as empty. A value of spaces does not, so a destination of " "
			// is kept over a source of "x".
			if ((destination == null) || (destination == ""))
				destination = source;
			return destination;
		}

		/// <summary>
		/// Builds a ProjectConfiguration from the {folder}\{folder}.cfg file under
		/// m_ImporteeDatabaseFolder, one "key=value" line at a time.
		/// </summary>
		private static ProjectConfiguration ImportProjectConfiguration(string projectFolder)
		{
			StreamReader sr = null;

			try
			{
				ProjectConfiguration config = new ProjectConfiguration();
				ProblemReportConfiguration prConfig = new ProblemReportConfiguration();
				config.DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
				config.DatabaseVersion = "6.0";
				config.ProblemReportConfiguration = prConfig;
				// The priority choices are cleared so that only the file's "priority" lines fill
				// the list, in file order.
				prConfig.PrioritySettings.Choices.Clear();

				string cfgPath = string.Format(@"{0}\{1}\{1}.cfg", 
					m_ImporteeDatabaseFolder, projectFolder);
				sr = new StreamReader(cfgPath);
				string cfgLine = sr.ReadLine();

				while(cfgLine != null)
				{
					ExManager.AddEventTag(cfgLine);
					string[] parts = cfgLine.Split('=');
					string key = parts[0];
					switch(key)
					{
						case "database":
							break;
						
						case "database_provider":
							// A SQL Server project stops the import with CantImportSqlProject, and
							// the finally still closes the reader.
							if(parts[1] == "SQLOLEDB")
								throw new CantImportSqlProject();
							break;

						case "priority":
							// The first two characters of the value are dropped, so "1 High"
							// becomes "High". A value shorter than two characters throws.
							prConfig.PrioritySettings.Choices.Add(parts[1].Substring(2));
							break;

						case "tem_new":
							// Each template line adds one line, so three "tem_new" lines give a
							// three-line template that ends in a newline.
							config.TemplateNew += parts[1] + Environment.NewLine;
							break;

						case "tem_assign":
							config.TemplateAssign += parts[1] + Environment.NewLine;
							break;

						case "tem_postpone":
							config.TemplatePostpone += parts[1] + Environment.NewLine;
							break;

						case "tem_investigate":
							config.TemplateInvestigate += parts[1] + Environment.NewLine;
							break;

						case "tem_resolve":
							config.TemplateResolve += parts[1] + Environment.NewLine;
							break;

						case "tem_verify":
							config.TemplateVerify += parts[1] + Environment.NewLine;
							break;

						case "tem_fail":
							config.TemplateFail += parts[1] + Environment.NewLine;
							break;

						case "tem_close":
							config.TemplateClose += parts[1] + Environment.NewLine;
							break;

						case "tem_append":
							config.TemplateAppend += parts[1] + Environment.NewLine;
							break;

						case "tem_modify":
							config.TemplateModify += parts[1] + Environment.NewLine;
							break;

						case "wf_allow_work":
							config.AllowWork = (parts[1] == "1") ? true : false;
							break;

						case "wf_when_to_close":
							// int.Parse throws on a non-numeric value, which ends the whole
							// configuration import.
							config.WhenToClose = int.Parse(parts[1]);
							break;

						case "wf_when_to_assign":
							switch(parts[1])
							{
								case "2":
									config.WhenToAssign = AssignmentOption.Overt;
									break;

								case "3":
									config.WhenToAssign = AssignmentOption.Transient;
									break;

								// Any value other than "2" or "3", including an unknown one, maps
								// to Mandatory.
								default:
									config.WhenToAssign = AssignmentOption.Mandatory;
									break;
							}
							break;

						case "wf_prompt_before_close":
							config.PromptBeforeClose = (parts[1] == "1") ? true : false;
							break;

						case "wf_allow_status_modification":
							config.AllowStatusModification = (parts[1] == "1");
							break;

						case "field":
							// The reader is handed over so the field block is read up to
							// "endfield". The loop then continues after that block.
							config.ProblemReportConfiguration.Fields.Add(ImportFieldDefinition(sr));
							break;

						case "custom_fields_version":
							break;

						case "email_notification_enabled":
							config.NotificationEnabled = (parts[1] == "1");
							break;

						case "assigner":
							config.Assigner = parts[1];
							break;

						case "closer":
							config.Closer = parts[1];
							break;

						case "email_subject":
							config.EmailSubject = parts[1];
							break;

						case "email_message":
							// Message lines are joined with no separator, unlike the templates.
							config.EmailMessage += parts[1];
							break;

						case "":
							break;

						// Any key not listed ends the import with a PrtrackerException that names
						// the line.
						default:
							string msg = string.Format("Unexpected setting in project configuration file \"{0}\"", cfgLine);
							throw new PrtrackerException(msg);
					}
					cfgLine = sr.ReadLine();
				}
				return config;
			}
			finally
			{
				if(sr != null)
					sr.Close();
			}
		}

		/// <summary>
		/// Reads one field block from the shared reader, trimming each line, until "endfield" or
		/// the end of the file. Keys not listed are skipped.
		/// </summary>
		private static Field ImportFieldDefinition(StreamReader sr)
		{
			Field field = new Field();
			SubchoiceGroup currentGroup = null;
			// ReadLine returns null at end of file, which ends a block that has no "endfield".
			string fieldLine = sr.ReadLine()?.Trim();
			Debug.Print(fieldLine);

			while(fieldLine != "endfield" && fieldLine != null)
			{
				string[] parts = fieldLine.Split('=');
				// A "type" line must come before "parent_field" and "parent_choice", because they
				// use the SubchoiceItems it creates. A "subchoices" line must follow a
				// "parent_choice" that sets currentGroup.
				switch(parts[0])
				{
					case "name":
						field.Name = parts[1];
						break;

					case "label":
						field.Label = parts[1];
						field.LabelPosition = "Left";
						break;

					case "type":
						// An unknown type name leaves Type unchanged.
						switch(parts[1])
						{
							case "Text":
								field.Type = FieldType.Text;
								field.Length = 40;
								break;

							case "Text Choice Restricted":
								field.Type = FieldType.TextChoice;
								field.Mode = "Restricted";
								field.Length = 40;
								field.Choices = new List<string>();
								break;

							case "Text Choice Unrestricted":
								field.Type = FieldType.TextChoice;
								field.Mode = "Unrestricted";
								field.Length = 40;
								field.Choices = new List<string>();
								break;

							case "Subchoice Restricted":
								field.Type = FieldType.Subchoice;
								field.Mode = "Restricted";
								field.Length = 40;
								field.SubchoiceItems = new SubchoiceItems();
								field.SubchoiceItems.SubchoiceGroups = new List<SubchoiceGroup>();
								break;

							case "Subchoice Unrestricted":
								field.Type = FieldType.Subchoice;
								field.Mode = "Unrestricted";
								field.Length = 40;
								field.SubchoiceItems = new SubchoiceItems();
								field.SubchoiceItems.SubchoiceGroups = new List<SubchoiceGroup>();
								break;

							case "Checkbox":
								field.Type = FieldType.CheckBox;
								// A check box clears the "Left" label position that a "label" line
								// set, if that line came first.
								field.LabelPosition = null;
								break;

							case "Number":
								field.Type = FieldType.Number;
								break;

							case "Date":
								field.Type = FieldType.Date;
								break;
						}
						break;

					case "default_value":
						if((parts[1] == "(none)") || (parts[1] == ""))
							field.DefaultValue = null;
						else
							field.DefaultValue = parts[1];
						break;

					case "choices":
						// Empty entries, such as the one after a trailing ';', are left out.
						string[] choices = parts[1].Split(';');
						field.Choices = new List<string>();
						foreach(string choice in choices)
						{
							if(choice != "")
								field.Choices.Add(choice);
						}
						break;

					case "transactions_enabled":
						field.TransactionsEnabledOptions.Text = parts[1];
						break;

					case "length":
						// Converts a character count to a width, so a length of 10 gives 10*7+7 =
						// 77.
						field.Width = (int.Parse(parts[1]) * 7) + 7;
						break;

					case "position":
						// The location depends on field.Type, so "type" must come before
						// "position" for a check box to be placed by the check box rule.
						field.Location = MakeFieldLocation(parts[1], field.Type);
						field.TabIndex = MakeTabIndex(parts[1]);
						break;

					case "entry_required":
						field.EntryRequired = (parts[1] == "1") ? true : false;
						break;

					case "index_for_sorting":
						break;

					case "deactivated":
						// "0" means active, and any other value marks the field inactive.
						field.IsActive = (parts[1] == "0" ? true : false);
						break;

					case "parent_field":
						field.SubchoiceItems.ParentFieldName = parts[1];
						break;

					case "parent_choice":
						currentGroup = new SubchoiceGroup();
						currentGroup.ParentChoice = parts[1];
						field.SubchoiceItems.SubchoiceGroups.Add(currentGroup);
						break;

					case "subchoices":
						currentGroup.Subchoices = new List<string>();
						string[] subchoices = parts[1].Split(';');
						foreach(string subchoice in subchoices)
						{
							if(subchoice != "")
								currentGroup.Subchoices.Add(subchoice);
						}
						break;
				}
				fieldLine = sr.ReadLine()?.Trim();
				Debug.Print(fieldLine);
			} // while not end of field definitions
			return field;
		}
		/// <summary>
		/// Maps a position code to screen coordinates. Codes "1" to "4" stack in the right column
		/// 26 apart, and rows "5" to "10" sit 26 apart from y 206, each with columns A to D.
		/// </summary>
		private static FieldLocation MakeFieldLocation(string position, FieldType fieldType)
		{
			int CENTER = 125;
			int RIGHT = 475;

			int RULE_3 = RIGHT;
			// With RULE_3 = 475, RULE_2 = 15 + 460/3 = 15 + 153 = 168, and RULE_1_2 = 168 + 153 =
			// 321.
			int RULE_2 = 15 + (RULE_3 - 15) / 3;
			int RULE_1_2 = RULE_2 + (RULE_3 - 15) / 3; 

			switch(position)
			{
				case "1" : return new FieldLocation(RIGHT,88);
				case "2" : return new FieldLocation(RIGHT,114);
				case "3" : return new FieldLocation(RIGHT,140);
				case "4" : return new FieldLocation(RIGHT,166);
				case "5A": 
					// A check box in column A starts at x 15 instead of CENTER. In column C it
					// uses RULE_1_2 (321) instead of RIGHT (475).
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 206); 
					else
						return new FieldLocation(CENTER, 206); 
				case "5B": return new FieldLocation(RULE_2, 206);
				case "5C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 206); 
					else
						return new FieldLocation(RIGHT, 206); 
				case "5D": return new FieldLocation(RULE_3, 206);
				case "6A": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 232); 
					else
						return new FieldLocation(CENTER, 232); 
				case "6B": return new FieldLocation(RULE_2, 232);
				case "6C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 232); 
					else
						return new FieldLocation(RIGHT, 232); 
				case "6D": return new FieldLocation(RULE_3, 232);
				case "7A": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 258); 
					else
						return new FieldLocation(CENTER, 258); 
				case "7B": return new FieldLocation(RULE_2, 258);
				case "7C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 258); 
					else
						return new FieldLocation(RIGHT, 258); 
				case "7D": return new FieldLocation(RULE_3, 258);
				case "8A": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 284); 
					else
						return new FieldLocation(CENTER, 284); 
				case "8B": return new FieldLocation(RULE_2, 284);
				case "8C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 284); 
					else
						return new FieldLocation(RIGHT, 284); 
				case "8D": return new FieldLocation(RULE_3, 284);
				case "9A": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 310); 
					else
						return new FieldLocation(CENTER, 310); 
				case "9B": return new FieldLocation(RULE_2, 310);
				case "9C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 310); 
					else
						return new FieldLocation(RIGHT, 310); 
				case "9D": return new FieldLocation(RULE_3, 310);
				case "10A": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(15, 336 ); 
					else
						return new FieldLocation(CENTER, 336 ); 
				case "10B": return new FieldLocation(RULE_2, 336);
				case "10C": 
					if(fieldType == FieldType.CheckBox)
						return new FieldLocation(RULE_1_2, 336); 
					else
						return new FieldLocation(RIGHT, 336); 
				case "10D": return new FieldLocation(RULE_3, 336);
				// An empty position gives no location. An unknown code asserts in debug builds and
				// also gives null.
				case "": return null;
			}
			Debug.Assert(false);
			return null;
		}

		/// <summary>
		/// Tab order follows reading order, from 9 for "1" up to 36 for "10D", with each row going
		/// A to D. An empty position gives 0.
		/// </summary>
		private static int MakeTabIndex(string position)
		{
			switch(position)
			{
				case "1" : return 9;
				case "2" : return 10;
				case "3" : return 11;
				case "4" : return 12;
				case "5A": return 13;
				case "5B": return 14;
				case "5C": return 15;
				case "5D": return 16;
				case "6A": return 17;
				case "6B": return 18; 
				case "6C": return 19;
				case "6D": return 20;
				case "7A": return 21;
				case "7B": return 22;
				case "7C": return 23;
				case "7D": return 24;
				case "8A": return 25;
				case "8B": return 26;
				case "8C": return 27;
				case "8D": return 28;
				case "9A": return 29;
				case "9B": return 30;
				case "9C": return 31;
				case "9D": return 32;
				case "10A": return 33;
				case "10B": return 34;
				case "10C": return 35;
				case "10D": return 36;
				case "" : return 0;
			}
			Debug.Assert(false);
			return 0;
		}

		/// <summary>
		/// Reads lines whose value after '=' is "username;privileges" into project users. Only
		/// users already in Program.Key are kept, and each takes its UserID from there, so imported
		/// users must be added to the key beforehand to appear here.
		/// </summary>
		private static List<ProjectUser> ImportProjectUsers(string userPrivilegesKeyPath)
		{
			ExManager.AddEventTag("Importing Project Users ...");
			List<ProjectUser> tempUserList = new List<ProjectUser>();
			ProjectUser newProjectUser;
			User newUser;

			string content = Key.ReadKeyFile(userPrivilegesKeyPath);
			content = content.Replace("\r", "");
			string[] settings = content.Split('\n');

			foreach(string setting in settings)
			{
				ExManager.AddEventTag("  setting: " + setting);
				// "EOF" and empty lines are skipped, but unlike Read5xxKeyFile, reading continues
				// after "EOF".
				if(setting != "EOF" && setting != "")
				{
					string[] values = setting.Split('=')[1].Split(';');
					newProjectUser = new ProjectUser();

					// Find username in key.
					newUser = Program.Key.GetUser(values[0]);
					if(newUser != null)
					{
						newProjectUser.UserID = newUser.UserID;
						newProjectUser.Privileges = new UserPrivileges();
						newProjectUser.Privileges.PrivilegesString = values[1];
						tempUserList.Add(newProjectUser);
					}
				}
			}
			return tempUserList;
		}
		
		/// <summary>
		/// Imports one selected project. A missing source file or folder surfaces as
		/// ImporteeProjectFileNotFound, and other exceptions pass to the caller.
		/// </summary>
		public static void Import5xxProject(string projectName, string projectFolder)
		{
			string msg;
			try
			{
				// The flag is cleared here and set by ImportAttachments, so the warning below
				// covers this project only.
				m_AnErrorOccured = false;
				ExManager.AddEventTag("Incorporate5xxProject: {0}", projectFolder);
				ProjectConfiguration config = ImportProjectConfiguration(projectFolder);

				// Import project users if privileges are restricted on this project.
				string privilegesKeyPath = string.Format(@"{0}\{1}\UserPrivileges.key", 
					m_ImporteeDatabaseFolder, projectFolder);
				// The presence of UserPrivileges.key alone turns on restricted access.
				if(System.IO.File.Exists(privilegesKeyPath))
				{
					config.RestrictUserAccess = true;
					config.Users = ImportProjectUsers(privilegesKeyPath);
				}

				string destPath = string.Format(@"{0}\{1}\ProjectConfiguration.xml", 
					Program.DatabaseFolder, projectFolder);
				Helper<ProjectConfiguration>.SaveToXmlFile(config, destPath);

				string srcMdbPath = string.Format(@"{0}\{1}\{1}.mdb", 
					m_ImporteeDatabaseFolder, projectFolder);
				string destMdbPath = string.Format(@"{0}\{1}\{1}.mdb", 
					Program.DatabaseFolder, projectFolder);
				// Overwrites any existing database with the same folder name.
				File.Copy(srcMdbPath, destMdbPath, true);

				ProjectDb tempDb = new ProjectDb(destMdbPath);
				tempDb.AdjustImportedProjectDesign(config);
				// Lets pending window messages be processed between the long steps.
				Application.DoEvents();
				tempDb.AdjustImportedAttachmentLinks();

				if(Program.IsClient())
				{
					// In client mode the configuration and database are uploaded before the
					// attachments are handled.
					CacheManager.UploadFile(projectFolder + @"\ProjectConfiguration.xml");
					CacheManager.UploadFile(projectFolder + @"\" + projectFolder + ".mdb");
				}

				Application.DoEvents();

				ImportAttachments(projectFolder);

				ProjectItem newProject = new ProjectItem();
				newProject.Folder = projectFolder;
				newProject.Name = projectName;
				// The project joins the key's list only after its files are in place, so a failure
				// above leaves the list unchanged.
				Program.Key.ProjectList.Add(newProject);

				DatabaseImporter.GenerateXmlFilesForImportedDatabase(projectFolder);

				// Attachment upload failures do not stop the import. They are logged and reported
				// here once, with the log path.
				if(m_AnErrorOccured)
				{
					msg = string.Format(Program.Text.MsgAnImportErrorOccurred, 
						projectName,
						ExManager.LogFilePath);
					UIMessageBox.Show(msg, Program.Text.AnImportErrorOccurred, 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
			catch(System.IO.FileNotFoundException)
			{
				throw new ImporteeProjectFileNotFound();
			}
			catch(DirectoryNotFoundException)
			{
				throw new ImporteeProjectFileNotFound();
			}
		}

		/// <summary>
		/// Generates Xml files for in an imported project database.
		/// </summary>
		/// <param name="projectFolder"></param>
		public static void GenerateXmlFilesForImportedDatabase(string projectFolder)
		{
			// In the two server modes, XML is requested for every number from 1 up to the last
			// one. In other modes the local interface makes any missing files.
			int lastPrNumber = 0;
			string reportList = string.Empty;

			// Gather a list of existing problem reports.
			switch(Program.ConnectionMode)
			{
				case ConnectionMode.WebClientServer:
					lastPrNumber = ((WebServiceInterface)Program.Server).GetLastPrNumber(projectFolder);
					reportList = GenerateProblemReportsList(lastPrNumber);
					// When lastPrNumber is 0 the list is empty and no request is sent.
					if(reportList != string.Empty)
						((WebServiceInterface)Program.Server).GetProblemReportsXml(reportList, projectFolder);
					break;

				case ConnectionMode.ClientServer:
					lastPrNumber = ((NetworkServiceInterface)Program.Server).GetLastPrNumber(projectFolder);
					reportList = GenerateProblemReportsList(lastPrNumber);
					if(reportList != string.Empty)
						((NetworkServiceInterface)Program.Server).GetProblemReportsXml(reportList, projectFolder);
					break;

				default:
					((PrtrackerInterface)Program.Server).MakeMissingProblemReportXmlFiles(projectFolder);
					break;
			}
		}

		/// <summary>
		/// A lastPrNumber of 3 gives "1;2;3;" with a trailing ';', and zero or less gives an empty
		/// string.
		/// </summary>
		private static string GenerateProblemReportsList(int lastPrNumber)
		{
				string result = string.Empty;
				for(int prNumber = 1; prNumber <= lastPrNumber; prNumber++)
					result += prNumber.ToString() + ';';
				return result;
		}

		/// <summary>
		/// Copies attachments from an existing Prtracker 5.x database to local or server database.
		/// </summary>
		public static void ImportAttachments(string projectFolder)
		{
			// Reads the Attachments table from the copy already placed in the current database
			// folder, then copies the files from the older folder.
			string importedMdbPath = string.Format(@"{0}\{1}\{1}.mdb", Program.DatabaseFolder, projectFolder);
			ProjectDb db = new ProjectDb(importedMdbPath);

			System.Data.DataTable files = 
				db.DoQuery("SELECT * FROM Attachments");

			foreach(System.Data.DataRow fileRow in files.Rows)
			{
				try
				{
					// The relative path {project}\Attachments\{PrNumber}\{Filename} is shared by
					// the source, the destination and the upload.
					string tempPath = string.Format(@"{0}\Attachments\{1}\{2}", 
						projectFolder, fileRow["PrNumber"], fileRow["Filename"]);
					string srcPath = m_ImporteeDatabaseFolder + @"\" + tempPath;
					string destPath = Program.DatabaseFolder + @"\" + tempPath;
					// Attachments listed in the table but missing on disk are skipped without
					// logging.
					if(File.Exists(srcPath))
					{
						string dirPath = string.Format(@"{0}\{1}\Attachments\{2}", 
							Program.DatabaseFolder, projectFolder, fileRow["PrNumber"]);
						Directory.CreateDirectory(dirPath);
						File.Copy(srcPath, destPath, true);

						if(Program.IsClient())
						{
							CacheManager.UploadFile(tempPath);
							// In client mode the local copy is removed once it is uploaded.
							File.Delete(destPath);
						}
					}
				}
				catch(CantUploadFileException ex)
				{
					// Only upload failures are caught per row; they are logged and flagged, and
					// the next row is tried. Any other exception ends the loop.
					string msg = Program.Text.ImportError + ": " + ex.Message;
					if(ex.InnerException != null)
						msg += " " + ex.InnerException.Message;
					ExManager.LogMessage(msg);
					m_AnErrorOccured = true;
				}
			}
		}
		/// <summary>
		/// Set by ImportAttachments and read at the end of Import5xxProject.
		/// </summary>
		private static bool m_AnErrorOccured = false;
	}
}
