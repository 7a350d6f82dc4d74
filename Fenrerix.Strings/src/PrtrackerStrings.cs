/*
 * Holds the application's user-visible text as private string fields of a partial class: window
 * captions, menu and button labels, status lines and message bodies. Each field is an instance
 * field with an inline initializer, so every new instance gets the full set, assigned in
 * declaration order before any constructor body runs. Because the fields are private, only members
 * of this class can read them. Many values carry composite-format placeholders such as {0} that a
 * formatting call fills in. Some use template tokens such as $N or $P, which only a text
 * replacement fills, and some carry ampersand access-key markers. A few values are built at run
 * time from Environment.NewLine, which is why System is imported.
 */
using System;


namespace Fenrerix
{
	
	public partial class PrtrackerStrings
	{
		/// <summary>
		/// The single placeholder {0} sits inside single quotes. Formatted with String.Format and
		/// the argument "A#B", the text becomes "The field name 'A#B' is invalid because it
		/// contains special characters." Any literal brace added to a string in this class must be
		/// written doubled, as {{ or }}, or composite formatting throws a FormatException.
		/// </summary>
		private String m_MsgInvalidFieldName = "The field name '{0}' is invalid because it contains special characters.";
		private String m_CantEditView = "Can't Edit View";
		/// <summary>
		/// Two placeholders are used: {0} is a leading block of text and {1} is the field name. The
		/// literal "\n\n" puts a blank line between them using bare line feeds, not
		/// Environment.NewLine. With "Open Items" and "Severity", the view text comes first, then a
		/// blank line, then the sentence naming 'Severity'.
		/// </summary>
		private String m_MsgInvalidView = "{0}\n\nThis view is not valid for this project because it uses the field '{1}' which is not defined for this project.";
		/// <summary>
		/// A longer sentence with a placeholder paired with a short title-case phrase, as here with
		/// m_FileDoesntExist on the next line, recurs throughout this class. The sentence carries
		/// the detail and the phrase reads as a heading, so changing one does not change the other.
		/// </summary>
		private String m_MsgFileDoesntExist = "The file '{0}' doesn't exist.";
		private String m_FileDoesntExist = "File Doesn't Exist";
		/// <summary>
		/// The trailing " ..." is part of the value, so any code comparing this text or measuring
		/// its width sees the space and three dots.
		/// </summary>
		private String m_SaveAttachmentAsWDot = "Save Attachment As ...";
		private String m_ImportError = "Import Error";
		private String m_AnImportErrorOccurred = "Import Error Occurred";
		/// <summary>
		/// In a regular C# string literal, \' is just an apostrophe. The first placeholder
		/// therefore renders with the same single quotes as the second. With "Alpha" and
		/// "import.log", the sentence names project 'Alpha' and log file 'import.log'.
		/// </summary>
		private String m_MsgAnImportErrorOccurred = "One or more imports error occured while importing project \'{0}\'. See the log file '{1}' for details.";
		private String m_CantDownloadFile = "Can Download File";
		/// <summary>
		/// Only {0} is substituted, and it appears once, inside single quotes. The rest of the long
		/// sentence is fixed text, so the dialog wording for this case can be changed here without
		/// touching the caller.
		/// </summary>
		private String m_MsgCantDownloadProjectConfigurationFile = "PR-Tracker was unable to download the project configuration file for project '{0}'. This may mean that the project was deleted manually. If so, delete the project using the PR-Tracker Manage Projects dialog.";
		private String m_CantRemoveWindowsLogin = "Can't Remove Windows Login";
		/// <summary>
		/// The account name fills {0}. The text has no second placeholder, so a formatting call
		/// needs only one argument, and any extra arguments are ignored.
		/// </summary>
		private String m_MsgCantRemoveWindowsLogin = "You are current logged in as '{0}' so you can't remove it from the list.";
		private String m_CantChangeSecuritySettings = "Can't Change Security Settings";
		private String m_MsgCantChangeSecuritySettings = "You can't change the security settings because PR-Tracker expects you to be logged in to Windows as '{0}'. You are logged in as '{1}'.";
		/// <summary>
		/// {0} is quoted and receives the attachment's name. The text itself carries no path
		/// separator, so whatever the caller passes is shown verbatim.
		/// </summary>
		private String m_MsgAttachmentNotFound = "The attached file '{0}' could not be found. It may have been deleted from the database.";
		private String m_AttachmentNotFound = "Attachment Not Found";
		/// <summary>
		/// The two placeholders sit inside literal square brackets. {0} is shown as the local value
		/// and {1} as the server value, so swapping the arguments swaps which side each is reported
		/// on.
		/// </summary>
		private String m_MsgVersionMismatch = "The version of PR-Tracker on this computer [{0}] doesn't match the version of PR-Tracker on the server [{1}]";
		private String m_Unlimited = "Unlimited";
		private String m_MsgSubscriptionLicenseRenew = "Your PR-Tracker subscription license has expired. You must renew you subscription to keep using PR-Tracker.";
		/// <summary>
		/// {0} is the remaining day count. With 7 the sentence reads "will expire in 7 days". The
		/// count is formatted with the current culture if passed as a number to String.Format.
		/// </summary>
		private String m_MsgSubscriptionLicenseAlert = "Your PR-Tracker subscription license will expire in {0} days. You must renew you subscription to keep using PR-Tracker.";
		/// <summary>
		/// {0} is the user count and {1} the end of the subscription. If a date value rather than a
		/// string is passed, String.Format renders it with the current culture's default date
		/// format.
		/// </summary>
		private String m_SubscriptionLicenseDescription = "{0} User Subscription until {1}";
		private String m_SupportMessage = "Support Message";
		/// <summary>
		/// Unlike m_MsgInvalidView, this text uses the literal "\r\n\r\n" for its blank line. {0}
		/// is unquoted and {1} follows "Can't find" on its own paragraph, so a full path fits there
		/// without wrapping inside a sentence.
		/// </summary>
		private String m_MsgCantFindProjectFolder = "The folder for project {0} does not exist.\r\n\r\nCan't find {1}";
		/// <summary>
		/// {0} is the project name in escaped single quotes. The sibling text m_MsgCantWorkOffline
		/// below covers the same situation without naming a project, so it needs no arguments.
		/// </summary>
		private String m_MsgCantOpenProjectOffline = "A file needed to work on project \'{0}\' offline has not yet been cached. You cannot work on this project offline unless you have previously opened this project while connected.";
		private String m_CantOpenProject = "Can't Open Project";
		private String m_MsgCantWorkOffline = "A file needed to work offline has not yet been cached. You can not work offline unless you have previously connected to the server and have previously opened the project you wish to work on.";
		private String m_CantWorkOffline = "Can't Work Offline";
		/// <summary>
		/// This value and the m_Configuration and m_DefaultConfiguration labels that follow contain
		/// no placeholders and can be used as-is.
		/// </summary>
		private String m_SelectProjectConfiguration = "Select a project configuration";
		private String m_Configuration = "Configuration";
		private String m_SameConfiguration = "Same configuration as project selected below";
		private String m_ExceptionCollectorConfiguration = "Exception collector configuration";
		private String m_DefaultConfiguration = "Default Configuration";
		private String m_DatabaseRepairComplete = "Database repair is complete";
		/// <summary>
		/// {0} receives whatever the caller names as the detail source, typically a file. With
		/// "repair.log" the sentence ends "See repair.log for details."
		/// </summary>
		private String m_DatabaseRepairCompletedWithErrors = "Database repair completed but with errors. See {0} for details.";
		private String m_MsgMustRunDbRepairFromServer = "You may only run the database repair utility from the PR-Tracker server. This computer is not the server.";
		private String m_MsgMustRunDbRepairWithSetupPrivilege = "You do not have Setup privilege. You may only run the database repair utility if you have Setup privilege.";
		private String m_XmlRegenerationFinished = "Xml regeneration is finished";
		private String m_DatabaseCompactionFinished = "Database compaction is finished";
		/// <summary>
		/// The backup naming rule (BACKUPnnn with the first free integer) is stated only in this
		/// text. No placeholder carries the actual file name, so the message cannot report which
		/// number was used.
		/// </summary>
		private String m_DatabaseRepairInfo = "Repair is accomplished by using the project .xml files to rebuild the .mdb file. But before the rebuild operation is performed a backup copy of the database will be made named BACKUPnnn.mdb where nnn is the first integer that results in a unique filename in the project directory.";
		private String m_RegenerateXmlInfo = "If you edit the .mdb file using Microsoft Access or any other application besides PR-Tracker your changes will not be redundantly stored in the .xml files. Choose this option to propagate the changes to the .xml files.";
		private String m_SelectAction = "Select Action";
		private String m_CompactingDatabase = "Compacting Database ...";
		/// <summary>
		/// The ".xml" extension is literal text after {0}, so the argument must be a base name
		/// without extension. "Alpha" gives "Making Alpha.xml", whereas "Alpha.xml" would give
		/// "Making Alpha.xml.xml".
		/// </summary>
		private String m_MakingXmlFile = "Making {0}.xml";
		private String m_RegenerateXmlFiles = "Regenerate Xml Files";
		private String m_SelectProject = "Select Project";
		/// <summary>
		/// {0} is the report number. With 42 the status text is "Adding problem report 42". There
		/// is no trailing punctuation, so progress updates can replace it in place.
		/// </summary>
		private String m_AddingProblemReport = "Adding problem report {0}";
		private String m_SelectSmallestNumber = "Please select the smallest number below which is greater than the largest problem report number.";
		private String m_DatabaseRepairUtility = "Database Repair Utility";
		private String m_CompactDatabase = "Compact Database";
		private String m_CompactProjectDatabase = "Compact Project Database";
		private String m_ApproximateDatabaseSize = "Approximate Database Size";
		private String m_RepairProjectDatabase = "Repair Project Database";
		private String m_RepairDatabase = "Repair Database";
		private String m_MsgPrtrackerLostConnection = "PR-Tracker has lost connection with the server. To reconnect do menu File | Connect.";
		private String m_NotConnected = "Not Connected";
		/// <summary>
		/// The text ends with a yes/no question, so it suits a prompt with Yes and No choices
		/// rather than a plain notice.
		/// </summary>
		private String m_MsgProjectConfigurationMismatch = "The configuration of the destination project doesn't match. Some data will not be copied. Do you still want to proceed?";
		/// <summary>
		/// This sentence and the two after it each take a single field name as {0}. Together they
		/// cover three kinds of mismatch between two projects: shorter field, different type, and
		/// missing field.
		/// </summary>
		private String m_DestinationFieldIsShorter = "The field '{0}' is shorter in the destination project";
		private String m_DestinationFieldIsWrongType = "The field '{0}' doesn't have the same type";
		private String m_DestinationFieldDoesntExist = "The field '{0}' doesn't exists in the destination project";
		private String m_IncompleteInput = "Incomplete Input";
		private String m_CantUpdatePrtrackerReports = "Can't Update PR-Tracker Reports";
		/// <summary>
		/// The "\r\n\r\n" before {0} leaves a blank line, so the argument can itself be a
		/// multi-line list of report file names.
		/// </summary>
		private String m_MsgCantUpdatePrtrackerReports = "One of more PR-Tracker reports (RPX files) could not be updated\r\n\r\n{0}";
		private String m_CantPrintProblemReport = "Can't Print Problem Report";
		private String m_MsgNoProblemReportSelected = "There is no problem report selected to print.";
		private String m_Abort = "Abort";
		private String m_About = "About";
		/// <summary>
		/// Under the Windows convention for menu and button text, the ampersand is not displayed:
		/// it marks the following letter as the access key, so this shows "About" with A as the
		/// key. A visible ampersand would have to be written as "&amp;&amp;".
		/// </summary>
		private String m_AboutWAmp = "&About";
		private String m_AccessDenied = "Access Denied";
		private String m_Active = "Active";
		private String m_Actual = "Actual";
		private String m_ActualInvestigationHours = "Actual Investigation Hours";
		private String m_ActualResolutionHours = "Actual Resolution Hours";
		private String m_ActualVerificationHours = "Actual Verification Hours";
		/// <summary>
		/// This value and m_AddCustomField on the next line share the access key A.
		/// m_AddCustomField only adds " ..." after the same word.
		/// </summary>
		private String m_Add = "&Add";
		private String m_AddCustomField = "&Add ...";
		private String m_Added = "Added";
		private String m_AddProject = "Add Project";
		private String m_AddProjectWAmp = "&Add Project";
		private String m_AddReport = "Add Report";
		private String m_AddReportWAmp = "&Add Report";
		private String m_Address = "Seldalix Company, P.O. Box 100, Sampletown XX 00000, United States";
		private String m_Address2 = "Seldalix, P.O. Box 100, Sampletown XX 00000";
		private String m_AddToQueryMenu = "Do you want to add this query to the Query menu?";
		private String m_AddToViewMenu = "Do you want to add this view to the View menu?";
		private String m_AddUsersToProject = "Add Users To Project";
		private String m_AddUsersWAmp = "&Add Users";
		private String m_AddUserWAmp = "&Add User";
		/// <summary>
		/// The value equals m_Add exactly. They are separate fields, so editing one label leaves
		/// the other unchanged.
		/// </summary>
		private String m_AddWAmp = "&Add";
		/// <summary>
		/// The access key here is u ("Adj&amp;ust"), while m_AdjustWAmp on the next line uses A.
		/// The two are therefore not interchangeable where keys must be distinct.
		/// </summary>
		private String m_Adjust = "Adj&ust";
		private String m_AdjustWAmp = "&Adjust";
		private String m_AdminContact = "&Administrator Contact";
		private String m_AdvancedConnectionOptions = "Advanced Connection Options";
		private String m_AdvancedWAmp = "&Advanced";
		/// <summary>
		/// The text begins with "K bytes." rather than a capitalised word. It reads as the unit for
		/// a number displayed just before it, and the rest is the explanation of that number.
		/// </summary>
		private String m_AlertWhenAttachSizeBig = "K bytes. Alert me before downloading or uploading attachment files with size greater than this";
		/// <summary>
		/// Access keys can fall mid-sentence. Here "&amp;modifying" makes m the key, and the
		/// following lines use A, b and w in the same way.
		/// </summary>
		private String m_AllowStatusRegressed = "Allow problem status to be regressed when &modifying a problem report";
		private String m_AllowUsersAccess = "Allow all PR-Tracker users access to this project";
		private String m_AllowWhenOrig = "&Allow PRs to be assigned when originated";
		private String m_AllowWorkWhenAssign = "Allow work on PRs &before assignment";
		/// <summary>
		/// "Al&amp;ways" puts the key on w. If this label is reworded, the ampersand must move with
		/// the intended letter or the key changes.
		/// </summary>
		private String m_AlwaysInSeparateStep = "Al&ways assign PRs in a separate step";
		private String m_AlwaysUseSettingsToConnect = "&Always use these settings to connect";
		private String m_Append = "Append";
		private String m_AppendToProblem = "Append To Problem";
		private String m_AppendWAmp = "App&end";
		private String m_APrtrackerClient = "A PR-Tracker Client";
		private String m_AscendingWAmp = "&Ascending";
		private String m_Assign = "Assign";
		private String m_AssignProblem = "Assign Problem";
		private String m_Assigned = "Assigned";
		private String m_AssignedTo = "Assigned To";
		private String m_AssignWAmp = "&Assign";
		private String m_AttachDoc = "Attach Document";
		private String m_AttachmentSizeAlert = "Attachment Size Alert";
		private String m_AutoCloseWhenResolve = "Automatically &close PRs when they are resolved";
		private String m_AutocloseWhenVerify = "Automatically close PRs when they are &verified";
		private String m_BackWAmp = "&Back";
		private String m_BeginOfList = "Beginning of List";
		private String m_BeginsWith = "begins with";
		private String m_BrowseWDot = "Browse...";
		private String m_Cancel = "Cancel";
		/// <summary>
		/// The exclamation mark is part of the displayed text. The ampersand makes C the access
		/// key, as in m_CloseButtonWAmp further down.
		/// </summary>
		private String m_CancelExclamation = "&Cancel!";
		private String m_CantAccessProject = "Can't Access Project";
		private String m_CantAddAttachment = "Can't Add Attachment";
		private String m_CantAddProject = "Cannot Add Project";
		private String m_CantAddReports = "Can't Add Reports";
		private String m_CantAttachInProtected = "You can't attach a document in the protected area";
		private String m_CantConfigureProject = "Can't Configure Project";
		private String m_CantCopyProblem = "Can't Copy Problem";
		private String m_CantCopyProblems = "Can't Copy Problems";
		private String m_CantDeactivateField = "Can't Deactivate Field";
		private String m_CantDeactivateTitleField = "This field cannot be deactivated";
		private String m_CantDeleteField = "Can't Delete Field";
		private String m_CantDeleteThisField = "This field cannot be deleted";
		/// <summary>
		/// The \' escape yields a plain apostrophe, so the text shows "Couldn't".
		/// </summary>
		private String m_CantFindHelpFile = "Couldn\'t find PR-Tracker help file.";
		private String m_CantFindLicenseTxt = "Can't find LICENSE.TXT file.";
		private String m_CantInstallDatabaseFile = "Can't Install Database File";
		private String m_CantOpenHelp = "Can't open help";
		private String m_CantReadFile = "Can't Read File";
		private String m_CantRemoveUser = "Can't remove user";
		private String m_CantRenameProject = "Can't Rename Project";
		/// <summary>
		/// Despite its name, the text speaks only of lacking SETUP privilege and never mentions
		/// restoring. This makes it fit any operation that needs that privilege.
		/// </summary>
		private String m_CantRestore = "You cannot perform this operation because you don\'t have SETUP privilege.";
		private String m_CantRestoreProject = "Cannot Restore Project";
		private String m_CantSaveEditedQuery = "Can't Save Edited Query";
		private String m_CantSaveQuery = "Can't Save Query";
		private String m_CantSaveView = "Can't Save View";
		private String m_CantSetDatabaseFolderPermissions = "Can't Set Database Folder Permissions";
		private String m_CantShareDatabaseFolder = "Can't Share Database Folder";
		private String m_CantStartHTMLGenerator = "Cannot start HTML Report Generator";
		private String m_CantStartDBRepair = "Cannot start Database Repair Utility";
		private String m_CantStartReport = "Cannot start RunReport";
		private String m_CantWriteFile = "Can't Write To File";
		private String m_CapAddSubtype = "Add Subtype";
		private String m_CapAddProblemType = "Add Problem Type";
		/// <summary>
		/// The text, including {0}, is identical to m_CopyProblemToAnotherProject. Both take the
		/// problem number, for example 42 giving "Copy Problem 42 To Another Project".
		/// </summary>
		private String m_CapCopyProblem = "Copy Problem {0} To Another Project";
		private String m_CapCopyProblems = "Copy All Problems In List To Another Project";
		private String m_CapMaxDetails = "Maximize Details";
		/// <summary>
		/// {0} is the project name. With "Alpha" the caption reads "Alpha: New Problem Report".
		/// </summary>
		private String m_CapNewPPRForm = "{0}: New Problem Report";
		/// <summary>
		/// The text references {0} and {2} but not {1}, so a String.Format call must pass at least
		/// three arguments or it throws a FormatException. With ("Alpha", "x", 42) the caption is
		/// "Alpha: Problem Report 42", and the middle argument is ignored.
		/// </summary>
		private String m_CapPRForm = "{0}: Problem Report {2}";
		/// <summary>
		/// {0} is the project name placed after "for". With "Alpha" the caption reads "User
		/// Privileges for Alpha".
		/// </summary>
		private String m_CapProjectPrivileges = "User Privileges for {0}";
		private String m_CapRestoreDetails = "Restore Details";
		private String m_ChangeParentField = "Change Parent Field";
		private String m_ChangeUserPrivilegesWAmp = "Change &User Privileges";
		private String m_ChangeUserPropertiesWAmp = "&Change User Properties";
		private String m_ChannelNumberWAmp = "&Channel Number";
		private String m_Checkbox = "Checkbox";
		private String m_CheckboxField = "Checkbox Field";
		private String m_Checked = "Checked";
		private String m_CheckingForUpdates = "Checking for updates ...";
		private String m_CheckReadEmail = "&Read email to check for incoming problem reports";
		private String m_ChoiceEditor = "Choice Editor";
		/// <summary>
		/// The sentence fixes the count at three in plain text. That matches the three connection
		/// descriptions m_ConnectThroughSharedFolder, m_ConnectThroughNetworkChannel and
		/// m_ConnectThroughWebService, so adding a fourth option means editing this sentence.
		/// </summary>
		private String m_ChooseConnectionOptions = "There are three ways for PR-Tracker clients to connect to the server.  Choose one or more of the connections options below.";
		private String m_ChooseReport = "Choose a report to add:";
		private String m_ClearStartupQueryQAmp = "&Clear Startup Query";
		private String m_ClearStartupViewQAmp = "&Clear Startup View";
		/// <summary>
		/// The literal "\r\n\r\n" splits the explanation into two paragraphs. The second paragraph
		/// mentions the Standalone option, whose label is m_Standalone.
		/// </summary>
		private String m_ClientServerInfo = "Before using PR-Tracker on this computer you must specify whether this computer will act as a PR-Tracker Client or the PR-Tracker Server.  The PR-Tracker Server hosts the PR-Tracker database and when PR-Tracker starts it connects to the database on the local machine. PR-Tracker clients connect to a database hosted on the PR-Tracker Server.\r\n\r\nIf you are the only one that will be using PR-Tracker or you just want a standalone installation for evaluation, choose the Standalone option.";
		private String m_ClientSetupOptions = "Client Setup Options";
		private String m_Close = "Close";
		private String m_CloseButtonWAmp = "&Close";
		private String m_Closed = "Closed";
		private String m_CloseProblem = "Close Problem";
		private String m_CloseWAmp = "&Close";
		private String m_CollectionWParen = "(collection)";
		private String m_Complete = "Complete";
		/// <summary>
		/// The example shows the condition grammar: rule letters combined with and, or, not and
		/// parentheses. The related errors are m_MsgInvalidConditionSyntax,
		/// m_MsgInvaidConditionToken, m_MsgRuleDefineNotInUse, m_MsgRuleInUseNotDefined and
		/// m_MsgUnbalanceParentheses.
		/// </summary>
		private String m_ConditionEg = "For Example: (A or B) and (not C)";
		private String m_ConditionWAmp = "&Condition";
		private String m_ConfigCurrentProject = "Configure Current Project";
		private String m_ConfigCurrentProjectWAmp = "&Configure Current Project";
		private String m_ConfigFileLocked = "Configuration File Is Locked";
		private String m_ConfigureProject = "Configure Project";
		private String m_ConfigurePrtracker = "Configure PR-Tracker";
		private String m_ConfigurePrtrackerServer = "Configure PR-Tracker Server";
		private String m_ConfigurePrtrackerServerNow = "I want to configure the server to accept connections now.";
		/// <summary>
		/// The last sentence of this text is word for word the value of m_RunPrtrackerNow. Editing
		/// one does not update the other.
		/// </summary>
		private String m_ConfigureServerInfo = "You are now ready to run PR-Tracker on this computer. However, in order for other computers to connect to the PR-Tracker database on this machine some more configuration is required.\r\n\r\nI want to start using PR-Tracker now. Remind me to configure this server to accept connections from PR-Tracker clients later.";
		private String m_ConfigureServerReminder = "You haven\'t yet configured the PR-Tracker Server to accept connections from PR-Tracker clients. Would you like to do that now?";
		private String m_ConfirmDeleteCustomField = "Are you sure you want to delete this field? All data associated with this field name will be destroyed and unrecoverable.";
		/// <summary>
		/// {0} is the report number, and the escaped \' marks are plain apostrophes. With 42 the
		/// question asks about deleting problem report 42.
		/// </summary>
		private String m_ConfirmDeletePR = "Are you sure you want to delete problem report {0}?  You won\'t be able to recover the information.";
		private String m_ConfirmProjectDelete = "Confirm Project Deletion";
		private String m_ConfirmOraganizationName = "Confirm Organization Name";
		private String m_Connect = "Connect";
		private String m_ConnectPrtracker = "Connect PR-Tracker";
		/// <summary>
		/// This label and m_ConnectFileServerMode share a dialog theme but use different access
		/// keys, t here and f in the next line. This keeps both reachable from the keyboard if
		/// shown together.
		/// </summary>
		private String m_ConnectClientServerMode = "Connect in clien&t-server mode";
		private String m_ConnectFileServerMode = "Connect in &file-server mode";
		private String m_ConnectionError = "Connection Error";
		private String m_ConnectNetworkClient = "Connect Network Client";
		private String m_ConnectNetworkClientWAmp = "&Connect Network Client";
		private String m_ConnectPRTrackerClient = "Connect PR-Tracker Client";
		private String m_ConnectThroughNetworkChannel = "Connect through a network channel over the network. This option works within a domain or with multiple domains that have a trusted relationship";
		private String m_ConnectThroughSharedFolder = "Connect directly to the database through a shared folder. This is the easiest option to configure but it has the lowest security and only supports Microsoft Access.";
		private String m_ConnectThroughWebService = "Connect through a web service over the internet or an intranet. To use this option you must also configure connection through a network channel.";
		private String m_ConnectWebClient = "Connect Web Client";
		private String m_ConnectWebClientWAmp = "&Connect Web Client";
		private String m_ConnectWAmp = "&Connect";
		private String m_ConnectWologinAndPassword = "Co&nnect without using login name and password";
		/// <summary>
		/// The value is built when the instance is created by adding Environment.NewLine twice,
		/// which leaves a blank line after the capitalised notice. On Windows that is "\r\n\r\n".
		/// </summary>
		private String m_ContactInfoForNotProvided = "YOUR COMPANY HAS NOT SUPPLIED THIS INFORMATION YET" + Environment.NewLine + Environment.NewLine + "To enter contact information for company PR-Tracker administrators, do menu Setup | Administrator Contact.";
		private String m_Contains = "contains";
		private String m_Contents = "&Contents";
		private String m_Copy = "Copy";
		/// <summary>
		/// {0} is the destination project. With "Beta" the status text reads "Copying Problems To
		/// Beta".
		/// </summary>
		private String m_CopyingProblemToProject = "Copying Problems To {0}";
		private String m_CopyingStatus = "Copying problem reports {0}";
		private String m_CopyNotes = "NOTE: The project being copied to should have the same or a similar configuration to the project being copied from.";
		private String m_CopyProblem = "Copy Problem";
		private String m_CopyProblems = "Copy Problems";
		private String m_CopyAllProblems = "Copy All Problems in List to Another Project";
		private String m_CopyProblemsToAnotherProject = "Copy Problems to Another Project";
		private String m_CopyProblemToAnotherProject = "Copy Problem {0} To Another Project";
		private String m_CopyProblemsToProject = "Copy Problems To Project";
		private String m_CopyProblemsToProjectWDot = "Copy Problems To Project ...";
		private String m_CopyProblemToProjectWDot = "Copy Problem To Project ...";
		private String m_CopyRight = "(C) Copyright 1994-2009, Teldevo Corporation. All rights reserved.";
		/// <summary>
		/// This describes the $N token, and m_CopyTemplateProject on the next line describes $P.
		/// These are the same tokens used by m_TextToCopy. They are plain text, not format
		/// placeholders, so only a string replacement fills them.
		/// </summary>
		private String m_CopyTemplatePRNumber = "$N = PR Number";
		private String m_CopyTemplateProject = "$P = Project Name";
		private String m_CopyWAmp = "&Copy";
		private String m_CreateNewPR = "Create New Problem Report";
		private String m_CreateNewProject = "Created New Project";
		/// <summary>
		/// String.Format treats only braces as special, so the brackets and dollar sign in this
		/// token pass through any formatting call unchanged.
		/// </summary>
		private String m_CurrentUserWBrackets = "[$CurrentUser]";
		private String m_CurrentView = "Current View";
		private String m_CustomFields = "Problem Report Fields";
		private String m_Cut = "Cut";
		private String m_CutWAmp = "Cu&t";
		private String m_Database = "Database";
		private String m_DatabaseFolder = "&Database Folder";
		private String m_DatabaseFolderIsBlank = "The database folder is blank.";
		private String m_DatabaseLocation = "PR-Tracker Database Location";
		/// <summary>
		/// No placeholder: the folder itself is entered separately. m_DatabaseFolderIsBlank and
		/// m_EnterSubDir cover the empty-entry case.
		/// </summary>
		private String m_DatabaseLocationInfo = "Please specify the folder that will be used to host the PR-Tracker database files.";
		private String m_DatabaseNote = "Since SQL Server is not installed on this computer, Access 2000 is your only option";
		private String m_DatabaseNoteSQL = "NOTE: The database provider may only be changed if you have opened PR-Tracker on the server. You have opened PR-Tracker from a client workstation.";
		private String m_DataEntryError = "Data Entry Error";
		private String m_Date = "Date";
		private String m_DateField = "Date Field";
		private String m_Deactivate = "Dea&ctivate";
		/// <summary>
		/// Environment.NewLine is followed by a run of spaces, so the second line starts indented
		/// to sit under the text after "Deactivate:". Changing the prefix word would change the
		/// indent needed.
		/// </summary>
		private String m_DeactivateCustomFieldNotes = "Deactivate: Field data will remain in the database but will no longer be used by PR-Tracker.  Deativated fields may be reactivated" + Environment.NewLine + "                  at a later time.";
		/// <summary>
		/// The same parenthesised text is quoted inside m_MsgCreateProblemListTemplate. If this
		/// label is reworded, that message's instructions no longer match what the user sees.
		/// </summary>
		private String m_DefaultViewInHtml = "(default view)";
		private String m_DbRepair = "&Database Repair Utility";
		private String m_DefaultUserPrivilegeNote = "When a user installs PR-Tracker, they will have the default privileges listed below until the privileges are modified by someone with Setup privilege.";
		/// <summary>
		/// The text documents a day offset relative to today: 0 means today, -1 yesterday and +1
		/// tomorrow, so +7 would mean one week ahead. It is descriptive text only and does not
		/// parse anything.
		/// </summary>
		private String m_DefaultDateDescriptionAttribute = "Default Date: 0=Today, -1=Yesterday, +1=Tomorrow, etc";
		private String m_DefaultView = "Default View";
		private String m_Delete = "&Delete";
		private String m_DeleteAttachment = "Delete Attachment";
		private String m_DeleteAttachments = "Delete Attachments";
		private String m_DeleteAttachmentsAndHyperlinks = "Delete Attachments and Hyperlinks";
		private String m_DeleteCustomFieldNotes = "Delete: Field data will be erased from the database. You will not be able to restore it.";
		private String m_DeleteField = "Delete Field";
		private String m_DeleteProblemReport = "Delete Problem Report";
		private String m_DeleteProblem = "Delete Problem";
		private String m_DeleteProject = "Delete Project";
		private String m_DeleteQueryWAmp = "&Delete Query";
		private String m_DeleteReportWAmp = "&Delete Report";
		private String m_DeleteView = "Delete View";
		private String m_DeleteViewWAmp = "&Delete View";
		/// <summary>
		/// This value uses "..." with no space, while m_DesignWDot on the next lines uses " ..."
		/// with a space. The two ellipsis styles are kept as written.
		/// </summary>
		private String m_DeleteWDot = "Delete...";
		private String m_DescendingWAmp = "De&scending";
		private String m_DesignWDot = "&Design ...";
		private String m_DescFLabel = "Description";
		/// <summary>
		/// This value and m_Details-style captions such as m_CapMaxDetails and m_CapRestoreDetails
		/// are separate fields, so their wording can differ independently.
		/// </summary>
		private String m_Details = "Details";
		private String m_DidNotSpecifyAssigner = "You did not specify the person responsible for assigning problems.";
		private String m_DidNotSpecifycLOSER = "You did not specify the person responsible for closing problems.";
		private String m_DirDoesntExistCantAccess = "Can't access files for this project. The project folder may not exist.";
		private String m_DirToSaveTextFiles = "Folder where html files should be saved";
		private String m_DisplayAttachment = "Display Attachment";
		private String m_DomainOrComputerName = "&Domain or Computer Name";
		private String m_DontHavePrivilegeForThisOp = "You don\'t have privilege for this operation.";
		private String m_DontRestrictUserName = "Don\'t restrict use of usernames";
		private String m_DontSendWAmd = "&Don\'t Send";
		private String m_DontShowDialogAtStartup = "&Don\'t show this dialog at startup";
		private String m_DontWarnMeAgain = "Don't warn me again";
		private String m_DoesntContain = "doesn't contain";
		private String m_DoQuery = "Do Query";
		private String m_DownWAmp = "&Down";
		private String m_EditHyperlink = "Edit Hyperlink";
		/// <summary>
		/// The trailing space matters when this text is combined with m_Mode's "{0}{1}". With "Edit
		/// Mode: " and "Query" as arguments, m_Mode yields "Edit Mode: Query". Without the space
		/// the words would run together.
		/// </summary>
		private String m_EditMode = "Edit Mode: ";
		private String m_EditQuery = "Edit Query";
		private String m_EditView = "Edit View";
		private String m_EditQueryWAmp = "&Edit Query";
		private String m_EditViewWAmp = "&Edit View";
		private String m_EditWAmp = "&Edit";
		private String m_Email = "Email";
		private String m_EmailAddress = "&Email Address";
		private String m_EmailAddressList = "Email Address List";
		private String m_EmailHost = "Email &Host";
		private String m_EmailMessage = "Email Message";
		private String m_EmailNotification = "&Email Notification";
		private String m_EmailNotificationSetup = "Email Notification Setup";
		private String m_EmailNotyetInstall = "Email Notifier has not yet been installed. See Help";
		private String m_EmailPassword = "Password";
		private String m_EmailProfile = "MAPI Profile";
		private String m_EmailSubject = "Email Subject";
		private String m_EmailSystemType = "Email System Type";
		/// <summary>
		/// A fixed sentence with no placeholder. It applies whatever search field was left empty.
		/// </summary>
		private String m_EmptySearchText = "You must enter search text to use this function";
		private String m_EndDate = "&End Date";
		private String m_EndOfList = "End of List";
		private String m_EnterComputerDatabaseServer = "Please enter the name of the computer acting as the PR-Tracker server.";
		private String m_EnterDatabaseFolder = "Please enter the path to the folder containing the PR-Tracker database.";
		private String m_EnterPRNumber = "Enter problem number";
		private String m_EnterProblemType = "Enter problem type";
		private String m_EnterNewProjectName = "Enter new project name";
		private String m_EnterProjectName = "You must enter a Project Name.";
		private String m_EnterProjectFolder = "You must enter a Project Folder.";
		private String m_EnterPRTrackerUsername = "Please enter your PR-Tracker username.";
		private String m_EnterResolver = "You must enter a Resolver.";
		private String m_EnterSubDir = "You must enter a database folder.";
		private String m_EnterSubtype = "Enter Subtype";
		private String m_EnterVerifier = "You must enter a Verifier.";
		/// <summary>
		/// The name says enumerated while the values say "Numbered". The displayed text is what
		/// users see, and this field and the next two all use the "Numbered" wording.
		/// </summary>
		private String m_NumberedChoiceEditor = "Numbered Choices Editor";
		private String m_EnumeratedChoice = "Numbered Choice";
		private String m_EnumeratedChoiceField = "Numbered Choice Field";
		private String m_Choices = "Choices";
		private String m_Equals = "equals";
		private String m_Error = "Error";
		/// <summary>
		/// The value ends with a literal "\n", so any detail appended after it starts on a new
		/// line.
		/// </summary>
		private String m_ErrorOccurredWhilePrinting = "Error occured while printing.\n";
		private String m_ErrorPrinting = "Error printing";
		private String m_ErrorSaveAttachment = "Error Saving Attachment";
		private String m_Estimated = "Estimated";
		private String m_EstimatedInvestigationHours = "Estimated Investigation Hours";
		private String m_EstimatedResolutionHours = "Estimated Resolution Hours";
		private String m_EstimatedVerificationHours = "Estimated Verification Hours";
		/// <summary>
		/// {0} is a month count. With 3 the text is "3 Month Evaluation License".
		/// m_MsgEvaluationLicense uses the same count in sentence form.
		/// </summary>
		private String m_EvaluationLicense = "{0} Month Evaluation License";
		private String m_Exit = "Exit";
		private String m_ExportToExcel = "Export To Excel";
		private String m_ExportToHTML = "Export to HTML";
		private String m_ExportToPDF = "Export to PDF";
		private String m_ExportToTXT = "Export to TXT";
		private String m_ExportToRTF = "Export to RTF";
		private String m_ExportToXLS = "Export to XLS";
		private String m_ExtendedSMTP = "Extended SMTP";
		private String m_Fail = "Fail";
		private String m_Failed = "Failed";
		private String m_FailProblem = "Fail Problem";
		private String m_FailWAmp = "&Fail";
		private String m_Fax = "Fax 555-0101";
		private String m_Fields = "Fields";
		private String m_FieldNameWoAmp = "Field Name";
		private String m_FieldsInListWAmp = "&Fields in problem list";
		private String m_FieldsNotInListWAmp = "Fields &not in problem list";
		private String m_FieldValueChoices = "Field Value Choices";
		private String m_FileWAmp = "&File";
		/// <summary>
		/// This and the next two status texts end with a period except this one. Each is a fixed
		/// completion notice with no placeholder.
		/// </summary>
		private String m_FinishGenerateHtmlFiles = "Finish generating HTML files";
		private String m_FinishMakingProblemListTemplateHTML = "Finish making problem list template HTML file.";
		private String m_FinishMakingProblemReportHtml = "Finish making problem report html files.";
		private String m_Folder = "Folder";
		private String m_FolderContainingPrtrackerAsmx = "Folder containing prtracker.asmx";
		private String m_FontSettings = "Font Settings";
		private String m_From = "From";
		private String m_GenerateHTMLFiles = "&Generate HTML Files";
		private String m_GotoExclamation = "&Goto!";
		private String m_GotoProblem = "Goto Problem";
		private String m_GotoProblemReport = "Goto Problem Report";
		private String m_GotoProblemWDot = "&Goto Problem...";
		private String m_GreaterThan = "greater than";
		private String m_GreaterOrEqual = "greater or equal";
		private String m_GroupBy = "Show group by panel on problem list";
		/// <summary>
		/// The prompt has no placeholder. It is paired with m_GroupBy, the option text that
		/// controls showing the panel where this prompt appears.
		/// </summary>
		private String m_GroupByPrompt = "Drag a column header here to group by that column.";
		private String m_HelpWAmp = "&Help";
		private String m_HideAssignedToLabel = "Hide Assigned To label";
		private String m_HideHoursField = "Hide Hours Fields";
		private String m_HideOriginatorField = "Hide Originator Field";
		private String m_HTMLReportGenerator = "HTML Report Generator";
		private String m_HTMLReportGeneratorWAmp = "&HTML Report Generator";
		private String m_Hours = "Hours";
		private String m_Import = "Import";
		private String m_ImportComplete = "Import Complete";
		private String m_ImportDatabase = "Import Database";
		private String m_ImportFailed = "Import Failed";
		private String m_ImportInformation = "This import utility only imports PR-Tracker project that are in in Access format.  If any of your projects are using SQL Server, convert them to Access first using PR-Tracker 5.xx";
		private String m_ImportingWDots = "Importing ...";
		private String m_ImportPrtracker5xxDatabase = "Import PR-Tracker 5.xx Database";
		private String m_Ignore = "Ignore";
		private String m_IncommingPort = "Incomming Port";
		private String m_InputError = "Input Error";
		private String m_InsertHyperLink = "Insert Hyperlink";
		private String m_InstallEmail = "&Install Email Notifier to run on this computer";
		private String m_InstallEmailNotifier = "Install Email Notifier";
		private String m_InternetAspAddress = "&Internet Address of prtracker.asmx";
		private String m_InvalidCommandLineOption = "Invalid Command Line Option";
		private String m_InvalidDatabaseFolder = "Invalid Database Folder";
		private String m_InvalidEditOperation = "Invalid Edit Operation";
		private String m_InvalidFieldDefinition = "Invalid Field Definition";
		private String m_InvalidInput = "Invalid Input";
		private String m_InvalidLicense = "Invalid License Code";
		private String m_InvalidProperty = "Invalid Property";
		private String m_InvalidQuery = "Invalid Query";
		private String m_InvalidQueryName = "Invalid Query Name";
		private String m_InvalidRegistration = "Invalid Registration Number";
		/// <summary>
		/// {0} is the registration number as entered. With "12345" the text reads "12345 is not a
		/// valid registration number for this computer."
		/// </summary>
		private String m_InvalidRegistrationMsg = "{0} is not a valid registration number for this computer.";
		private String m_InvalidSelection = "Invalid Selection";
		private String m_InvalidTemplate = "Invalid Template";
		private String m_Invert = "&Invert Status Selections";
		private String m_Investigate = "Investigate";
		private String m_Investigated = "Investigated";
		private String m_InvestigateProblem = "Investigate Problem";
		private String m_InvestigateWAmp = "&Investigate";
		private String m_InvestigationWAmp = "&Investigation";
		private String m_Investigator = "Investigator";
		/// <summary>
		/// This is one of the lowercase comparison labels, alongside "begins with", "contains",
		/// "doesn't contain", "equals", "greater than", "greater or equal", "less than", "less or
		/// equal" and "not equal". The lowercase form is kept consistently across all of them.
		/// </summary>
		private String m_IsNull = "is null";
		private String m_Label = "Label";
		/// <summary>
		/// {0} is the licensed user count and {1} the selected count. With 5 and 6 the sentence
		/// reads "licensed for up to 5 users.  6 users have been selected." The double space after
		/// the period is part of the value.
		/// </summary>
		private String m_LabelLicense = "This software is licensed for up to {0} users.  {1} users have been selected.";
		private String m_lblTextPrepended = "Text prepended to problem report when copied";
		private String m_LessThan = "less than";
		private String m_LessOrEqual = "less or equal";
		private String m_License = "&License";
		private String m_LicenseCode = "&License Code";
		private String m_LicenseDescription = "License Description";
		private String m_LicenseSetup = "License Setup";
		private String m_LicenseViolation = "License Violation";
		private String m_LinkText = "&Link Text";
		private String m_ListAccessProjects = "List only projects I have access to";
		private String m_ListAllProblems = "List All Problems";
		private String m_ListAllProblemsWAmp = "&List All Problems";
		private String m_ListAllProjects = "List all projects";
		private String m_ListAllTransactions = "List All Transactions";
		private String m_ListAllUsers = "List All Users";
		private String m_ListEmailAddresses = "&List Email Addresses";
		private String m_ListReportsInMenu = "List of reports in Reports menu";
		private String m_LoadReportDesigner = "Load Report Designer";
		private String m_LoginNameWAmp = "&Login Name";
		private String m_LoginOptions = "Login Options";
		private String m_MakeProblemListTemplate = "Make Problem List Template";
		private String m_MakeProblemListTemplateWDot = "Make Problem List Template...";
		private String m_MakeQuery = "Make Query";
		private String m_MakeTemplate = "&Make Template";
		private String m_MakeThisStartupQuery = "&Make this the startup query";
		private String m_MakeThisStartupView = "&Make this the startup view";
		private String m_MakeView = "Make View";
		private String m_ManageCache = "Manage Cache";
		private String m_ManageProjects = "Manage Projects";
		private String m_ManageProjectsWAmp = "&Manage Projects";
		private String m_ManageProjectUsers = "User Access";
		private String m_ManageQueries = "Manage Queries";
		private String m_ManageQueriesWAmp = "&Manage Queries";
		private String m_ManageReports = "Manage Reports";
		private String m_ManageReportsWAmp = "&Manage Reports";
		private String m_ManageViews = "Manage Views";
		private String m_ManageViewsWAmp = "&Manage Views";
		private String m_ManageUsers = "Manage &Users";
		private String m_ManageUsersWoAmp = "Manage Users";
		private String m_MAPI = "MAPI";
		/// <summary>
		/// Like m_AlertWhenAttachSizeBig, the text begins with its unit ("M bytes.") and reads as
		/// following a number. The access key is x, in "Ma&amp;ximum".
		/// </summary>
		private String m_MaxAttach = "M bytes.  Ma&ximum size of attachments\' cache";
		private String m_Memo = "Memo";
		private String m_MemoField = "Memo Field";
		private String m_MinutesOfIdleTime = "&Minutes of idle time between automatic updates";
		private String m_ModDateFLabel = "Modification Date";
		/// <summary>
		/// The value is two placeholders with nothing between them, so the caller supplies any
		/// separator. m_EditMode supplies one through its trailing space.
		/// </summary>
		private String m_Mode = "{0}{1}";
		private String m_Modify = "Modify";
		private String m_ModifyCustomField = "&Modify ...";
		private String m_Modified = "Modified";
		private String m_ModifyField = "Modify Field";
		private String m_ModifyProblem = "Modify Problem";
		private String m_ModifyWAmp = "&Modify";
		private String m_MoveDown = "Move &Down";
		private String m_MoveQueryDownWAmp = "Move Query Dow&n";
		private String m_MoveQueryUpWAmp = "Move Query &Up";
		private String m_MoveReportDownWAmp = "&Move Report Down";
		private String m_MoveReportUpWAmp = "Move Report &Up";
		private String m_MoveUp = "Move &Up";
		private String m_MoveViewDownWAmp = "Move View Dow&n";
		private String m_MoveViewUpWAmp = "Move View &Up";
		private String m_Msg4xxLicense = "Your license is for an earlier version of PR-Tracker [4.xx].  You must upgrade your license.";
		private String m_Msg5xxLicense = "Your license is for an earlier version of PR-Tracker [5.xx].  You must upgrade your license.";
		/// <summary>
		/// {0} is the query-menu limit. With 10 the text reads "You have already added 10 queries
		/// to the query menu. That is the limit".
		/// </summary>
		private String m_MsgAddingOverMaxQuery = "You have already added {0} queries to the query menu. That is the limit";
		private String m_MsgAllUsersInProject = "All PR-Trackers users have already been added to the project";
		private String m_MsgAlreadyAConfiguredUser = "{0} is already a configured user";
		private String m_MsgAskToClose = "Do you want to close the PR?";
		private String m_MsgAtLeast1Field = "There must be at least one field in the problem list.";
		private String m_MsgAttachmentAlreadyExists = "An attachment with name {0} already exists. Do you want to link to the same attachment?";
		private String m_MsgAttachmentFileNotFound = "The attachment file \"{0}\" was not found.";
		/// <summary>
		/// {0} is the file name and {1} the size in kilobytes, with no space before "Kbytes". With
		/// "log.txt" and 2048 it reads "log.txt has a size of 2048Kbytes." The download variant on
		/// the next line has the same shape.
		/// </summary>
		private String m_MsgAttachmentSizeAlertUpload = "{0} has a size of {1}Kbytes.  Are you sure you want to upload it?";
		private String m_MsgAttachmentSizeAlertDownload = "{0} has a size of {1}Kbytes.  Are you sure you want to download it?";
		private String m_MsgAttemptToPirateLicense = "{0} attempted to enter multiple invalid license codes.";
		private String m_MsgCantInsertHyperlinkInProtectedArea = "You can't insert hyperlinks into protected text.";
		/// <summary>
		/// {0} is the maximum report count. With 500 the second sentence reads "This project
		/// already has 500 problems which is the maximum number allowed."
		/// </summary>
		private String m_MsgCantAddNewWhenLimitReached = "Cannot add the new problem report to the database.  This project already has {0} problems which is the maximum number allowed.";
		private String m_MsgCantAttachFolder = "You can't attach a folder to a problem report";
		private String m_MsgCantConfigureProject = "You can't configure the project because you don't have setup privilege.";
		private String m_MsgCantConnectTheServer = "PR-Tracker can't connect to the server.";
		private String m_MsgCantCreateDir = "PR-Tracker was unable to create a project folder";
		private String m_MsgCantDelete = "You cannot delete it.";
		private String m_MsgCantDeleteCurrentProject = "You cannot delete the current project";
		private String m_MsgCantDeleteReferenceField = "You cannot delete this field because it is referenced by a subchoice field.";
		/// <summary>
		/// {0} names the standard field. With "Title" the text reads "You cannot delete Title
		/// because it is a standard field."
		/// </summary>
		private String m_MsgCantDeleteStandardField = "You cannot delete {0} because it is a standard field.";
		private String m_MsgCantDeleteHoursFields = "You can't delete the hours fields because they are required by the work remaining reports. You can hide the fields by using the Options menu above.";
		/// <summary>
		/// The "{0}" literal joined into the middle stays a normal placeholder after concatenation.
		/// Because Environment.NewLine is a property, the whole value is computed at run time for
		/// each instance, not as a compile-time constant.
		/// </summary>
		private String m_MsgCantDeleteUserPrivilegeKeyFile = "PR-Tracker was unable to update/delete user privileges. " + "{0}" + Environment.NewLine + Environment.NewLine + "Try deleting this file manually.";
		private String m_MsgCantDownloadFile = "PR-Tracker couldn\'t download file \"{0}\"";
		/// <summary>
		/// {0} is the database file name, unquoted. The escaped apostrophe renders as "can't".
		/// </summary>
		private String m_MsgCantInstallDatabaseFile = "The database file {0} can\'t be installed because it already exists.";
		private String m_MsgCantInstallOverExistingDatabase = "There is already a database in the selected folder. PR-Tracker won\'t install database files over an existing database.";
		private String m_MsgCantModifyInactiveField = "You can\'t modify an inative field";
		private String m_MsgCantOpenFileServerModeinSQLFormat = "You can\'t open a project configured to use SQL Server when connecting in file-server mode.";
		private String m_MsgCantOpenHelpbcNoIE4 = "Can\'t open PR-Tracker help. This error is probably occuring because Internet Explorer 4.0 or above is not installed.  To fix the problem install IE and then reinstall PR-Tracker.";
		private String m_MsgCantOverrideCacheFolder = "Can\'t override cache folder on a PR-Tracker server.";
		private String m_MsgCantOverrideSettings = "Can\'t override settings on a PR-Tracker server.";
		private String m_MsgCantPerformNoSetupPrivilege = "You can't perform this operation. You don\'t have Setup privilege.";
		private String m_MsgCantPreviewReport = "You can't preview the report.  Please fix the report and try again.";
		private String m_MsgCantRemoveFromUserList = "You can't remove yourself from the user list";
		private String m_MsgCantRename = "You cannot rename it.";
		private String m_MsgCantRestoreProject = "Cannot restore project because file {0} does not exist.";
		private String m_MsgCantSetDatabaseFolderPermissions = "PR-Tracker was unable to set permmisions on the database folder {0}. You will have to do this yourself. If you need help contact PR-Tracker technical support.";
		/// <summary>
		/// {0} receives the sharing error, shown inside parentheses. With 5 the text reads
		/// "(sharing error 5)". The number is shown as given, with no lookup of its meaning.
		/// </summary>
		private String m_MsgCantShareDatabaseFolder = "PR-Tracker was unable to share your database folder (sharing error {0}). Please contact PR-Tracker technical support for assistance.";
		private String m_MsgChangeParentField = "WARNING: If you change the Parent Field you will lose all previous defined subchoice settings.  Are you sure you want to do this?";
		/// <summary>
		/// The \" escapes put double quotes around {0}. With "abc" the message reads "abc" is not a
		/// numeric value, quotes included.
		/// </summary>
		private String m_MsgCheckNumberValue = "\"{0}\" is not a numeric value";
		private String m_MsgCheckRestrictedChoiceValue = "\"{0}\" is not a valid value for {1}";
		private String m_MsgCheckSectionedNumberValue = "\"{0}\" is not a valid sectioned number.";
		/// <summary>
		/// {0} is the entered value and {1} the field. The text ends in a question, unlike
		/// m_MsgCheckRestrictedChoiceValue just above, which states the value is invalid outright.
		/// </summary>
		private String m_MsgCheckUnrestrictedChoiceValue = "\"{0}\" is not in the list of choices for {1}. Is it OK?";
		private String m_MsgChoiceAlreadyInList = "\"{0}\" is already in the list of choices.";
		private String m_MsgConditionBlank = "The Condition field may not be blank. A default Condition has been created for you.";
		/// <summary>
		/// {0} is the folder. Two Environment.NewLine values leave a blank line before the yes/no
		/// question.
		/// </summary>
		private String m_MsgConfirmCreateDir = "The folder {0} does not exist." + Environment.NewLine + Environment.NewLine + "Do you want to create it?";
		private String m_MsgConfirmDeleteAttachment = "Are you sure you want to delete this attachment?";
		private String m_MsgConfirmDeleteAttachments = "Selected text includes one or more attachments.  Are you sure you want to delete them?";
		private String m_MsgConfirmDeleteAttachmentsAndHyperlinks = "Selected text includes one or more attachments or hyperlinks.  Are you sure you want to delete them?";
		private String m_MsgConfirmDeleteProject = "Are you sure you want to delete project \"{0}\"?";
		/// <summary>
		/// {0} is the organization name in double quotes. The text warns that the choice cannot be
		/// changed later, matching the m_ConfirmOraganizationName caption.
		/// </summary>
		private String m_MsgConfirmOrganizationName = "Is your organization name \"{0}\"? You won't be able to change it later.";
		private String m_MsgConfirmOverrideResveration = "Are you sure you want to override the other reservation?  One of you will lose your work.";
		/// <summary>
		/// The warning and the question are separated by a blank line built from
		/// Environment.NewLine, so the value differs slightly between platforms with different line
		/// endings.
		/// </summary>
		private String m_MsgConfirmShortenFieldLength = "If you decrease the length of this field, you may truncated some of the text data stored in the database." + Environment.NewLine + Environment.NewLine + "Are you sure you want to do this?";
		private String m_MsgCongfigureChangeWhileMakeQuery = "The project configuration probably changed while you were editing the query.";
		private String m_MsgCongfigureChangeWhileMakeView = "The project configuration probably changed while you were editing the view.";
		private String m_MsgConnected = "Connected";
		private String m_MsgConnecting = "Connecting ...";
		private String m_MsgConvertToAccess = "PR-Tracker can't import project \"{0}\" because it uses SQL Server. Use PR-Tracker 5.xx to convert the project to Access before importing.";
		private String m_MsgCreateHtmlFiles = "Creating ... ";
		private String m_MsgCreateNewProject = "A new project has been created with the configuration you choose. You can modify the configuration by pressing the Setup button or by doing menu Setup | Configure Current Project.";
		/// <summary>
		/// The instructions quote '(default view)' and 'Make Template', which must stay in step
		/// with m_DefaultViewInHtml and with m_MakeTemplate minus its ampersand. The value is
		/// assembled from many Environment.NewLine joins, giving blank lines between its steps.
		/// </summary>
		private String m_MsgCreateProblemListTemplate = "If you haven\'t yet created any templates for the Problem List page, this will create one template for you. The template created will have the same view as the view you select in the list below." + Environment.NewLine + Environment.NewLine + " If you choose \'(default view)\' view, HTML Generator will use the default view as the format for your template. " + Environment.NewLine + Environment.NewLine + " Step to make a problem template list template: " + Environment.NewLine + Environment.NewLine + "    Select any views listed in the view list below." + Environment.NewLine + Environment.NewLine + "    Choose \'Make Template\' button.";
		private String m_MsgCreateVirtualDirectory = "Clients that connect to PR-Tracker over the web may connect directly to the PR-Tracker server, or they may connect to another PR-Tracker client computer. Connect through a client computer when you don't want the PR-Tracker database hosted on your web server. Press Help for more information.\r\n\r\nPress Skip if you don't want this computer accepting web connections. ";
		private String m_MsgCustomFieldValueRequired = "You must enter a value for {0}";
		/// <summary>
		/// {0} is the database folder and {1} the setup program path. Each sits on its own line,
		/// indented by three spaces and surrounded by blank lines so long paths stand apart from
		/// the prose.
		/// </summary>
		private String m_MsgDatabaseLocation = "The PR-Tracker database is located in folder:" + Environment.NewLine + Environment.NewLine + "   {0}" + Environment.NewLine + Environment.NewLine + "It includes the key file PRTRACKER.KEY and a folder of files for each project.  There is also a NETSETUP folder so that people can install PR-Tracker from the network by running the program:" + Environment.NewLine + Environment.NewLine + "   {1}";
		private String m_MsgDefaultValueMustBeNumber = "The default value must be a number";
		private String m_MsgDefaultValueIsNotInChoiceRange = "The default value is not within the valid range of choices";
		/// <summary>
		/// {0} is placed between blank lines, so it can be a multi-line list of query names. The
		/// question follows on the next line.
		/// </summary>
		private String m_MsgDeleteViewOfSomeQueries = "This view is used by the following queries: " + Environment.NewLine + Environment.NewLine + "{0}" + Environment.NewLine + "Are you sure you want to delete it?";
		private String m_MsgDirectoryToSaveHTMLFilesNotExist = "The folder to save html files doesn\'t exist or is not entered";
		private String m_MsgDoesntExistPRNumber = "Problem report {0} does not exist in this project.";
		private String m_MsgDontHaveAccess = "You don\'t have access to project {0}";
		private String m_MsgDontHaveOriginateToCopy = "You don\'t have Originate privilege for project {0}";
		/// <summary>
		/// Despite sharing a name stem with the checkbox text m_DontWarnMeAgain, this value is a
		/// yes/no question about an address that does not begin with https.
		/// </summary>
		private String m_MsgDontWarnMeAgain = "The prtracker.asmx address should begin with https.  Do you want to continue?";
		private String m_MsgDowloading = "Downloading {0}.";
		/// <summary>
		/// Three placeholders: {0} file, {1} received and {2} total, both in kilobytes. With
		/// "a.zip", 40 and 100 the line reads "Downloading a.zip: 40K of 100K bytes received."
		/// </summary>
		private String m_MsgDowloadingProgress = "Downloading {0}: {1}K of {2}K bytes received.";
		private String m_MsgEnterPrtrackerKeyPath = "Please enter the path to the prtracker.key file of the database you want to import.";
		/// <summary>
		/// {0} appears twice, once after "PR" and once after "Error:", so one argument fills both
		/// spots. A call must pass at least one argument.
		/// </summary>
		private String m_MsgErrorCopyPRToForm = "Error copying PR{0} to form." + Environment.NewLine + "Error: {0}" + Environment.NewLine + "Please report error to support@prtracker.example";
		private String m_MsgEvaluationLicense = "You have a {0} month evaluation license";
		private String m_MsgEvaluationLicenseExpired = "Your evaluation license has expired. This transaction will not be recorded.";
		private String m_MsgFieldIsNumeric = "The comparison value for {0} must be numeric.";
		private String m_MsgFieldLengthMustBeGreaterThanZero = "The field length must be greater than zero";
		private String m_MsgFieldLabelAlreadyInUse = "The field label \"{0}\" is already in use";
		private String m_MsgFieldMayNotBeBlank = "The {0} field may not be blank";
		private String m_MsgFieldNameAlreadyInUse = "The field name \"{0}\" is already in use";
		private String m_MsgFieldValueChoicesNotSpecified = "Field Value Choices have not been specified";
		private String m_MsgFileDoesntExists = "The file \"{0}\" doesn't exist.";
		/// <summary>
		/// The line break before {0} puts the path on its own line. With "C:\data\a.txt" the
		/// message is "File not found: " followed by that path on the next line.
		/// </summary>
		private String m_MsgFileNotFound = "File not found: " + Environment.NewLine + "{0}";
		/// <summary>
		/// This and m_MsgFolderDoesntExist on the next line differ only in whether {0} is wrapped
		/// in double quotes.
		/// </summary>
		private String m_MsgFolderDoesntExists = "The folder \"{0}\" doesn't exist.";
		private String m_MsgFolderDoesntExist = "The folder {0} doesn't exist.";
		private String m_MsgImporteeProjectFileNotFound = "Can't import project \"{0}\" because one or more project files are missing.";
		private String m_MsgInternetAddressInvalidSyntax = "The internet address of prtracker.asmx is not as expected.  It should be like http://www.yourdomain.com/.../prtracker.asmx";
		private String m_MsgInternetBusy = "The internet connection is busy. Try again in a few seconds.";
		/// <summary>
		/// The literal "\r\n\r\n" leaves a blank line before {0}, which can carry a multi-line
		/// explanation of why the cache folder is invalid.
		/// </summary>
		private String m_MsgInvalidCacheFolder = "The cache folder setting is invalid. \r\n\r\n{0}";
		private String m_MsgInvalidChannelNumber = "PR-Tracker expects the channel number to be a positive integer.";
		private String m_MsgInvalidConditionSyntax = "Invalid syntax for Condition";
		/// <summary>
		/// Spaces sit inside the quotes around {0}. With "xor" the text reads " xor " is not a
		/// valid Condition token, with padding inside the quotes. m_MsgRuleDefineNotInUse and
		/// m_MsgRuleInUseNotDefined use the same padding.
		/// </summary>
		private String m_MsgInvaidConditionToken = "\" {0} \" is not a valid Condition token.";
		private String m_MsgInvalidDefaultValueForNumberChoice = "The default value for a numbered choice field must be an integer";
		private String m_MsgInvalidFieldValue = "\"{0}\" is an invalid field value.";
		private String m_MsgInvalidFormDesign = "One ore more errors were detected in the form design";
		private String m_MsgInvalidHours = "\"{0}\" is not a valid value for an hours field. Enter a number instead.";
		private String m_MsgInvalidLicense = "The license code is not valid.";
		private String m_MsgInvalidPRNumber = "\"{0}\" is not a valid problem number";
		private String m_MsgInvalidProject = "\"{0}\" is not a valid project.";
		private String m_MsgInvalidProperty = "\"{0}\" is an invalid value for this property.";
		private String m_MsgInvalidSectionedNumber = "\"{0}\" is not a valid sectioned number.";
		/// <summary>
		/// {0} is the assigned user in parentheses, and a blank line precedes the question.
		/// m_MsgResolutionNotAssignedToYou has the same shape, while m_MsgVerifyNotAssignedToYou
		/// pads the parentheses with spaces.
		/// </summary>
		private String m_MsgInvestigateNotAssignedToYou = "Investigation of this PR is not assigned to you ({0})." + Environment.NewLine + Environment.NewLine + "Do you want to continue?";
		private String m_MsgLengthOfFieldChoiceTooLong = "The length of a choice's text exceeds the field length";
		/// <summary>
		/// The 255 limit appears only as literal text, not a placeholder, so this message does not
		/// follow any limit value set elsewhere.
		/// </summary>
		private String m_MsgLengthOfFieldTooLong = "The text field length is too long. The maximum allowed length is 255 characters. If you need more than that use a memo field instead.";
		/// <summary>
		/// The exception text goes into {0} on its own line after "Exception:", separated from the
		/// instructions by a blank line.
		/// </summary>
		private String m_MsgLicenseFileCantBeOpened = "File could not be opened or read.  Please verify that the filename is correct, and that you have read permissions for the desired folder." + Environment.NewLine + Environment.NewLine + "Exception: " + Environment.NewLine + "{0}";
		/// <summary>
		/// {0} is the view limit, shown inside parentheses. With 20 the text reads "the maximum
		/// number (20) of allowed views".
		/// </summary>
		private String m_MsgMaxViews = "You have already saved the maximum number ({0}) of allowed views on the View menu.";
		private String m_MsgMustEnterLoginNamePassword = "You must enter an email Login Name and Password if you want to check email for incoming problem reports";
		private String m_MsgMustEnterUserName = "You must enter a User Name. If you don't know your User Name, try your first name followed by your last name.";
		private String m_MsgMustHaveSetupForNewProject = "You must have setup privilege to create new projects";
		private String m_MsgMustSpecifyAnEmailHost = "In order for email notification to work you must specify an Email Host. Are you sure you want to save these settings as is?";
		private String m_MsgMustSpecifyAnEmailAddress = "In order for email notification to work you must specify the email address PR-Tracker will use to send and receive email. Are you sure you want to save these settings as is?";
		/// <summary>
		/// {0} is the new user count. With 10 the text reads "The number of users licensed has
		/// changed to 10." The next line takes an end date the same way.
		/// </summary>
		private String m_MsgNewLicenseAccept = "The number of users licensed has changed to {0}.";
		private String m_MsgNewSubscriptionLicenseAccept = "Your subscription end date has changed to {0}.";
		private String m_MsgNoAPPENDPrivilege = "You don\'t have APPEND privilege.";
		private String m_MsgNoAssignPrivilege = "You don\'t have ASSIGN privilege.";
		private String m_MsgNoAssociateFile = "There is no file association on your computer to open files ending with {0}.";
		private String m_MsgNoClosePrivilege = "You don\'t have CLOSE privilege.";
		private String m_MsgNoChoicesSpecified = "No choices have been specified in the Items property";
		private String m_MsgNoDefaultPrinter = "Your computer may not have a default printer or the default printer may be unavailable";
		private String m_MsgDefaultValueDoesntMatchAnyChoice = "The default value doesn't match any of the choices in the Items property";
		private String m_MsgNoDeletePrivilege = "You don\'t have DELETE privilege.";
		private String m_MsgNoFailPrivilege = "You don\'t have FAIL privilege.";
		private String m_MsgNoInvestigatePrivilege = "You don\'t have INVESTIGATE privilege.";
		private String m_MsgNoModifyPrivilege = "You don\'t have MODIFY privilege.";
		private String m_MsgNoNewChoiceSpecified = "You haven\'t specified a new choice to add.";
		private String m_MsgNoPostponePrivilege = "You don\'t have POSTPONE privilege.";
		/// <summary>
		/// This is the general form of the privilege messages: formatting it with "ASSIGN" yields
		/// "You don't have ASSIGN privilege.", which is the same text as m_MsgNoAssignPrivilege.
		/// </summary>
		private String m_MsgNoPrivilege = "You don\'t have {0} privilege.";
		private String m_MsgNoProblemReportToCreateHtml = "No HTML was generated because no problem reports match the query.";
		private String m_MsgNoProblemToPrint = "There are no problems in this project to report on.";
		private String m_MsgNoProjectSetupPrivilege = "You don\'t have SETUP privileges on this project.";
		private String m_MsgNoProjectToCopy = "There are no other projects to copy to";
		private String m_MsgNoPrtrackerAsmxInFolder = "There is no prtracker.asmx file in the folder you have chosen";
		/// <summary>
		/// {0} is the folder searched, in double quotes, while the key file name is fixed text.
		/// </summary>
		private String m_MsgNoPrtrackerKey = "There is no prtracker.key file in \"{0}\".";
		private String m_MsgNoResolvePrivilege = "You don\'t have RESOLVE privilege.";
		private String m_MsgNoQueryRulesDefined = "No query rules have been defined.";
		private String m_MsgNoReportSelected = "No report is selected to be added.  Please select one.";
		private String m_MsgNoSetupPrivilegeForProject = "You don\'t have SETUP privilege for this project.";
		/// <summary>
		/// {0} is the path that turned out not to be a folder. With "C:\a.txt" the text reads
		/// "C:\a.txt is not a folder".
		/// </summary>
		private String m_MsgNotADirectory = "{0} is not a folder";
		private String m_MsgNotPRTrackerUser = "{0} is not PR-Tracker user";
		private String m_MsgNoVerifyPrivilege = "You don\'t have VERIFY privilege.";
		private String m_MsgOldKeyFile = "You may not connect to a PR-Tracker 5.xx database. Instead import the database by doing menu Tools | Import Database.";
		/// <summary>
		/// {0} is the report number and {1} the current holder. With 42 and "user2" the question
		/// reads "Problem report 42 is already reserved by user2.  Do you want to override this
		/// lock?"
		/// </summary>
		private String m_MsgOverrideReservation = "Problem report {0} is already reserved by {1}.  Do you want to override this lock?";
		/// <summary>
		/// Four placeholders in order: users set up, users licensed, transactions so far and
		/// transactions left. With 12, 10, 5 and 45 it reports 12 users against 10 licensed, 5
		/// transactions in violation and 45 remaining. The "\n\n" is a bare line-feed blank line.
		/// </summary>
		private String m_MsgOverUserLimit = "There are {0} users setup to use PR-Tracker. Your license permits {1} users.\n\nThis license violation has continued for {2} transactions. You have {3} transactions to comply.";
		private String m_MsgPartialAssign = "This problem is only partially assigned. Is this OK?";
		private String m_MsgProblemListTemplateDoesNotExist = "Problem List template doesn\'t exist.";
		private String m_MsgProblemReportTemplateDoesNotExist = "Problem Report template doesn\'t exist or is not entered.";
		/// <summary>
		/// {0} is the report and {1} the user who took over. m_MsgProjectReservationOverridden and
		/// m_MsgSystemReservationOverridden use only one placeholder because they name no report.
		/// </summary>
		private String m_MsgProblemReservationOverridden = "Your reservation on problem report {0} was overridden by {1}.  If they save their changes your changes will be over written.";
		private String m_MsgPRIsLocked = "Problem report {0} is locked.";
		private String m_MsgProjecConfigFileLocked = "{0} is locked.";
		private String m_MsgProjectDirAlreadyExists = "Project folder {0} already exists.";
		private String m_MsgProjectConfigurationLocked = "The project configuration is locked for editing by {0}.  Do you want to override this lock?";
		private String m_MsgProjectNotValid = "Project given is not valid.";
		private String m_MsgProjectReservationOverridden = "Your lock on the project configuration was overridden by {0}.  If they save their changes your changes will be over written.";
		/// <summary>
		/// {0} is the folder. A single Environment.NewLine puts the restore question on the next
		/// line without a blank line between.
		/// </summary>
		private String m_MsgProjectSubDirExistsToRestore = "PR-Tracker project files already exists in folder {0}." + Environment.NewLine + "Do you want to restore this project?";
		/// <summary>
		/// {0} receives the disallowed characters as one string. With "\/:" the text reads "Project
		/// Name may not contain characters \/:".
		/// </summary>
		private String m_MsgProjNameWSpecialChars = "Project Name may not contain characters {0}";
		private String m_MsgQueryNameBlank = "Query Name not entered";
		private String m_MsgQueryNameInUse = "The query name you have chosen is already in use.  Pick another name.";
		private String m_MsgQueryNotValid = "Query given is not valid.";
		private String m_MsgQueryWInvalidField = "This query is not valid for this project because it uses the fields which is are not defined for this project.";
		private String m_MsgQueryRuleIncomplete = "One of the query rules is incomplete";
		/// <summary>
		/// {0} is transactions used and {1} transactions left. With 30 and 20 the first sentences
		/// report 30 used and 20 more before stopping. The "\n\n" sets the closing request apart.
		/// </summary>
		private String m_MsgRegistrationCheck = "You have been using this unregistered program for {0} transactions. This program will stop working after {1} more transactions.\n\nPlease register PR-Tracker or contact Seldalix for an evaluation license.";
		/// <summary>
		/// {0} is followed by the literal ".xx" inside brackets, so it expects only a major version
		/// number. {1} is the remaining transaction count.
		/// </summary>
		private String m_MsgRegisteredForOlderVersion = "Your PR-Tracker license is for an earlier version of PR-Tracker [{0}.xx]. You must purchase a license upgrade to continue to use this version. You have {1} transactions to comply.";
		private String m_MsgReportIsInUse = "Report is already in use.  Please choose a different one.";
		private String m_MsgResolutionNotAssignedToYou = "Resolution of this PR is not assigned to you ({0})." + Environment.NewLine + Environment.NewLine + "Do you want to continue?";
		private String m_MsgRestoreProject = "Project files already exist in folder '{0}'. Would you like to restore that project?";
		/// <summary>
		/// {0} is a rule name from the condition, padded inside quotes like the other condition
		/// messages. The next line handles the reverse case, a name used but never defined.
		/// </summary>
		private String m_MsgRuleDefineNotInUse = "Rule \" {0} \" is defined but not used in Condition";
		private String m_MsgRuleInUseNotDefined = "Rule \" {0} \" is used in Condition but is not defined";
		private String m_MsgRunAsAdministratorFirst = "Since this is the first time you have run PR-Tracker on this computer PR-Tracker needs to perform some setup operations. Do perform these operation you must be running PR-Tracker as an Administrator. Please run PR-Tracker again as an Administrator.";
		private String m_MsgSavePrChanges = "Do you want to save the changes made to this problem report?";
		private String m_MsgSelectConnectionOption = "You must select at least one connection option.";
		private String m_MsgServiceEditorNotAvailable = "Editor Service not available";
		/// <summary>
		/// Despite its name, the value reports a missing SETUP privilege and an empty Reports menu.
		/// A blank line built from Environment.NewLine separates the two statements.
		/// </summary>
		private String m_MsgSpecifyAtLeastOneReport = "You don\'t have SETUP privilege to Manage Reports." + Environment.NewLine + Environment.NewLine + "There are also no reports in Reports menu for you to view.";
		private String m_MsgSpecifyFieldValue = "You must specify a value for field {0}";
		private String m_MsgSubscriptionLicenseExpired = "Your subscription license has expired. This transaction will not be recorded.";
		private String m_MsgSystemConfigurationLocked = "The system configuration is locked for editing by {0}.  Do you want to override this lock?";
		private String m_MsgSystemReservationOverridden = "Your lock on the system configuration was overridden by {0}.  If they save their changes your changes will be over written.";
		private String m_MsgTransactionNotOk = "The selected transaction is no longer valid for this problem report.  This is probably because the problem status was changed by you or by another user.";
		private String m_MsgUnableToSave = "Unable to save problem report";
		/// <summary>
		/// Together with the other condition messages, this describes what a condition such as the
		/// one in m_ConditionEg must satisfy: every opening parenthesis needs a matching closing
		/// one.
		/// </summary>
		private String m_MsgUnbalanceParentheses = "Parentheses in Condition are not balanced";
		private String m_MsgUnexpectedError = "An unexpected error has occured.  Please send this information so we can diagnose and fix the problem.";
		private String m_MsgUnexpectedLoginName = "PR-Tracker expects user '{0}' to be logged in to Windows as '{1}'. You are logged in as '{2}'.";
		/// <summary>
		/// {0} lists the unmatched fields and {1} the target project in double quotes. Blank lines
		/// separate the list, the explanation and the yes/no question.
		/// </summary>
		private String m_MsgUnMatchedFieldWhenCopy = "Unmatched Fields: {0}" + Environment.NewLine + Environment.NewLine + "Project \"{1}\" does not have a compatible custom field configuration with the current project.  If you copy the problem, some data will be lost in the transfer." + Environment.NewLine + Environment.NewLine + "Do you want to continue?";
		private String m_MsgUploadFailed = "A failure occured while uploading file {0}";
		private String m_MsgUploadingFile = "Uploading {0} ...";
		/// <summary>
		/// Shaped like m_MsgDowloadingProgress, with "sent" instead of "received" and a trailing "
		/// ...". With "a.zip", 10 and 100 it reads "Uploading a.zip: 10K of 100K bytes sent ...".
		/// </summary>
		private String m_MsgUploadingFileProgress = "Uploading {0}: {1}K of {2}K bytes sent ...";
		private String m_MsgUserNotInProjectList = "\"{0}\" is not in the project user access list.";
		private String m_MsgUserNotInProjectListWOK = "\"{0}\" is not in the project user access list. Is that OK?";
		private String m_MsgUserNotInPRTrackerUserList = "\"{0}\" is not in PR-Tracker user list.";
		private String m_MsgUserNotInPRTrackerUserListWOK = "\"{0}\" is not in PR-Tracker user list. Is that OK?";
		private String m_MsgValueMustBeYesOrNo = "Values must be \"Yes\" or \"No\"";
		private String m_MsgVerifyNotAssignedToYou = "Verification of this PR is not assigned to you ( {0} )." + Environment.NewLine + Environment.NewLine + "Do you want to continue?";
		private String m_MsgViewNameInUse = "The view name you have chosen is already in use.  Pick another name.";
		private String m_MsgViewNotValid = "View given is not valid.";
		/// <summary>
		/// {0} is the number of transactions already performed in violation. With 45 the text reads
		/// "You have already performed 45 transactions while in violation of the license."
		/// </summary>
		private String m_MsgViolationLimitExceeded = "You have already performed {0} transactions while in violation of the license.  This transaction will not be recorded.";
		private String m_MsgVirtualDirectoryAlreadyExists = "The virtual directory \"{0}\" already exists.";
		private String m_MsgWebsiteIsntRunning = "The website \"{0}\" isn't running. You will have to open IIS and start it.";
		/// <summary>
		/// "$MaxNum" is not a composite-format placeholder, so String.Format leaves it untouched.
		/// It must be replaced by a string replacement for the limit to appear in the message.
		/// </summary>
		private String m_MsgWhenCopyOverMaxPRCount = "PR-Tracker cannot perform this copy request because it would put more than $MaxNum problems in the database.";
		private String m_MustEnterQName = "You must enter a Query Name";
		private String m_MustEnterVName = "You must enter a View Name";
		private String m_MyView = "My View";
		private String m_New = "New";
		private String m_NewChoice = "New Choice";
		private String m_NewLicenseAccept = "New License Code Accepted";
		private String m_NewProject = "New Project";
		private String m_NewProjectWAmp = "&New Project";
		private String m_NewQuery = "&New Query...";
		private String m_NewSubchoice = "New Sub&choice";
		private String m_NewView = "New &View";
		private String m_NewWAmp = "&New";
		private String m_Next = "Next";
		private String m_NextExclamation = "&Next!";
		private String m_No = "No";
		private String m_NoFieldSeletected = "No Field Selected";
		private String m_NoLoginEntered = "No Login Name was entered";
		/// <summary>
		/// The parenthesised lowercase form differs from m_NoneUC on the next line. The two are
		/// separate values and are not interchangeable where text is compared.
		/// </summary>
		private String m_None = "(none)";
		private String m_NoneUC = "NONE";
		private String m_NoOtherConnections = "I don't plan to have other users connect to this database.";
		private String m_NoPasswordEntered = "No Password was entered";
		private String m_NoPrToView = "There are no problems in the list to view.";
		private String m_NoPRSelected = "There is no problem selected in the problem list";
		private String m_NotRunningAsAdministrator = "You are not running this program as a Windows Administrator. You must run this program as an Administrator to configure the server to accept PR-Tracker connections.";
		private String m_NoSetupUsersAccess = "No user has Setup privilege.  You must give Setup privilege to at least one user.";
		private String m_NoSubchoicesEntered = "You haven't entered any subchoices";
		private String m_NotChecked = "Not Checked";
		private String m_NotEqual = "not equal";
		/// <summary>
		/// The note states that deleting only removes the name from the list. That matches the
		/// restore wording in m_MsgRestoreProject and m_MsgProjectSubDirExistsToRestore.
		/// </summary>
		private String m_Notes = "NOTE: Deleting a project only removes the project name from the list -- it does not delete any files. You must delete them using Windows Explorer. If you do not delete them, you may restore the project later.";
		private String m_Notification = "Notification";
		private String m_NotifyUserCheck = "Notify users by email when a problem report needs their attention";
		private String m_NotRegistered = "Not Registered";
		private String m_NotRegisteredMsg = "If this software is not registered, you may use it for evaluation purposes only.";
		private String m_NoUsersAccess = "No users were given access to this project.";
		private String m_NoWAmp = "&No";
		private String m_Number = "Number";
		private String m_NumberField = "Number Field";
		private String m_NumberOfWeeks = "Number of &Weeks";
		private String m_NumberWAmp = "&Number";
		/// <summary>
		/// {0} is the user count. With 25 the text reads "25 Users". It also reads "1 Users" for
		/// one, since the plural is fixed.
		/// </summary>
		private String m_NumUsers = "{0} Users";
		private String m_ObjectURIWAmp = "&Object URI";
		private String m_OK = "OK";
		private String m_OpenAttachment = "Open Attachment";
		private String m_OpenProject = "Open Project";
		private String m_OpenProjectWDot = "&Open Project...";
		private String m_OpenWDot = "&Open...";
		private String m_OpenWAmp = "&Open";
		private String m_OptionsWAmp = "&Options";
		/// <summary>
		/// A fixed sentence with no placeholder. It pairs with m_RestrictUserNameWLoginName and
		/// m_DontRestrictUserName as login-name matching options.
		/// </summary>
		private String m_LabelOptionVerifyNamesMatched = "Verify that a user's Windows Login name matches one of the Windows Login names specified for the PR-Tracker user in the User Properties dialog.";
		private String m_OrderPrtracker = "&Order PR-Tracker";
		private String m_OrganizationName = "Organization Name";
		private String m_OrganizationNameBlank = "The Organization Name field may not be blank.";
		private String m_OrigDateFLabel = "Origination Date";
		private String m_Originate = "Originate";
		private String m_Originator = "Originator";
		private String m_OriginatorMayNotBeBlank = "The Originator field may not be blank.";
		private String m_OriginatorWAmp = "&Originator";
		private String m_OriginateWAmp = "&Originate (New)";
		private String m_OtherText = "&All Other Text";
		private String m_OverrideReservation = "Override Reservation";
		private String m_ParentField = "Parent Field";
		private String m_ParentFieldChoice = "Parent Field Choice";
		private String m_PasswordWAmp = "&Password";
		private String m_Paste = "Paste";
		private String m_PasteWAmp = "&Paste";
		private String m_PathIsNotValid = "\'{0}\' is not a valid folder";
		private String m_PermissionDenied = "Permission Denied";
		private String m_PersonAssign = "Person responsible for assigning problems";
		private String m_PersonClose = "Person responsible for closing problems";
		private String m_PathOfPrtrackerKeyFile = "Path of prtracker.key file";
		private String m_Phone = "Phone 555-0100";
		private String m_Pointer = "Pointer";
		private String m_PortNumber = "&Port Number";
		private String m_Position = "Position";
		private String m_Postpone = "Postpone";
		private String m_Postponed = "Postponed";
		private String m_PostponeProblem = "Postpone Problem";
		private String m_PostponeWAmp = "&Postpone";
		private String m_Previous = "Previous";
		private String m_PrevExclamation = "Pre&vious!";
		private String m_Print = "Print";
		private String m_PrintProblemReport = "Print Problem Report";
		private String m_PrinterSetup = "Printer &Setup...";
		private String m_PrintList = "Print Problem &List";
		private String m_PrintOrderForm = "&Print Order Form";
		private String m_PrintProblem = "&Print Problem";
		private String m_PrintProblemsInList = "Print Problems In List";
		private String m_PrinterError = "Printer Error";
		private String m_PrintingSelectedReports = "Printing Selected Reports";
		private String m_Priority = "Priority";
		private String m_PriorityWAmp = "Priorit&y";
		private String m_PriorityMayNotBeBlank = "The Priority field may not be blank";
		private String m_PriorityNotValid = "\'{0}\' is not a valid value for Priority";
		private String m_PRIsLocked = "Problem Report Is Locked";
		private String m_Privileges = "Privileges";
		/// <summary>
		/// Three placeholders forming a caption. With "Alpha", "Open Items" and "My View" it reads
		/// "Alpha: Open Items [My View]".
		/// </summary>
		private String m_PRListCaptionWhileDoQueryView = "{0}: {1} [{2}]";
		private String m_ProblemDescriptionWAmp = "Problem &Description";
		private String m_ProblemList = "Problem List";
		private String m_ProblemListHTMLTemplate = "Problem &List HTML Template:";
		private String m_ProblemListWAmp = "Problem &List";
		private String m_ProblemReport = "Problem Report";
		private String m_ProblemReportDesignerForm = "Problem Report Designer Form";
		private String m_ProblemReportHTMLTemplate = "Problem &Report HTML Template:";
		/// <summary>
		/// The 25-character limit is literal text here and in m_SubtypeExceed25, so neither message
		/// follows a different limit unless edited.
		/// </summary>
		private String m_ProblemTypeExceed25 = "The problem type entered exceeds 25 characters and will be truncated.";
		private String m_ProblemtypeInUse = "{0} is already in problem type list";
		private String m_Progress = "Progress";
		private String m_Project = "&Project";
		private String m_ProjectAccessDenied = "Project Access Denied";
		private String m_ProjectAlreadyExists = "Project Already Exists";
		private String m_ProjectConfigLocked = "Project Configuration File Is Locked";
		private String m_ProjectFolder = "Project Folder";
		private String m_ProjectFolderDoesntExist = "Project Folder Doesn't Exist";
		private String m_ProjectNameWAmp = "Project &Name";
		private String m_ProjectNameInUse = "The project name you have chosen is already in use.  Pick another name.";
		private String m_ProjectName = "Project Name";
		private String m_ProjectFolderInUse = "The project folder you have chosen is already in use.  Pick another folder.";
		private String m_ProjectFolderWAmp = "Project &Folder";
		private String m_PromptUser = "&Prompt user before closing the problem";
		private String m_Properties = "Properties";
		/// <summary>
		/// The leading and trailing spaces are part of the value, padding the text on both sides
		/// wherever it is displayed.
		/// </summary>
		private String m_ProtectedArea = " Protected Area ";
		/// <summary>
		/// This placement rule exists only as message text. Nothing in this class checks template
		/// lines against it.
		/// </summary>
		private String m_ProtectedLinesOfText = "Protected lines of text must be at the beginning of the template and must be consecutive.";
		private String m_PRsWithStatusMatching = "PRs with &status matching any selected status";
		private String m_PrTracker = "PR-Tracker";
		private String m_PRTrackerAdminContact = "PR-Tracker Adminstrator Contact Information";
		private String m_PrtrackerDatabaseFolder = "PR-Tracker Database Folder";
		private String m_PRTrackerProblemList = "PR-Tracker Problem List";
		private String m_PrTrackerTimedOut = "PR-Tracker timed out waiting for a database connection.";
		private String m_PrtrackerUsername = "PR-Tracker Username";
		private String m_PRTrackerWC = "PR-Tracker Web Client";
		private String m_PurchaseLicenseUpgrade = "You may increase the number of users on the license by purchasing a license upgrade.";
		private String m_QueryNameWAmp = "&Query Name";
		private String m_QueryToSelect = "&Query (to select the subset of problem report to output):";
		private String m_QueryWAmp = "&Query";
		private String m_Reactivate = "&Reactivate";
		private String m_RecommendFont = "&Recommended Fonts";
		private String m_Refresh = "&Refresh";
		private String m_RefreshReport = "Refresh Report";
		private String m_RegistrationCheck = "Registration Check";
		private String m_RegistrationNumber = "&Registration Number";
		private String m_RememberPassword = "&Remember Password";
		private String m_RemotingProtocolWAmp = "&Remoting Protocol";
		private String m_RemoveUser = "&Remove User";
		private String m_RemoveWAmp = "&Remove";
		private String m_Rename = "R&ename...";
		private String m_RenameProject = "Rename Project";
		private String m_Reports = "&Reports";
		private String m_ReportsTitleStatusSummary = "Status Summary";
		private String m_ReportsTitleDetectionMethodStatistics = "Detection Method Statistics";
		private String m_ReportsTitleWorkRemainingSummary = "Work Remaining Summary";
		private String m_ReportsTitleWorkRemainingbyUserPriorityTask = "Work Remaining by User and Priority and Task";
		private String m_ReportsTitleWorkRemainingbyUserPriority = "Work Remaining by User and Priority";
		private String m_ReportsTitleTransactionLog = "Transaction Log";
		/// <summary>
		/// The transaction summary titles are lowercase from here through
		/// m_ReportsTitleWeeklyTransactionSummarybyPriority, unlike the title-case report titles
		/// above them.
		/// </summary>
		private String m_ReportsTitleDailyTransactionSummary = "daily transaction summary";
		private String m_ReportsTitleDailyTransactionSummarybyPriority = "daily transaction summary by priority";
		private String m_ReportsTitleWeeklyTransactionSummary = "weekly transaction summary";
		private String m_ReportsTitleWeeklyTransactionSummarybyPriority = "weekly transaction summary by priority";
		private String m_RequiredSSLEnabled = "Use SSL";
		private String m_RequireInSeparateSteup = "Require PRs to be resolved, verified and closed in &separate steps";
		private String m_RequireWhenOrig = "&Require PRs to be assigned when originated";
		/// <summary>
		/// {0} is the report number. With 42 the caption reads "Reserve Problem Report 42".
		/// </summary>
		private String m_ReservedProblemReport = "Reserve Problem Report {0}";
		private String m_ResolutionWAmp = "&Resolution";
		private String m_Resolve = "Resolve";
		private String m_Resolved = "Resolved";
		private String m_ResolveProblem = "Resolve Problem";
		private String m_ResolveWAmp = "&Resolve";
		private String m_Resolver = "Resolver";
		private String m_ResellerInfo = "Reseller Information";
		private String m_Restore = "&Restore...";
		private String m_RestoreProject = "Restore Project";
		private String m_RestrictUserNameWLoginName = "Retrict usage of usernames to the login names they are associated within the User Properties dialog";
		private String m_RestrictUsersAccess = "Restrict project access to the users listed below";
		private String m_Retry = "Retry";
		private String m_RunPrtrackerNow = "I want to start using PR-Tracker now. Remind me to configure this server to accept connections from PR-Tracker clients later.";
		private String m_Save = "Save";
		private String m_SaveAs = "Save As...";
		private String m_MsgSaveChanges = "The settings have changed. Do you want to save the changes?";
		private String m_SaveProblemAsTextWDot = "Save Problem &As Text...";
		private String m_SaveProblemReport = "Save Problem Report";
		private String m_SaveProblemsAsText = "Save Problems As Text";
		private String m_SaveProblemsAsTextWDot = "Save Problems As &Text...";
		private String m_SavingProblemReport = "Saving Problem Report";
		private String m_SavingPRsAsText = "Saving Problems As Text";
		private String m_SaveQuery = "Save Query?";
		private String m_SaveView = "Save View?";
		private String m_SaveWAmp = "&Save";
		private String m_SearchText = "Search Problem Text";
		private String m_SearchFor = "Search For";
		private String m_SearchTitles = "Search Titles";
		private String m_SearchTitleAndText = "Search Titles and Text";
		private String m_SearchWithinResults = "Search Within Results";
		private String m_SectionedNumber = "Sectioned Number";
		private String m_SectionedNumberField = "Sectioned Number Field";
		private String m_SelectAll = "Select All";
		private String m_SelectAllProjects = "Select All Projects";
		private String m_SelectFirstAfterQuery = "Select first problem in list after &query";
		private String m_SelectFont = "Select Font";
		private String m_SelectLastAfterQuery = "Select last problem in list after query";
		private String m_SelectProjectsToImport = "Select Projects To Import";
		private String m_SelectProjectToOpen = "Select Project To Open";
		private String m_SelectProjectToRestore = "Select Project To Restore";
		private String m_SelectTheProjectsToImport = "Select the projects you would like to import";
		private String m_SelectToCopy = "Select Project To Copy To";
		private String m_SendPrtrackerErrorInformation = "Send PR-Tracker Error Information";
		private String m_SendUserReminderList = "&Send users reminder list of their open problem report daily";
		private String m_SendWAmp = "&Send";
		private String m_Server = "&Server";
		private String m_SetSecurityMode = "Set Security &Mode";
		private String m_SetStartupQueryWAmp = "&Set Startup Query";
		private String m_SetStartupViewWAmp = "&Set Startup View";
		private String m_SetupAdminContact = "Setup Administrative Contact";
		private String m_SetupAdminContactInfo = "Setup Administrator Contact Information";
		private String m_SetupAdminNotes = "Enter the names of the people who will be responsible for administrating PR-Tracker along with contact information such as phone and email address.";
		private String m_SetupDefaultPrivileges = "&Setup Default Privileges";
		private String m_SetupDefaultUserPrivileges = "Setup Default User Privileges";
		private String m_SetupLicense = "Setup License";
		private String m_SetupWAmp = "&Setup";
		private String m_SetupWDot = "&Setup...";
		private String m_SetupUser = "User Settings";
		private String m_SetUserSecurity = "Set User Security";
		private String m_ShowColumnHeader = "Show column &headers on problem list";
		private String m_ShowErrorInformationWAmp = "&Show Error Information";
		private String m_ShowHoursField = "Show Hours Field";
		private String m_ShowOriginatorField = "Show Originator Field";
		private String m_ShowToolbar = "Show &toolbar on problem list";
		private String m_SkipWAmp = "&Skip";
		private String m_SMTP = "SMTP";
		private String m_SortFieldWAmp = "&Sort Field";
		private String m_SpellCheck = "Spell Check";
		private String m_Standalone = "Standalone";
		private String m_StartDate = "&Start Date";
		private String m_StartImport = "Start Import";
		private String m_StartupQuery = "Startup Query";
		private String m_StartupView = "Startup View";
		private String m_Status = "Status";
		private String m_StatusAbbrFLabel = "Status Abbreviation";
		private String m_StatusId = "StatusId";
		private String m_StatusUpdateDbDesign = "Update Database Design";
		private String m_StopUpdate = "Stop Update";
		private String m_Subchoice = "Subchoice";
		private String m_SubchoiceEditor = "Subchoice Editor";
		private String m_SubchoiceField = "Subchoice Field";
		private String m_SubchoicesNotComplete = "Some parent choices don't have subchoices. Is this OK?";
		private String m_SubtypeExceed25 = "The subtype entered exceeds 25 characters and will be truncated.";
		private String m_SubtypeInUse = "{0} is already in subtype list";
		private String m_TechSupport = "&Technical Support";
		private String m_TechSupportWoAmp = "Technical Support";
		/// <summary>
		/// Both $D and $T are each described twice with different meanings: date or description,
		/// time or title. Each description is a separate field, so a change to one leaves its
		/// counterpart as it was.
		/// </summary>
		private String m_TemplateDate = "$D = Date";
		private String m_TemplateDescription = "$D = Description";
		private String m_TemplatesNotes = "Use this dialog to specify what text will automatically be entered into a problem report when a transaction is performed.  To view the template for a specific transaction, click the option for the transaction on the left.";
		private String m_TemplatePrNumber = "$N = Problem Report Number";
		private String m_TemplateProject = "$P = Project";
		private String m_TemplateTime = "$T = Time";
		private String m_TemplateTitle = "$T = Title";
		private String m_TemplateUser = "$U = User";
		private String m_Templates = "Templates";
		private String m_Text = "Text";
		private String m_TextChoice = "Text Choice";
		private String m_TextChoiceField = "Text Choice Field";
		private String m_TextField = "Text Field";
		/// <summary>
		/// The tokens $N and $P are filled by replacement, not String.Format. With 42 and "Alpha"
		/// the text becomes "Copied from PR 42 of Alpha". This is the same pair of tokens
		/// m_CopyTemplatePRNumber and m_CopyTemplateProject describe.
		/// </summary>
		private String m_TextToCopy = "Copied from PR $N of $P";
		private String m_TheDatabaseIsBusy = "The database is busy. Please wait ...";
		private String m_ThePrtrackerServer = "The PR-Tracker Server";
		private String m_ThisComputerWillBe = "This computer will be:";
		private String m_Title = "Title";
		private String m_ToolsWAmp = "&Tools";
		private String m_TitleWAmp = "&Title";
		private String m_TitleMayNotBeBlank = "The Title field may not be blank.";
		private String m_To = "To";
		private String m_ToolBarTipAssignQuery = "Problem reports waiting for my attention";
		private String m_ToolBarTipNewProblemReport = "New Problem Report";
		private String m_ToolBarTipNewQuery = "New Query";
		private String m_ToolBarTipOpenProject = "Open Project";
		private String m_ToolBarTipPrintList = "Print Problem List";
		private String m_ToolBarTipRefreshQuery = "Refresh Query";
		private String m_ToolBarTipSearchDescTitles = "Search Descriptions and Titles";
		private String m_Toolbox = "Toolbox";
		/// <summary>
		/// The value equals m_ToolsWAmp exactly. The two fields are independent copies of the same
		/// menu text.
		/// </summary>
		private String m_Tools = "&Tools";
		private String m_TradeMark = "TM";
		private String m_Transaction = "&Transaction";
		private String m_FieldType = "Field Type";
		private String m_UnexpectedLoginName = "Unexpected Login Name";
		private String m_Untitled = "Untitled";
		private String m_UntitledQuery = "Untitled Query";
		private String m_UntitledView = "Untitled View";
		private String m_UpdateActiveProject = "Update the &active project";
		private String m_UpdateInterval = "Update Interval";
		private String m_UpdatingProblemReport = "Updating problem report {0}";
		private String m_UpdatingProblemReports = "Updating problem reports {0}";
		private String m_UpdateOpenProject = "Update the projects that are &open";
		private String m_UpdateWhenOpening = "Update only when opening or refreshing a project";
		private String m_UpWAmp = "&Up";
		private String m_UsageWarning = "WARNING: This computer program is protected by copyright law and international treaties. Unauthorized use of this program may result in severe civil or criminal penalties, and will be prosecuted to the maximum extent allowed under law.";
		private String m_User = "&User";
		private String m_UsernameInfo = "Each PR-Tracker user should have a unique user name. It is recommended that you use your first and last name as the username. \r\n\r\nIf you have used a previous version of PR-Tracker and you plan to import that database, make sure that your username matches the username you used in the previous version of PR-Tracker.";
		private String m_UserLoginOptions = "User Login Options";
		private String m_Username = "User &Name";
		private String m_UserNameBlank = "You must enter a Username";
		private String m_UsernameWAmpU = "&Username";
		private String m_UsernameWoAmp = "Username";
		private String m_UsersNotInProject = "Users Not In Project";
		private String m_UseThisView = "Use this &View to display query results";
		private String m_Verification = "Verification";
		private String m_Verified = "Verified";
		private String m_Verifier = "Verifier";
		private String m_Verify = "Verify";
		private String m_VerifyProblem = "Verify Problem";
		private String m_VerifyWAmp = "&Verify";
		/// <summary>
		/// {0} is the version text. The word "Version" and a space are prepended, so the argument
		/// should not repeat the word.
		/// </summary>
		private String m_Version = "Version {0}";
		private String m_ViewMode = "View Mode";
		private String m_ViewNameWAmp = "&View name";
		private String m_ViewOptions = "View Options";
		/// <summary>
		/// The leading space is part of the value and offsets the label from whatever precedes it.
		/// </summary>
		private String m_ViewReport = " View Report";
		private String m_ViewToSelect = "&View (to select sorting order):";
		private String m_ViewWAmp = "&View";
		private String m_VirtualDirectoryName = "Virtual Directory Name";
		private String m_Warning = "Warning";
		private String m_WebAddress = "&Web Address";
		private String m_Website = "Website";
		private String m_WhenAssign = "When to Assign Problem Reports";
		private String m_WhenClose = "When to Close Problem Reports";
		private String m_WindowsLoginName = "Windows &Login Name";
		private String m_WindowsLogin = "Windows login: {0}";
		private String m_WindowsLogins = "Windows &Logins";
		private String m_WOfflineWAmp = "&Work Offline";
		private String m_WorkFlow = "Workflow";
		private String m_WorkflowNotes = "Workflow steps selected by options above.  Optional steps are enclosed in []";
		private String m_WwwPrtrackerCom = "&www.prtracker.example";
		private String m_Yes = "Yes";
		private String m_YesWAmp = "&Yes";
		private String m_YouMayNotEditProtectedText = "You may not edit protected text";
		/// <summary>
		/// A fixed sentence with no placeholder, so it does not name the file that had zero length.
		/// </summary>
		private String m_ZeroLengthFileWarning = "PR-Tracker attempted to upload a zero length file.";
		
		
	}
}
