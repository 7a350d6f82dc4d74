using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using System.Data;
using System.Diagnostics;
using Infragistics.Win.UltraWinTabbedMdi;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Viewer;

namespace Fenrerix
{
  /// <summary>
  /// Main list window for one project. It shows the rows of the current query in the current view
  /// and sends each toolbar or menu tool click to the matching action. The constructor registers
  /// the form with Program.AddForm, and the Closed handler removes it again.
  /// </summary>
  public class ProblemListForm : System.Windows.Forms.Form
  {
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraListToolbars;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainDialogBase_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainDialogBase_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainDialogBase_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainDialogBase_Toolbars_Dock_Area_Right;

    private System.Windows.Forms.ImageList imageListMain;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea2;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea3;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PrintDialog printDialog1;
    private System.Windows.Forms.Splitter splitter1;
    private Infragistics.Win.Printing.UltraPrintDocument ultraPrintDocument1;
    internal Infragistics.Win.UltraWinGrid.UltraGrid uGridProblemList;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea4;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea5;
    private Infragistics.Win.UltraWinStatusBar.UltraStatusBar uStatusBar;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea6;
    private ProjectConfiguration m_ProjectConfiguration;
    private View m_CurrentView;
    private Infragistics.Win.UltraWinGrid.UltraGridPrintDocument ultraGridPrintDocument1;
    private Query m_CurrentQuery;
    private SaveFileDialog saveFileDialog1;
    private PrivilegeEvaluator m_PrivilegeEvaluator;
    
    public ProjectConfiguration ProjectConfiguration
    {
      get { return m_ProjectConfiguration; }
      set { m_ProjectConfiguration = value; }
    }
    
    private bool m_InitializingProblemList = false;

    #region Constructor and destructor
    /// <summary>
    /// The configuration must be stored before InitializeMenuAndToolbar, because the view, query
    /// and reports menus filter their entries by this project's ProblemReportConfiguration.
    /// m_CurrentView and m_PrivilegeEvaluator are only set in the Load handler, so nothing in the
    /// constructor may use them.
    /// </summary>
    public ProblemListForm(ProjectConfiguration projectConfiguration)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();


      m_ProjectConfiguration = projectConfiguration;

      InitializeMenuAndToolbar();
      // The startup query is chosen here, but it does not run until DoViewQuery is called.
      m_CurrentQuery = Program.QuerySettings.StartupQuery(m_ProjectConfiguration.ProblemReportConfiguration,
                                                      Program.ViewSettings);

      // Right-clicking the grid opens the "EditPR" popup. uGridProblemList_MouseDown activates the
      // row under the pointer first, so the popup's actions apply to that row.
      ultraListToolbars.SetContextMenuUltra(uGridProblemList, "EditPR");


      Program.AddForm(this);
      uStatusBar.Panels["StopUpdate"].Text = Program.Text.StopUpdate;
    }
    /// <summary>
    /// Clean up any resources being used.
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
    #endregion

    #region Microsoft generated code
    private void InitializeComponent()
    {
    	this.components = new System.ComponentModel.Container();
    	Infragistics.Win.UltraWinToolbars.UltraToolbar ToolbarFileMenus = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ToolbarFileMenus");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem List");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assign");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Postpone");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Investigate");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Resolve");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Verify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fail");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Append");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Goto Problem");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchText");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchWithin");
    	Infragistics.Win.UltraWinToolbars.ComboBoxTool SearchFor = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("SearchFor");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Query");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Startup Query");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
    	Infragistics.Win.UltraWinToolbars.ButtonTool AssignedToQuery = new Infragistics.Win.UltraWinToolbars.ButtonTool("AssignedToQuery");
    	Infragistics.Win.UltraWinToolbars.UltraToolbar MainMenuBar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenuBar");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool File = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Edit = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool View = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Query = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Query");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Reports = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Reports");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Tools = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Setup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Help = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool File1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Problem To Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Problems To Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Excel");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer Setup");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problems in List");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem List");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Cache");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool View1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New View");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Views");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Options");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Default View");
    	Infragistics.Win.UltraWinToolbars.ListTool UserDefinedViews = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedViews");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Problem To Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy Problems To Project");
    	Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Problem As Text");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Problems As Text");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem");
    	Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problems in List");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Problem List");
    	Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer Setup");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Edit1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assign");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Postpone");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Investigate");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Resolve");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Verify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fail");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Append");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Goto Problem");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Query1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Query");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Query");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Queries");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("List All Problems");
    	Infragistics.Win.UltraWinToolbars.ButtonTool AssignedToQuery1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AssignedToQuery");
    	Infragistics.Win.UltraWinToolbars.ListTool UserDefinedQueries = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedQueries");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Setup1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configure Current Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool License = new Infragistics.Win.UltraWinToolbars.ButtonTool("License");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Users");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Projects");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Email Notification");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Administrator Contact");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assign");
    	Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
    	Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Postpone");
    	Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Investigate");
    	Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Resolve");
    	Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Verify");
    	Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fail");
    	Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
    	Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Append");
    	Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify");
    	Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
    	Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Goto Problem");
    	Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Query");
    	Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Queries");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
    	Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("List All Problems");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configure Current Project");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New View");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Views");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Options");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Default View");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Startup Query");
    	Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AssignedToQuery");
    	Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchWithin");
    	Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchText");
    	Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool EditPR = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditPR");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Assign");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Postpone");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Investigate");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Resolve");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Verify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fail");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Append");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Project");
    	Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Project");
    	Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("License");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Users");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Projects");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Email Notification");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Administrator Contact");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HTML Report Generator");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Repair Utility");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Reports");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
    	Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool133 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
    	Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Reports1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Reports");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Reports");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool134 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load Report Designer");
    	Infragistics.Win.UltraWinToolbars.ListTool DynamicReports = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedReports");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Help1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Technical Support");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Technical Support");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool135 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Manage Cache");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool136 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import Database");
    	Infragistics.Win.UltraWinToolbars.PopupMenuTool Tools1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HTML Report Generator");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Repair Utility");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import Database");
    	Infragistics.Win.UltraWinToolbars.ListTool UserDefinedViews1 = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedViews");
    	Infragistics.Win.UltraWinToolbars.ListTool UserDefinedQueries1 = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedQueries");
    	Infragistics.Win.UltraWinToolbars.ListTool UserDefinedReports1 = new Infragistics.Win.UltraWinToolbars.ListTool("UserDefinedReports");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StatusSummary");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WorkRemainingSummary");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WorkRemainingUP");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WorkRemainingUPT");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool127 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransactionLog");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DailyTransactionSummary");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool129 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WeeklyTransactionSummary");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool130 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DailyTransactionSummaryByPriority");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool131 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WeeklyTransactionSummaryByPriority");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool132 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DetectionMethods");
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool137 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load Report Designer");
    	Infragistics.Win.UltraWinToolbars.ComboBoxTool SearchFor1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("SearchFor");
    	Infragistics.Win.ValueList SearchFor_ValueList = new Infragistics.Win.ValueList(0);
    	Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool138 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Excel");
    	Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
    	Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    	Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    	Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
    	Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProblemListForm));
    	this.ultraListToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
    	this.imageListMain = new System.Windows.Forms.ImageList(this.components);
    	this._MainDialogBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this._MainDialogBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this._MainDialogBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.ultraToolbarsDockArea1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.ultraToolbarsDockArea2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.ultraToolbarsDockArea3 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.printDialog1 = new System.Windows.Forms.PrintDialog();
    	this.ultraPrintDocument1 = new Infragistics.Win.Printing.UltraPrintDocument(this.components);
    	this.splitter1 = new System.Windows.Forms.Splitter();
    	this.uGridProblemList = new Infragistics.Win.UltraWinGrid.UltraGrid();
    	this.ultraToolbarsDockArea4 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.ultraToolbarsDockArea5 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.ultraToolbarsDockArea6 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    	this.uStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
    	this.ultraGridPrintDocument1 = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument(this.components);
    	this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
    	((System.ComponentModel.ISupportInitialize)(this.ultraListToolbars)).BeginInit();
    	((System.ComponentModel.ISupportInitialize)(this.uGridProblemList)).BeginInit();
    	this.SuspendLayout();
    	// 
    	// ultraListToolbars
    	// 
    	this.ultraListToolbars.DesignerFlags = 1;
    	this.ultraListToolbars.DockWithinContainer = this;
    	this.ultraListToolbars.ImageListSmall = this.imageListMain;
    	this.ultraListToolbars.LockToolbars = true;
    	this.ultraListToolbars.MdiMergeable = false;
    	this.ultraListToolbars.RuntimeCustomizationOptions = ((Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions)(0));
    	this.ultraListToolbars.ShowFullMenusDelay = 500;
    	this.ultraListToolbars.ShowQuickCustomizeButton = false;
    	ToolbarFileMenus.DockedColumn = 0;
    	ToolbarFileMenus.DockedRow = 1;
    	ToolbarFileMenus.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
    	ToolbarFileMenus.ShowInToolbarList = false;
    	ButtonTool19.InstanceProps.IsFirstInGroup = true;
    	ButtonTool27.InstanceProps.IsFirstInGroup = true;
    	ButtonTool30.InstanceProps.IsFirstInGroup = true;
    	ToolbarFileMenus.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool59,
			ButtonTool60,
			ButtonTool61,
			ButtonTool18,
			ButtonTool19,
			ButtonTool20,
			ButtonTool21,
			ButtonTool22,
			ButtonTool23,
			ButtonTool24,
			ButtonTool25,
			ButtonTool26,
			ButtonTool27,
			ButtonTool28,
			ButtonTool29,
			ButtonTool30,
			ButtonTool31,
			SearchFor,
			ButtonTool32,
			ButtonTool33,
			ButtonTool34,
			AssignedToQuery});
    	MainMenuBar.DockedColumn = 0;
    	MainMenuBar.DockedRow = 0;
    	MainMenuBar.IsMainMenuBar = true;
    	MainMenuBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			File,
			Edit,
			View,
			Query,
			Reports,
			Tools,
			Setup,
			Help});
    	this.ultraListToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ToolbarFileMenus,
			MainMenuBar});
    	this.ultraListToolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
    	this.ultraListToolbars.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
    	this.ultraListToolbars.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
    	File1.SharedProps.Caption = resources.GetString("resource.Caption");
    	ButtonTool64.InstanceProps.IsFirstInGroup = true;
    	ButtonTool66.InstanceProps.IsFirstInGroup = true;
    	ButtonTool67.InstanceProps.IsFirstInGroup = true;
    	ButtonTool71.InstanceProps.IsFirstInGroup = true;
    	File1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool62,
			ButtonTool63,
			ButtonTool64,
			ButtonTool65,
			ButtonTool66,
			ButtonTool67,
			ButtonTool68,
			ButtonTool69,
			ButtonTool70,
			ButtonTool71,
			ButtonTool72,
			ButtonTool73});
    	View1.SharedProps.Caption = resources.GetString("resource.Caption1");
    	View1.SharedProps.MergeOrder = 2;
    	ButtonTool77.InstanceProps.IsFirstInGroup = true;
    	View1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool74,
			ButtonTool75,
			ButtonTool76,
			ButtonTool77,
			UserDefinedViews});
    	ButtonTool78.SharedProps.Caption = resources.GetString("resource.Caption2");
    	ButtonTool78.SharedProps.MergeOrder = 2;
    	appearance8.Image = 14;
    	ButtonTool79.SharedProps.AppearancesSmall.Appearance = appearance8;
    	ButtonTool79.SharedProps.Caption = resources.GetString("resource.Caption3");
    	ButtonTool79.SharedProps.MergeOrder = 3;
    	ButtonTool80.SharedProps.Caption = resources.GetString("resource.Caption4");
    	ButtonTool80.SharedProps.MergeOrder = 4;
    	ButtonTool80.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
    	ButtonTool81.SharedProps.Caption = resources.GetString("resource.Caption5");
    	ButtonTool81.SharedProps.MergeOrder = 5;
    	appearance9.Image = 17;
    	ButtonTool82.SharedProps.AppearancesSmall.Appearance = appearance9;
    	ButtonTool82.SharedProps.Caption = resources.GetString("resource.Caption6");
    	ButtonTool82.SharedProps.MergeOrder = 7;
    	ButtonTool82.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
    	ButtonTool83.SharedProps.Caption = resources.GetString("resource.Caption7");
    	ButtonTool83.SharedProps.MergeOrder = 8;
    	appearance22.Image = 0;
    	ButtonTool84.SharedProps.AppearancesSmall.Appearance = appearance22;
    	ButtonTool84.SharedProps.Caption = resources.GetString("resource.Caption8");
    	ButtonTool84.SharedProps.MergeOrder = 9;
    	ButtonTool85.SharedProps.Caption = resources.GetString("resource.Caption9");
    	ButtonTool85.SharedProps.MergeOrder = 6;
    	Edit1.SharedProps.Caption = resources.GetString("resource.Caption10");
    	Edit1.SharedProps.MergeOrder = 1;
    	ButtonTool87.InstanceProps.IsFirstInGroup = true;
    	ButtonTool94.InstanceProps.IsFirstInGroup = true;
    	Edit1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool86,
			ButtonTool87,
			ButtonTool88,
			ButtonTool89,
			ButtonTool90,
			ButtonTool91,
			ButtonTool92,
			ButtonTool93,
			ButtonTool94,
			ButtonTool95,
			ButtonTool96,
			ButtonTool97});
    	Query1.SharedProps.Caption = resources.GetString("resource.Caption11");
    	Query1.SharedProps.MergeOrder = 3;
    	ButtonTool100.InstanceProps.IsFirstInGroup = true;
    	Query1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool98,
			ButtonTool99,
			ButtonTool100,
			ButtonTool101,
			AssignedToQuery1,
			UserDefinedQueries});
    	Setup1.SharedProps.Caption = resources.GetString("resource.Caption12");
    	License.InstanceProps.IsFirstInGroup = true;
    	Setup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool102,
			License,
			ButtonTool103,
			ButtonTool104,
			ButtonTool105,
			ButtonTool106});
    	appearance12.Image = 19;
    	ButtonTool7.SharedProps.AppearancesSmall.Appearance = appearance12;
    	ButtonTool7.SharedProps.Caption = resources.GetString("resource.Caption13");
    	ButtonTool7.SharedProps.MergeType = Infragistics.Win.UltraWinToolbars.MenuMergeType.Add;
    	appearance13.Image = 2;
    	ButtonTool8.SharedProps.AppearancesSmall.Appearance = appearance13;
    	ButtonTool8.SharedProps.Caption = resources.GetString("resource.Caption14");
    	ButtonTool8.SharedProps.MergeType = Infragistics.Win.UltraWinToolbars.MenuMergeType.Add;
    	appearance14.Image = 15;
    	ButtonTool9.SharedProps.AppearancesSmall.Appearance = appearance14;
    	ButtonTool9.SharedProps.Caption = resources.GetString("resource.Caption15");
    	ButtonTool9.SharedProps.MergeType = Infragistics.Win.UltraWinToolbars.MenuMergeType.Add;
    	appearance15.Image = 13;
    	ButtonTool10.SharedProps.AppearancesSmall.Appearance = appearance15;
    	ButtonTool10.SharedProps.Caption = resources.GetString("resource.Caption16");
    	ButtonTool10.SharedProps.MergeType = Infragistics.Win.UltraWinToolbars.MenuMergeType.Add;
    	appearance16.Image = 29;
    	ButtonTool11.SharedProps.AppearancesSmall.Appearance = appearance16;
    	ButtonTool11.SharedProps.Caption = resources.GetString("resource.Caption17");
    	appearance17.Image = 27;
    	ButtonTool12.SharedProps.AppearancesSmall.Appearance = appearance17;
    	ButtonTool12.SharedProps.Caption = resources.GetString("resource.Caption18");
    	appearance18.Image = 28;
    	ButtonTool13.SharedProps.AppearancesSmall.Appearance = appearance18;
    	ButtonTool13.SharedProps.Caption = resources.GetString("resource.Caption19");
    	appearance19.Image = 10;
    	ButtonTool14.SharedProps.AppearancesSmall.Appearance = appearance19;
    	ButtonTool14.SharedProps.Caption = resources.GetString("resource.Caption20");
    	appearance20.Image = 8;
    	ButtonTool15.SharedProps.AppearancesSmall.Appearance = appearance20;
    	ButtonTool15.SharedProps.Caption = resources.GetString("resource.Caption21");
    	appearance21.Image = 7;
    	ButtonTool16.SharedProps.AppearancesSmall.Appearance = appearance21;
    	ButtonTool16.SharedProps.Caption = resources.GetString("resource.Caption22");
    	appearance23.Image = 6;
    	ButtonTool17.SharedProps.AppearancesSmall.Appearance = appearance23;
    	ButtonTool17.SharedProps.Caption = resources.GetString("resource.Caption23");
    	appearance25.Image = 30;
    	ButtonTool36.SharedProps.AppearancesSmall.Appearance = appearance25;
    	ButtonTool36.SharedProps.Caption = resources.GetString("resource.Caption24");
    	ButtonTool36.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
    	appearance26.Image = 23;
    	ButtonTool37.SharedProps.AppearancesSmall.Appearance = appearance26;
    	ButtonTool37.SharedProps.Caption = resources.GetString("resource.Caption25");
    	ButtonTool37.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
    	ButtonTool38.SharedProps.Caption = resources.GetString("resource.Caption26");
    	appearance27.Image = 25;
    	ButtonTool39.SharedProps.AppearancesSmall.Appearance = appearance27;
    	ButtonTool39.SharedProps.Caption = resources.GetString("resource.Caption27");
    	ButtonTool39.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
    	ButtonTool40.SharedProps.Caption = resources.GetString("resource.Caption28");
    	ButtonTool40.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F4;
    	ButtonTool41.SharedProps.Caption = resources.GetString("resource.Caption29");
    	ButtonTool42.SharedProps.Caption = resources.GetString("resource.Caption30");
    	ButtonTool43.SharedProps.Caption = resources.GetString("resource.Caption31");
    	ButtonTool44.SharedProps.Caption = resources.GetString("resource.Caption32");
    	ButtonTool45.SharedProps.Caption = resources.GetString("resource.Caption33");
    	ButtonTool45.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F2;
    	appearance30.Image = 24;
    	ButtonTool46.SharedProps.AppearancesSmall.Appearance = appearance30;
    	ButtonTool46.SharedProps.Caption = resources.GetString("resource.Caption34");
    	appearance31.Image = 22;
    	ButtonTool47.SharedProps.AppearancesSmall.Appearance = appearance31;
    	ButtonTool47.SharedProps.Caption = resources.GetString("resource.Caption35");
    	ButtonTool47.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F8;
    	appearance32.Image = 18;
    	ButtonTool48.SharedProps.AppearancesSmall.Appearance = appearance32;
    	ButtonTool48.SharedProps.Caption = resources.GetString("resource.Caption36");
    	appearance33.Image = 5;
    	ButtonTool49.SharedProps.AppearancesSmall.Appearance = appearance33;
    	ButtonTool49.SharedProps.Caption = resources.GetString("resource.Caption37");
    	EditPR.SharedProps.Caption = resources.GetString("resource.Caption38");
    	ButtonTool57.InstanceProps.IsFirstInGroup = true;
    	EditPR.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool50,
			ButtonTool51,
			ButtonTool52,
			ButtonTool53,
			ButtonTool54,
			ButtonTool55,
			ButtonTool56,
			ButtonTool57,
			ButtonTool58,
			ButtonTool113});
    	appearance29.Image = 11;
    	ButtonTool2.SharedProps.AppearancesSmall.Appearance = appearance29;
    	ButtonTool2.SharedProps.Caption = resources.GetString("resource.Caption39");
    	ButtonTool2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
    	appearance34.Image = 21;
    	ButtonTool3.SharedProps.AppearancesSmall.Appearance = appearance34;
    	ButtonTool3.SharedProps.Caption = resources.GetString("resource.Caption40");
    	ButtonTool4.SharedProps.Caption = resources.GetString("resource.Caption41");
    	ButtonTool5.SharedProps.Caption = resources.GetString("resource.Caption42");
    	ButtonTool6.SharedProps.Caption = resources.GetString("resource.Caption43");
    	ButtonTool107.SharedProps.Caption = resources.GetString("resource.Caption44");
    	ButtonTool108.SharedProps.Caption = resources.GetString("resource.Caption45");
    	ButtonTool109.SharedProps.Caption = resources.GetString("resource.Caption46");
    	ButtonTool110.SharedProps.Caption = resources.GetString("resource.Caption47");
    	ButtonTool111.SharedProps.Caption = resources.GetString("resource.Caption48");
    	appearance35.Image = 3;
    	ButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance35;
    	ButtonTool1.SharedProps.Caption = resources.GetString("resource.Caption49");
    	appearance36.Image = 4;
    	ButtonTool133.SharedProps.AppearancesSmall.Appearance = appearance36;
    	ButtonTool133.SharedProps.Caption = resources.GetString("resource.Caption50");
    	ButtonTool133.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
    	Reports1.SharedProps.Caption = resources.GetString("resource.Caption51");
    	ButtonTool112.InstanceProps.IsFirstInGroup = true;
    	Reports1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool112,
			ButtonTool134,
			DynamicReports});
    	Help1.SharedProps.Caption = resources.GetString("resource.Caption52");
    	ButtonTool114.InstanceProps.IsFirstInGroup = true;
    	ButtonTool115.InstanceProps.IsFirstInGroup = true;
    	Help1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool114,
			ButtonTool115,
			ButtonTool116});
    	ButtonTool117.SharedProps.Caption = resources.GetString("resource.Caption53");
    	ButtonTool135.SharedProps.Caption = resources.GetString("resource.Caption54");
    	ButtonTool118.SharedProps.Caption = resources.GetString("resource.Caption55");
    	ButtonTool136.SharedProps.Caption = resources.GetString("resource.Caption56");
    	ButtonTool136.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
    	ButtonTool119.SharedProps.Caption = resources.GetString("resource.Caption57");
    	Tools1.SharedProps.Caption = resources.GetString("resource.Caption58");
    	Tools1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ButtonTool120,
			ButtonTool121,
			ButtonTool122});
    	UserDefinedViews1.DisplayCheckmark = false;
    	UserDefinedViews1.SharedProps.Caption = resources.GetString("resource.Caption59");
    	UserDefinedViews1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
    	UserDefinedQueries1.DisplayCheckmark = false;
    	UserDefinedQueries1.SharedProps.Caption = resources.GetString("resource.Caption60");
    	UserDefinedReports1.DisplayCheckmark = false;
    	UserDefinedReports1.SharedProps.Caption = resources.GetString("resource.Caption61");
    	ButtonTool123.SharedProps.Caption = resources.GetString("resource.Caption62");
    	ButtonTool124.SharedProps.Caption = resources.GetString("resource.Caption63");
    	ButtonTool125.SharedProps.Caption = resources.GetString("resource.Caption64");
    	ButtonTool126.SharedProps.Caption = resources.GetString("resource.Caption65");
    	ButtonTool127.SharedProps.Caption = resources.GetString("resource.Caption66");
    	ButtonTool128.SharedProps.Caption = resources.GetString("resource.Caption67");
    	ButtonTool129.SharedProps.Caption = resources.GetString("resource.Caption68");
    	ButtonTool130.SharedProps.Caption = resources.GetString("resource.Caption69");
    	ButtonTool131.SharedProps.Caption = resources.GetString("resource.Caption70");
    	ButtonTool132.SharedProps.Caption = resources.GetString("resource.Caption71");
    	ButtonTool137.SharedProps.Caption = resources.GetString("resource.Caption72");
    	SearchFor1.AutoComplete = true;
    	SearchFor1.DropDownStyle = Infragistics.Win.DropDownStyle.Default;
    	SearchFor1.SharedProps.Caption = resources.GetString("resource.Caption73");
    	SearchFor1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
    	SearchFor1.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText");
    	SearchFor_ValueList.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
    	SearchFor_ValueList.Key = "SearchFor";
    	SearchFor1.ValueList = SearchFor_ValueList;
    	SearchFor1.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.Top;
    	ButtonTool138.SharedProps.Caption = resources.GetString("resource.Caption74");
    	this.ultraListToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			File1,
			View1,
			ButtonTool78,
			ButtonTool79,
			ButtonTool80,
			ButtonTool81,
			ButtonTool82,
			ButtonTool83,
			ButtonTool84,
			ButtonTool85,
			Edit1,
			Query1,
			Setup1,
			ButtonTool7,
			ButtonTool8,
			ButtonTool9,
			ButtonTool10,
			ButtonTool11,
			ButtonTool12,
			ButtonTool13,
			ButtonTool14,
			ButtonTool15,
			ButtonTool16,
			ButtonTool17,
			ButtonTool36,
			ButtonTool37,
			ButtonTool38,
			ButtonTool39,
			ButtonTool40,
			ButtonTool41,
			ButtonTool42,
			ButtonTool43,
			ButtonTool44,
			ButtonTool45,
			ButtonTool46,
			ButtonTool47,
			ButtonTool48,
			ButtonTool49,
			EditPR,
			ButtonTool2,
			ButtonTool3,
			ButtonTool4,
			ButtonTool5,
			ButtonTool6,
			ButtonTool107,
			ButtonTool108,
			ButtonTool109,
			ButtonTool110,
			ButtonTool111,
			ButtonTool1,
			ButtonTool133,
			Reports1,
			Help1,
			ButtonTool117,
			ButtonTool135,
			ButtonTool118,
			ButtonTool136,
			ButtonTool119,
			Tools1,
			UserDefinedViews1,
			UserDefinedQueries1,
			UserDefinedReports1,
			ButtonTool123,
			ButtonTool124,
			ButtonTool125,
			ButtonTool126,
			ButtonTool127,
			ButtonTool128,
			ButtonTool129,
			ButtonTool130,
			ButtonTool131,
			ButtonTool132,
			ButtonTool137,
			SearchFor1,
			ButtonTool138});
    	this.ultraListToolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraListToolbars_ToolClick);
    	// 
    	// imageListMain
    	// 
    	this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
    	this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
    	this.imageListMain.Images.SetKeyName(0, "Print.png");
    	this.imageListMain.Images.SetKeyName(1, "Print-Options.png");
    	this.imageListMain.Images.SetKeyName(2, "New.png");
    	this.imageListMain.Images.SetKeyName(3, "About.png");
    	this.imageListMain.Images.SetKeyName(4, "Help-2.png");
    	this.imageListMain.Images.SetKeyName(5, "Search.png");
    	this.imageListMain.Images.SetKeyName(6, "Delete.png");
    	this.imageListMain.Images.SetKeyName(7, "Pen.png");
    	this.imageListMain.Images.SetKeyName(8, "Write-Letter.png");
    	this.imageListMain.Images.SetKeyName(9, "Tools.png");
    	this.imageListMain.Images.SetKeyName(10, "Exit.png");
    	this.imageListMain.Images.SetKeyName(11, "Open.png");
    	this.imageListMain.Images.SetKeyName(12, "Move To.png");
    	this.imageListMain.Images.SetKeyName(13, "Zoom.png");
    	this.imageListMain.Images.SetKeyName(14, "Copy To.png");
    	this.imageListMain.Images.SetKeyName(15, "Clock.png");
    	this.imageListMain.Images.SetKeyName(16, "Preview.png");
    	this.imageListMain.Images.SetKeyName(17, "Print Problem.png");
    	this.imageListMain.Images.SetKeyName(18, "Search Within.png");
    	this.imageListMain.Images.SetKeyName(19, "Direct Mail To.png");
    	this.imageListMain.Images.SetKeyName(20, "Import.png");
    	this.imageListMain.Images.SetKeyName(21, "New Project.png");
    	this.imageListMain.Images.SetKeyName(22, "Assigned To Query.png");
    	this.imageListMain.Images.SetKeyName(23, "New Query.png");
    	this.imageListMain.Images.SetKeyName(24, "Startup Query.png");
    	this.imageListMain.Images.SetKeyName(25, "Refresh Query.png");
    	this.imageListMain.Images.SetKeyName(26, "Spanner.png");
    	this.imageListMain.Images.SetKeyName(27, "Verify.png");
    	this.imageListMain.Images.SetKeyName(28, "Fail.png");
    	this.imageListMain.Images.SetKeyName(29, "Resolve.png");
    	this.imageListMain.Images.SetKeyName(30, "Goto.png");
    	// 
    	// _MainDialogBase_Toolbars_Dock_Area_Top
    	// 
    	this._MainDialogBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this._MainDialogBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
    	this._MainDialogBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
    	this._MainDialogBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this._MainDialogBase_Toolbars_Dock_Area_Top, "_MainDialogBase_Toolbars_Dock_Area_Top");
    	this._MainDialogBase_Toolbars_Dock_Area_Top.Name = "_MainDialogBase_Toolbars_Dock_Area_Top";
    	this._MainDialogBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// _MainDialogBase_Toolbars_Dock_Area_Bottom
    	// 
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this._MainDialogBase_Toolbars_Dock_Area_Bottom, "_MainDialogBase_Toolbars_Dock_Area_Bottom");
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.Name = "_MainDialogBase_Toolbars_Dock_Area_Bottom";
    	this._MainDialogBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// _MainDialogBase_Toolbars_Dock_Area_Left
    	// 
    	this._MainDialogBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this._MainDialogBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
    	this._MainDialogBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    	this._MainDialogBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this._MainDialogBase_Toolbars_Dock_Area_Left, "_MainDialogBase_Toolbars_Dock_Area_Left");
    	this._MainDialogBase_Toolbars_Dock_Area_Left.Name = "_MainDialogBase_Toolbars_Dock_Area_Left";
    	this._MainDialogBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// _MainDialogBase_Toolbars_Dock_Area_Right
    	// 
    	this._MainDialogBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this._MainDialogBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
    	this._MainDialogBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    	this._MainDialogBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this._MainDialogBase_Toolbars_Dock_Area_Right, "_MainDialogBase_Toolbars_Dock_Area_Right");
    	this._MainDialogBase_Toolbars_Dock_Area_Right.Name = "_MainDialogBase_Toolbars_Dock_Area_Right";
    	this._MainDialogBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// ultraToolbarsDockArea1
    	// 
    	this.ultraToolbarsDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea1.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    	this.ultraToolbarsDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea1, "ultraToolbarsDockArea1");
    	this.ultraToolbarsDockArea1.Name = "ultraToolbarsDockArea1";
    	this.ultraToolbarsDockArea1.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// ultraToolbarsDockArea2
    	// 
    	this.ultraToolbarsDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea2.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    	this.ultraToolbarsDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea2, "ultraToolbarsDockArea2");
    	this.ultraToolbarsDockArea2.Name = "ultraToolbarsDockArea2";
    	this.ultraToolbarsDockArea2.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// ultraToolbarsDockArea3
    	// 
    	this.ultraToolbarsDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea3.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    	this.ultraToolbarsDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea3, "ultraToolbarsDockArea3");
    	this.ultraToolbarsDockArea3.Name = "ultraToolbarsDockArea3";
    	this.ultraToolbarsDockArea3.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// printDialog1
    	// 
    	this.printDialog1.Document = this.ultraPrintDocument1;
    	// 
    	// splitter1
    	// 
    	resources.ApplyResources(this.splitter1, "splitter1");
    	this.splitter1.Name = "splitter1";
    	this.splitter1.TabStop = false;
    	// 
    	// uGridProblemList
    	// 
    	appearance2.BackColor = System.Drawing.SystemColors.Window;
    	appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
    	appearance2.TextHAlign = Infragistics.Win.HAlign.Left;
    	appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
    	this.uGridProblemList.DisplayLayout.Appearance = appearance2;
    	this.uGridProblemList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
    	this.uGridProblemList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
    	this.uGridProblemList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
    	appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
    	appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
    	appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
    	appearance3.BorderColor = System.Drawing.SystemColors.Window;
    	this.uGridProblemList.DisplayLayout.GroupByBox.Appearance = appearance3;
    	appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
    	this.uGridProblemList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
    	this.uGridProblemList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
    	this.uGridProblemList.DisplayLayout.GroupByBox.Prompt = resources.GetString("uGridProblemList.DisplayLayout.GroupByBox.Prompt");
    	appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
    	appearance5.BackColor2 = System.Drawing.SystemColors.Control;
    	appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
    	appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
    	this.uGridProblemList.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
    	appearance6.BackColor = System.Drawing.SystemColors.Window;
    	appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
    	this.uGridProblemList.DisplayLayout.Override.ActiveCellAppearance = appearance6;
    	appearance7.BackColor = System.Drawing.SystemColors.Highlight;
    	appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
    	this.uGridProblemList.DisplayLayout.Override.ActiveRowAppearance = appearance7;
    	this.uGridProblemList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
    	this.uGridProblemList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
    	this.uGridProblemList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
    	appearance24.BackColor = System.Drawing.SystemColors.Window;
    	this.uGridProblemList.DisplayLayout.Override.CardAreaAppearance = appearance24;
    	appearance28.BorderColor = System.Drawing.Color.Silver;
    	appearance28.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
    	this.uGridProblemList.DisplayLayout.Override.CellAppearance = appearance28;
    	this.uGridProblemList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
    	this.uGridProblemList.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
    	this.uGridProblemList.DisplayLayout.Override.CellPadding = 0;
    	appearance37.BackColor = System.Drawing.SystemColors.Control;
    	appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
    	appearance37.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
    	appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
    	appearance37.BorderColor = System.Drawing.SystemColors.Window;
    	this.uGridProblemList.DisplayLayout.Override.GroupByRowAppearance = appearance37;
    	appearance38.TextHAlign = Infragistics.Win.HAlign.Left;
    	this.uGridProblemList.DisplayLayout.Override.HeaderAppearance = appearance38;
    	this.uGridProblemList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
    	this.uGridProblemList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
    	appearance39.BackColor = System.Drawing.SystemColors.Window;
    	appearance39.BorderColor = System.Drawing.Color.Silver;
    	this.uGridProblemList.DisplayLayout.Override.RowAppearance = appearance39;
    	this.uGridProblemList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
    	this.uGridProblemList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
    	this.uGridProblemList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
    	this.uGridProblemList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
    	appearance40.BackColor = System.Drawing.SystemColors.ControlLight;
    	this.uGridProblemList.DisplayLayout.Override.TemplateAddRowAppearance = appearance40;
    	this.uGridProblemList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
    	resources.ApplyResources(this.uGridProblemList, "uGridProblemList");
    	this.uGridProblemList.Name = "uGridProblemList";
    	this.uGridProblemList.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
    	this.uGridProblemList.InitializePrint += new Infragistics.Win.UltraWinGrid.InitializePrintEventHandler(this.uGridProblemList_InitializePrint);
    	this.uGridProblemList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uGridProblemList_MouseDown);
    	this.uGridProblemList.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.uGridProblemList_AfterColPosChanged);
    	this.uGridProblemList.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.uGridProblemList_BeforeRowActivate);
    	this.uGridProblemList.Enter += new System.EventHandler(this.uGridProblemList_Enter);
    	this.uGridProblemList.AfterRowActivate += new System.EventHandler(this.uGridProblemList_AfterRowActivate);
    	this.uGridProblemList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uGridProblemList_KeyDown);
    	this.uGridProblemList.BeforeRowDeactivate += new System.ComponentModel.CancelEventHandler(this.uGridProblemList_BeforeRowDeactivate);
    	this.uGridProblemList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.uGridProblemList_DoubleClickRow);
    	// 
    	// ultraToolbarsDockArea4
    	// 
    	this.ultraToolbarsDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea4.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea4.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    	this.ultraToolbarsDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea4, "ultraToolbarsDockArea4");
    	this.ultraToolbarsDockArea4.Name = "ultraToolbarsDockArea4";
    	this.ultraToolbarsDockArea4.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// ultraToolbarsDockArea5
    	// 
    	this.ultraToolbarsDockArea5.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea5.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea5.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    	this.ultraToolbarsDockArea5.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea5, "ultraToolbarsDockArea5");
    	this.ultraToolbarsDockArea5.Name = "ultraToolbarsDockArea5";
    	this.ultraToolbarsDockArea5.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// ultraToolbarsDockArea6
    	// 
    	this.ultraToolbarsDockArea6.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    	this.ultraToolbarsDockArea6.BackColor = System.Drawing.SystemColors.Control;
    	this.ultraToolbarsDockArea6.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    	this.ultraToolbarsDockArea6.ForeColor = System.Drawing.SystemColors.ControlText;
    	resources.ApplyResources(this.ultraToolbarsDockArea6, "ultraToolbarsDockArea6");
    	this.ultraToolbarsDockArea6.Name = "ultraToolbarsDockArea6";
    	this.ultraToolbarsDockArea6.ToolbarsManager = this.ultraListToolbars;
    	// 
    	// uStatusBar
    	// 
    	resources.ApplyResources(this.uStatusBar, "uStatusBar");
    	this.uStatusBar.Name = "uStatusBar";
    	ultraStatusPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
    	ultraStatusPanel1.Key = "StatusText";
    	ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Adjustable;
    	ultraStatusPanel1.Width = 0;
    	appearance1.BackColor = System.Drawing.Color.LavenderBlush;
    	ultraStatusPanel2.Appearance = appearance1;
    	ultraStatusPanel2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
    	ultraStatusPanel2.Key = "Offline";
    	ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
    	resources.ApplyResources(ultraStatusPanel2, "ultraStatusPanel2");
    	ultraStatusPanel3.Key = "StopUpdate";
    	ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
    	ultraStatusPanel3.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Button;
    	resources.ApplyResources(ultraStatusPanel3, "ultraStatusPanel3");
    	this.uStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
			ultraStatusPanel1,
			ultraStatusPanel2,
			ultraStatusPanel3});
    	this.uStatusBar.ButtonClick += new Infragistics.Win.UltraWinStatusBar.PanelEventHandler(this.uStatusBar_ButtonClick);
    	// 
    	// ultraGridPrintDocument1
    	// 
    	this.ultraGridPrintDocument1.Grid = this.uGridProblemList;
    	// 
    	// ProblemListForm
    	// 
    	resources.ApplyResources(this, "$this");
    	this.Controls.Add(this.splitter1);
    	this.Controls.Add(this.uGridProblemList);
    	this.Controls.Add(this.ultraToolbarsDockArea6);
    	this.Controls.Add(this.ultraToolbarsDockArea3);
    	this.Controls.Add(this._MainDialogBase_Toolbars_Dock_Area_Right);
    	this.Controls.Add(this._MainDialogBase_Toolbars_Dock_Area_Left);
    	this.Controls.Add(this.ultraToolbarsDockArea2);
    	this.Controls.Add(this.ultraToolbarsDockArea5);
    	this.Controls.Add(this.ultraToolbarsDockArea4);
    	this.Controls.Add(this.ultraToolbarsDockArea1);
    	this.Controls.Add(this._MainDialogBase_Toolbars_Dock_Area_Top);
    	this.Controls.Add(this._MainDialogBase_Toolbars_Dock_Area_Bottom);
    	this.Controls.Add(this.uStatusBar);
    	this.Name = "ProblemListForm";
    	this.Deactivate += new System.EventHandler(this.ProblemListForm_Deactivate);
    	this.Load += new System.EventHandler(this.ProblemListForm_Load);
    	this.Closed += new System.EventHandler(this.ProblemListForm_Closed);
    	this.Activated += new System.EventHandler(this.Form_Activated);
    	this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProblemListForm_FormClosing);
    	((System.ComponentModel.ISupportInitialize)(this.ultraListToolbars)).EndInit();
    	((System.ComponentModel.ISupportInitialize)(this.uGridProblemList)).EndInit();
    	this.ResumeLayout(false);

    }
    #endregion

    #region Grid event handlers
    private void Form_Activated(object sender, System.EventArgs e)
    {
      Debug.Print("Form_Activated");
      // Every activation claims the global active-form slots, so program-wide actions go to
      // whichever list window was focused last.
      Program.ActiveForm = this;
      Program.ActiveProblemListForm = this;
      // The project of the most recently activated list window is recorded as the one to open at
      // next startup.
      Program.Settings.StartupProjectFolderName = m_ProjectConfiguration.Folder;
    }
    private void uGridProblemList_Enter(object sender, System.EventArgs e)
    {
      Debug.Print("uGridProblemList_Enter called");

      int prNumber = GetPRNumberFromSelectedRow();
      if (uGridProblemList.ActiveRow == null)
      {
        // When the grid gains focus with no active row, the first row is activated so keyboard
        // actions have a target. On an empty grid this has no row to pick.
        uGridProblemList.ActiveRow = uGridProblemList.GetRow(ChildRow.First); 
      }
    }

    private void uGridProblemList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      int prNumber = GetPRNumberFromSelectedRow();
      switch (e.KeyCode)
      {
        case System.Windows.Forms.Keys.Enter:
          // GetPRNumberFromSelectedRow returns 0 for no row or for a group-by row, so Enter on a
          // group header does not open anything.
          if (prNumber != 0) ViewProblemReport(prNumber);
          break;

        case System.Windows.Forms.Keys.Up:
          break;

        case System.Windows.Forms.Keys.Down:
          break;

        case System.Windows.Forms.Keys.Right:
          break;
      }
    }

    private void uGridProblemList_BeforeRowDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
    {
      Debug.Print("uGridProblemList_BeforeRowDeactivate called");
    }

    private void uGridProblemList_BeforeRowActivate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
    {
      Debug.Print("uGridProblemList_BeforeRowActivate called");
    }

    private void uGridProblemList_AfterRowActivate(object sender, System.EventArgs e)
    {
		  // Every change of active row re-evaluates which status actions are allowed, based on the
		  // new row's PRStatusId.
		  EnableDisableEditPRMenu();
    }

    private void uGridProblemList_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
    {
      ExManager.AddEvent("ProblemList_DoubleClickRow");

      int prNumber = GetPRNumberFromSelectedRow();
      if (prNumber != 0) 
      {
        ViewProblemReport(prNumber);
      }
    }
    #endregion

    #region View Problem Report

    /// <summary>
    /// ViewProblemReport
    /// </summary>
    private void ViewProblemReport(int prNumber)
    {
      ProblemReportForm problemReportForm = null;
      try
      {
        problemReportForm = new ProblemReportForm(m_ProjectConfiguration);
        problemReportForm.ViewProblemReport(prNumber);
        // The parent link is set only after ViewProblemReport has succeeded. If construction or
        // loading throws, the half-built form is disposed and the error is logged and shown.
        problemReportForm.ParentProblemListForm = this;
      }
      catch (System.Exception ex)
      {
		  if (problemReportForm != null) problemReportForm.Dispose();
        ExManager.LogException(ex);
        ExManager.DisplayException(ex);
      }
    }
    #endregion


    private void uGridProblemList_BeforePrint(object sender, Infragistics.Win.UltraWinGrid.CancelablePrintEventArgs e)
    {
      DialogResult answer = MessageBox.Show("#Proceed with printing ?", "#Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
      if (DialogResult.Cancel == answer) e.Cancel = true;
    }

    #region Initialize Menu And Toolbar
    /// <summary>
    /// Order matters only loosely: captions first, then the three dynamic lists. The reports list
    /// also reloads reports.cfg from the cache.
    /// </summary>
    private void InitializeMenuAndToolbar()
    {
      LocalizeToolsCaptions();
      InitializeViewMenu();
      InitializeQueryMenu();
      InitializeReportsMenu();
    }

    private void LocalizeToolsCaptions()
    {
      ultraListToolbars.Tools["File"].SharedProps.Caption          = Program.Text.FileWAmp;
      ultraListToolbars.Tools["New Project"].SharedProps.Caption   = Program.Text.NewProject;
      ultraListToolbars.Tools["Open Project"].SharedProps.Caption  = Program.Text.OpenProjectWDot;
      ultraListToolbars.Tools["Copy Problem To Project"].SharedProps.Caption  = Program.Text.CopyProblemToProjectWDot;
      ultraListToolbars.Tools["Copy Problems To Project"].SharedProps.Caption = Program.Text.CopyProblemsToProjectWDot;
      ultraListToolbars.Tools["Save Problem As Text"].SharedProps.Caption     = Program.Text.SaveProblemAsTextWDot;
      ultraListToolbars.Tools["Save Problems As Text"].SharedProps.Caption    = Program.Text.SaveProblemsAsTextWDot;
      ultraListToolbars.Tools["Export To Excel"].SharedProps.Caption          = Program.Text.ExportToExcel;
      ultraListToolbars.Tools["Printer Setup"].SharedProps.Caption   = Program.Text.PrinterSetup;
      ultraListToolbars.Tools["Print Problem"].SharedProps.Caption         = Program.Text.PrintProblem;
      ultraListToolbars.Tools["Print Problems in List"].SharedProps.Caption = Program.Text.PrintProblemsInList;
      ultraListToolbars.Tools["Print Problem List"].SharedProps.Caption    = Program.Text.PrintList;
      ultraListToolbars.Tools["Manage Cache"].SharedProps.Caption          = Program.Text.ManageCache;
      ultraListToolbars.Tools["Connect"].SharedProps.Caption               = Program.Text.Connect;
      ultraListToolbars.Tools["Exit"].SharedProps.Caption                  = Program.Text.Exit;
    
      ultraListToolbars.Tools["Edit"].SharedProps.Caption = Program.Text.EditWAmp;
      ultraListToolbars.Tools["New"].SharedProps.Caption             = Program.Text.NewWAmp;
      ultraListToolbars.Tools["Assign"].SharedProps.Caption          = Program.Text.AssignWAmp;
      ultraListToolbars.Tools["Postpone"].SharedProps.Caption        = Program.Text.PostponeWAmp;
      ultraListToolbars.Tools["Investigate"].SharedProps.Caption     = Program.Text.InvestigateWAmp;
      ultraListToolbars.Tools["Resolve"].SharedProps.Caption         = Program.Text.ResolveWAmp;
      ultraListToolbars.Tools["Verify"].SharedProps.Caption          = Program.Text.VerifyWAmp;
      ultraListToolbars.Tools["Fail"].SharedProps.Caption            = Program.Text.FailWAmp;
      ultraListToolbars.Tools["Close"].SharedProps.Caption           = Program.Text.CloseWAmp;
      ultraListToolbars.Tools["Append"].SharedProps.Caption          = Program.Text.AppendWAmp;
      ultraListToolbars.Tools["Modify"].SharedProps.Caption          = Program.Text.ModifyWAmp;
      ultraListToolbars.Tools["Delete"].SharedProps.Caption          = Program.Text.Delete;
      ultraListToolbars.Tools["Goto Problem"].SharedProps.Caption    = Program.Text.GotoProblemWDot;

      ultraListToolbars.Tools["View"].SharedProps.Caption = Program.Text.ViewWAmp;
      ultraListToolbars.Tools["New View"].SharedProps.Caption        = Program.Text.NewView;
      ultraListToolbars.Tools["Manage Views"].SharedProps.Caption    = Program.Text.ManageViewsWAmp;
      ultraListToolbars.Tools["View Options"].SharedProps.Caption    = Program.Text.ViewOptions;
      ultraListToolbars.Tools["Default View"].SharedProps.Caption    = Program.Text.DefaultView;

      ultraListToolbars.Tools["Query"].SharedProps.Caption = Program.Text.QueryWAmp;
      ultraListToolbars.Tools["New Query"].SharedProps.Caption       = Program.Text.NewQuery;
      ultraListToolbars.Tools["Manage Queries"].SharedProps.Caption  = Program.Text.ManageQueriesWAmp;
      ultraListToolbars.Tools["Refresh"].SharedProps.Caption         = Program.Text.Refresh;
      ultraListToolbars.Tools["List All Problems"].SharedProps.Caption = Program.Text.ListAllProblemsWAmp;

      ultraListToolbars.Tools["Reports"].SharedProps.Caption       = Program.Text.Reports;
      ultraListToolbars.Tools["Manage Reports"].SharedProps.Caption          = Program.Text.ManageReportsWAmp;
      ultraListToolbars.Tools["Load Report Designer"].SharedProps.Caption    = Program.Text.LoadReportDesigner;
      // The report designer entry stays hidden; its handler ShowEndUserReportDesigner does
      // nothing.
      ultraListToolbars.Tools["Load Report Designer"].SharedProps.Visible    = false;

      ultraListToolbars.Tools["Tools"].SharedProps.Caption  = Program.Text.ToolsWAmp;
      ultraListToolbars.Tools["HTML Report Generator"].SharedProps.Caption    = Program.Text.HTMLReportGeneratorWAmp;
      ultraListToolbars.Tools["Database Repair Utility"].SharedProps.Caption  = Program.Text.DbRepair;
      ultraListToolbars.Tools["Import Database"].SharedProps.Caption          = Program.Text.ImportDatabase;

      ultraListToolbars.Tools["Setup"].SharedProps.Caption = Program.Text.SetupWAmp;
      ultraListToolbars.Tools["License"].SharedProps.Caption              = Program.Text.License;
      ultraListToolbars.Tools["Manage Users"].SharedProps.Caption          = Program.Text.ManageUsers;
      ultraListToolbars.Tools["Manage Projects"].SharedProps.Caption  = Program.Text.ManageProjectsWAmp;
      ultraListToolbars.Tools["Email Notification"].SharedProps.Caption= Program.Text.EmailNotification;
      ultraListToolbars.Tools["Administrator Contact"].SharedProps.Caption= Program.Text.AdminContact;
      ultraListToolbars.Tools["Configure Current Project"].SharedProps.Caption  = Program.Text.ConfigCurrentProjectWAmp;

      ultraListToolbars.Tools["Help"].SharedProps.Caption = Program.Text.HelpWAmp;
      ultraListToolbars.Tools["Contents"].SharedProps.Caption          = Program.Text.Contents;
      ultraListToolbars.Tools["Technical Support"].SharedProps.Caption = Program.Text.TechSupport;
      ultraListToolbars.Tools["About"].SharedProps.Caption             = Program.Text.AboutWAmp;
      
      ultraListToolbars.Tools["SearchText"].SharedProps.Caption        = Program.Text.SearchText;
      ultraListToolbars.Tools["SearchWithin"].SharedProps.Caption      = Program.Text.SearchWithinResults;
      ultraListToolbars.Tools["SearchFor"].SharedProps.ToolTipText     = Program.Text.SearchFor;

      ultraListToolbars.Tools["Startup Query"].SharedProps.Caption       = Program.Text.StartupQuery;
      ultraListToolbars.Tools["AssignedToQuery"].SharedProps.Caption   = Program.Text.ToolBarTipAssignQuery;
      uStatusBar.Panels["Offline"].Text = Program.Text.NotConnected;
    }

    /// <summary>
    /// Every case key must match a tool key created in InitializeComponent. An unknown key throws
    /// PrtrackerException, and the general catch below displays and logs it. The three
    /// connection-related exceptions all switch the program offline and show the lost-connection
    /// message instead of the exception.
    /// </summary>
    internal void ultraListToolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
      try
      {
        string message = string.Format("ProblemList_ToolClick {0}", e.Tool.Key);
        ExManager.AddEvent(message);
        switch (e.Tool.Key)
        {
          case "New Project":
            ManageProjects();
            break;
          case "Open Project":
            string projectNameToOpen = Project.SelectProject();
            // SelectProject returns "" when nothing was chosen.
            if (projectNameToOpen != "") 
              Project.OpenProject(projectNameToOpen);
            break;
          case "Copy Problem To Project" :
            int prNumber = GetPRNumberFromSelectedRow();
            if (prNumber != 0) ShowCopyProblemsDialog(prNumber);
            break;
          case "Copy Problems To Project":
            // 0 tells the copy dialog that no single problem is preselected.
            ShowCopyProblemsDialog(0);
            break;
          case "Export To Excel" :
            ExportToExcel();
            break;
          case "Print Problem":
            PrintProblemReport();
            break;
          case "Print Problems in List":
            PrintProblemsInList();
            break;
          case "Printer Setup":
            printDialog1.ShowDialog();
            break;
          case "Print Problem List" :
            PrintProblemList();
            break;
          case "Manage Cache":
            ShowManageCacheDialog();
            break;
          case "Connect":
            Program.ConnectWithDialog();
            // After a successful connect the program is Online, and SwitchOperationMode applies
            // that mode to the open windows.
            if (Program.OperationMode == OperationMode.Online) Program.SwitchOperationMode();
            break;
          case "Exit" :
            ExitProgram();
            break;
          case "New":
            EditNewProblemReport();
            break;
          case "Assign":
            EditProblemReport(Action.Assign);
            break;
          case "Postpone":
            EditProblemReport(Action.Postpone);
            break;
          case "Resolve":
            EditProblemReport(Action.Resolve);
            break;
          case "Verify":
            EditProblemReport(Action.Verify);
            break;
          case "Fail":
            EditProblemReport(Action.Fail);
            break;
          case "Modify":
            EditProblemReport(Action.Modify);
            break;
          case "Append":
            EditProblemReport(Action.Append);
            break;
          case "Close":
            EditProblemReport(Action.Close);
            break;
          case "Investigate":
            EditProblemReport(Action.Investigate);
            break;
          case "Delete":
            DeleteProblemReport();
            break;
          case "Goto Problem":
            GotoProblemReport();
            break;
          case "View Options":
            ShowViewOptionsDialog();
            break;
          case "New View":
            ShowMakeViewDialog();
            break;
          case "Manage Views":
            ShowManageViewsDialog();
            break;
          case "Default View" :
            m_CurrentView = Program.ViewSettings.DefaultView;
            DoViewQuery();
            break;
          case "UserDefinedViews" :
            m_CurrentView = Program.ViewSettings.GetView(e.ListToolItem.Key);
            DoViewQuery();
            break;
          case "New Query" :
            ShowMakeQueryDialog();
            // DoViewQuery runs even when the dialog was cancelled. In that case it simply re-runs
            // the unchanged current query.
            DoViewQuery();
            break;
          case "Manage Queries" :
            ShowManageQueriesDialog();
            break;
          case "Refresh" :
            RefreshQuery();
            break;
          case "List All Problems" :
            m_CurrentQuery = Program.QuerySettings.ListAllProblems;
            DoViewQuery();
            break;
          case "Startup Query" :
            m_CurrentQuery = Program.QuerySettings.StartupQuery(m_ProjectConfiguration.ProblemReportConfiguration,
                                                                Program.ViewSettings);
            DoViewQuery();
            break;
          case "UserDefinedQueries" :
            m_CurrentQuery = Program.QuerySettings.GetQuery(e.ListToolItem.Key);
            // A query may name a view. If that view no longer exists, GetView gives null and the
            // current view is kept.
            View viewFromQuery = Program.ViewSettings.GetView(m_CurrentQuery.View);
            if (viewFromQuery != null) m_CurrentView = viewFromQuery;
            DoViewQuery();
            break;
          case "AssignedToQuery" :
            m_CurrentQuery = Program.QuerySettings.ProblemsAssignedToMe;
            DoViewQuery();
            break;
          case "SearchText" :
          case "SearchFor":
            SearchText();
            break;
          case "SearchWithin" :
            SearchWithin();
            break;
          case "Manage Reports":
            ShowManageReportsDialog();
            break;
          case "Load Report Designer" :
            ShowEndUserReportDesigner();
            break; 
          case "UserDefinedReports" :
            ShowReport(e.ListToolItem.Key);
            break;
          case "HTML Report Generator":
            LanchHTMLReportGenerator();
            break;
          case "Import Database":
            DatabaseImporter.ImportDatabase();
            break;
          case "Database Repair Utility":
            LanchDatabaseRepairUtility();
            break;
          case "License":
            if (!Program.User.Privileges.SetupPrivilege)
            {
              UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.SetupLicense, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
              Program.SetupLicense();
            }
            break;
          case "Manage Users":
            ManageUsers();
            break;
          case "Manage Projects":
            ManageProjects();
            break;
          case "Email Notification":
            SetupEmailNotification();
            break;
          case "Administrator Contact":
            ShowAdministratorContactDialog();
            break;
          case "Configure Current Project":
            string projectName = m_ProjectConfiguration.Folder;
            Program.ConfigureProject(projectName);
            // ConfigureProject may change fields and settings, so the configuration is reloaded
            // from disk. The reports menu is then rebuilt, because its entries depend on the
            // Method field and the hours setting.
            m_ProjectConfiguration = Project.GetProjectConfiguration(projectName);
            InitializeReportsMenu();
            break;
          case "Contents":
            if (System.IO.File.Exists(Application.StartupPath + "\\Prtracker.chm")) Help.ShowHelp(this, "Prtracker.chm");
            else UIMessageBox.Show(Program.Text.CantFindHelpFile, Program.Text.CantOpenHelp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            break;
          case "Technical Support" :
            ShowTechnicalSupportDialog();
            break;
          case "About":
            menuAbout_Click();
            break;
          default:
            string errorMessage = string.Format("Unhandled menu selection: {0}",e.Tool.Key);
            throw new PrtrackerException(errorMessage);
        }
      }
      catch (LostConnection)
      {
        // Setting Offline before SwitchOperationMode makes the toolbars disable online-only tools
        // and show the Offline panel.
        Program.OperationMode = OperationMode.Offline;
        Program.SwitchOperationMode();

        UIMessageBox.Show(Program.Text.MsgPrtrackerLostConnection, Program.Text.NotConnected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (System.Net.WebException)
      {
        Program.OperationMode = OperationMode.Offline;
        Program.SwitchOperationMode();

        UIMessageBox.Show(Program.Text.MsgPrtrackerLostConnection, Program.Text.NotConnected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (System.Web.Services.Protocols.SoapException)
      {
        Program.OperationMode = OperationMode.Offline;
        Program.SwitchOperationMode();

        UIMessageBox.Show(Program.Text.MsgPrtrackerLostConnection, Program.Text.NotConnected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
	  catch (System.Exception ex)
	  {
		ExManager.DisplayException(ex);
		ExManager.LogException(ex);
	  }
    }
    #endregion

    private void ExportToExcel()
    {
      saveFileDialog1.Title = Program.Text.ExportToExcel;
      saveFileDialog1.AddExtension = true;
      saveFileDialog1.Filter = "*.xls|*.XLS";
      DialogResult result = saveFileDialog1.ShowDialog();
      if (result == DialogResult.OK)
      {
        string filename = saveFileDialog1.FileName;
        // The dialog may return a name without the extension. ".xls" is appended unless the name
        // already ends with it, ignoring case; for example "report" becomes "report.xls".
        if (!(filename.ToLower().EndsWith(".xls")))
        {
          filename += ".xls";
        }

        Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter realExporter = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
        realExporter.Export(uGridProblemList, filename);
      }
    }
    #region ShowDialog functions for searches
    /// <summary>
    /// Returns the greatest operand letter used in a condition string, so new rules can take the
    /// letters after it. Keywords, parentheses and spaces are split away after upper-casing; the
    /// remaining tokens are compared as strings starting from "A". Example: "(b or c) and not d"
    /// gives "D". An empty condition returns "".
    /// </summary>
    private string GetLastLetterInCondition(string conditions)
    {
      string lastLetter = "A";
      if (conditions == "") return "";
      string upperCaseConditions = conditions.ToUpper();
      string[] args = upperCaseConditions.Split(new string[] { "(", ")", "OR", "AND", "NOT", "", " " }, StringSplitOptions.None);
      foreach (string arg in args)
      {
        if (arg.CompareTo(lastLetter) > 0)
        {
          lastLetter = arg;
        }
      }
      return lastLetter;
    }
    /// <summary>
    /// Builds a fresh query that matches the text in Title (operand B), in Details (C) or in any
    /// memo field, then runs it. Empty or all-space input only shows a warning. The searched text
    /// is added once to the drop-down history.
    /// </summary>
    private void SearchText()
    {
      Infragistics.Win.UltraWinToolbars.ComboBoxTool searchFor = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraListToolbars.Tools["SearchFor"];
      string searchText = searchFor.Text.Trim();
      
      if (searchText == "")
      {
        UIMessageBox.Show(Program.Text.EmptySearchText, Program.Text.SearchText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      Query query = new Query();
      query.Name = Program.Text.SearchTitleAndText;
      query.Condition = "B or C";
      QueryRule rule = new QueryRule("Title", "contains", searchText, "B");
      query.Rules.Add(rule);
      rule = new QueryRule("Details", "contains", searchText, "C");
      query.Rules.Add(rule);
      int memoFieldCount = m_ProjectConfiguration.ProblemReportConfiguration.MemoFieldCount;
      string firstCharacter = "C";
      string operand = "";
      foreach (Field field in m_ProjectConfiguration.ProblemReportConfiguration.Fields)
      {
        if (field.Type == FieldType.Memo)
        {
          // Memo operands start at "C" plus MemoFieldCount and go up by one per memo field.
          // Example: with MemoFieldCount 2, the first memo field gets "E" and the next "F", giving
          // "B or C or E or F". The letters stay unique only if they never collide with B and C.
          operand = Convert.ToChar(((int)Convert.ToChar(firstCharacter) + memoFieldCount)).ToString();
          rule = new QueryRule(field.Name, "contains", searchText, operand);
          query.Rules.Add(rule);
          query.Condition += " or " + operand;
          memoFieldCount ++;
        }
      }
      m_CurrentQuery = query;
      DoViewQuery();

      if (searchFor.ValueList.ValueListItems.IndexOf(searchText) == -1) searchFor.ValueList.ValueListItems.Add(searchText);
    }
    private void SearchWithin()
    {
      Infragistics.Win.UltraWinToolbars.ComboBoxTool searchFor = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraListToolbars.Tools["SearchFor"];
      string searchText = searchFor.Text.Trim();
      
      if (searchText == "")
      {
        UIMessageBox.Show(Program.Text.EmptySearchText, Program.Text.SearchText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else if (m_CurrentQuery.Rules.Count == 0)
      {
        SearchText();
      }
      else
      {
        // The current query is cloned so m_CurrentQuery is not changed until the new query is
        // complete.
        Query query = Helper<Query>.Clone(m_CurrentQuery);
        query.Name = Program.Text.SearchWithinResults;
        string lastLetter = GetLastLetterInCondition(m_CurrentQuery.Condition);

        // The old condition is wrapped in parentheses so the appended "and (...)" applies to all
        // of it rather than only to its last term.
        query.Condition = "(" + query.Condition + ")";

        string firstCharacter = "";

        string operand = "";

        // The two new operands are the letters right after the highest one in use. Example:
        // lastLetter "D" gives Title "E" and Details "F".
        firstCharacter = Convert.ToChar(((int)Convert.ToChar(lastLetter) + 1)).ToString();

        string secondCharacter;
        secondCharacter = Convert.ToChar(((int)Convert.ToChar(lastLetter) + 2)).ToString();
        query.Condition  += " and (" + firstCharacter + " or " + secondCharacter;
        lastLetter = secondCharacter;

        QueryRule rule = new QueryRule("Title", "contains", searchText, firstCharacter);
        query.Rules.Add(rule);

        rule = new QueryRule("Details", "contains", searchText, secondCharacter);
        query.Rules.Add(rule);

        int memoFieldCount = m_ProjectConfiguration.ProblemReportConfiguration.MemoFieldCount;
        if (m_ProjectConfiguration.ProblemReportConfiguration.MemoFieldCount != 0)
        {
          operand = secondCharacter;
          foreach (Field field in m_ProjectConfiguration.ProblemReportConfiguration.Fields)
          {
            if (field.Type == FieldType.Memo)
            {
              // Memo operands continue from the Details letter offset by MemoFieldCount. Example:
              // Details "F" and MemoFieldCount 1 gives "G" for the first memo field, then "H".
              operand = Convert.ToChar(((int)Convert.ToChar(lastLetter) + memoFieldCount)).ToString();
              rule = new QueryRule(field.Name, "contains", searchText, operand);
              query.Rules.Add(rule);
              query.Condition += " or " + operand;
              memoFieldCount ++;
            }
          }
        }

        // This closes the "and (" opened above; the full form is "(old) and (E or F ...)".
        query.Condition += ")";

        m_CurrentQuery = query;
        DoViewQuery();

        if (searchFor.ValueList.ValueListItems.IndexOf(searchText) == -1) searchFor.ValueList.ValueListItems.Add(searchText);
      }
    }

    #endregion

    #region Launch external programs
    /// <summary>
    /// LanchHTMLReportGenerator
    /// </summary>
    private void LanchHTMLReportGenerator()
    {
      System.Diagnostics.Process process = new System.Diagnostics.Process();
      // The helper executables are expected next to this program's executable. Start throws if the
      // file is missing, and the ToolClick catch then displays the error.
      process.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "Prtracker.HtmlGenerator.exe");
      process.StartInfo.Arguments = "";
      process.Start();
    }
    /// <summary>
    /// LanchDatabaseRepairUtility
    /// </summary>
    private void LanchDatabaseRepairUtility()
    {
      System.Diagnostics.Process process = new System.Diagnostics.Process();
      process.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "Prtracker.DbRepairUtility.exe");
      process.StartInfo.Arguments = "";
      process.Start();
    }
    #endregion

    #region Show Report menu
    private void ShowReport(string reportFilename)
    {
      // Refreshes the local copy of the report file before its settings are read.
      CacheManager.UpdateDBFile(reportFilename);
      ReportSettings reportSetting = Program.ReportConfiguationList.GetReportSettingsFromFileName(reportFilename);
      ReportViewerForm reportViewerForm = new ReportViewerForm();
      // The stored file name is made into a path under DatabaseFolder. If that file does not
      // exist, nothing is shown.
      reportSetting.ReportFilename = (Program.DatabaseFolder + "\\" + reportSetting.ReportFilename);
      if (System.IO.File.Exists(reportSetting.ReportFilename))
      {
        reportSetting.ProjectDatabasePathname = ProjectDbPathname;
        reportSetting.ProjectName = m_ProjectConfiguration.Name;
        reportSetting.QueryName = Program.Text.ListAllProblems;
        reportSetting.ModifierName = Program.Text.ListAllUsers;
        reportSetting.TransactionID = 0;
        // Default range is the last 7 days up to today, with 8 weeks for weekly reports.
        reportSetting.StartDate = System.DateTime.Now.AddDays(-7).ToShortDateString();
        reportSetting.EndDate = System.DateTime.Now.ToShortDateString();
        reportSetting.NoWeek = 8;

        reportViewerForm.CurrentReportSettings = reportSetting;
        reportViewerForm.DatabaseFolder = Program.DatabaseFolder;
        reportViewerForm.FirstShow = true;
        reportViewerForm.Show();
      }
    }
    #endregion

    #region Setup Menu
    private void ManageProjects()
    {
      if (!Program.User.Privileges.SetupPrivilege)
      {
        UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.ManageProjects, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
      {
      frmManageProjects manageProjectsForm = null;
      try
      {
        // If the system configuration cannot be locked, the dialog is silently skipped. Once
        // locked, the inner finally always unlocks, even when the key load or the dialog throws.
        if (Program.LockSystemConfiguration())
        {
          try
          {
            // The key file is refreshed from the cache and reloaded before editing, so the dialog
            // starts from the latest shared copy. ReplaceDBFile pushes it back only on OK.
            CacheManager.UpdateDBFile("prtracker.key");
            Program.Key = Key.Load(Program.DatabaseFolder + "\\prtracker.key");

            manageProjectsForm = new frmManageProjects();

            DialogResult manageProjectsFormResult = manageProjectsForm.ShowDialog(this);
            if (manageProjectsFormResult == DialogResult.OK) CacheManager.ReplaceDBFile("prtracker.key");
          }
          finally
          {
            Program.UnlockSystemConfiguration();
          }
        }
      }
      finally
      {
        if (manageProjectsForm != null) manageProjectsForm.Dispose();
      }
      }
    }

    #endregion

    public void InitializeQueryMenu()
    {
      Infragistics.Win.UltraWinToolbars.ListTool queryTool = (Infragistics.Win.UltraWinToolbars.ListTool)ultraListToolbars.Tools["UserDefinedQueries"];
      // The list is rebuilt from scratch on each call, so repeated calls do not duplicate entries.
      // Only queries valid for this project are listed.
      queryTool.ListToolItems.Clear();
      if (Program.QuerySettings.QueryList.Count == 0)
      {
        ultraListToolbars.Tools["Manage Queries"].SharedProps.Enabled = false;
      }
      else if (Program.QuerySettings.QueryList.Count > 0)
      {
        ultraListToolbars.Tools["Manage Queries"].SharedProps.Enabled = true;
        foreach (Query query in Program.QuerySettings.QueryList)
        {
          if (query.IsValidForProject(m_ProjectConfiguration.ProblemReportConfiguration, Program.ViewSettings))
            {
              Infragistics.Win.UltraWinToolbars.ListToolItem queryListItem = new Infragistics.Win.UltraWinToolbars.ListToolItem(query.Name, query.Name, false);
              try
              {
                queryTool.ListToolItems.Add(queryListItem);
              }
              catch (ArgumentException)
              {
                // ListToolItems rejects a duplicate key with ArgumentException. The query is
                // renamed with a trailing "x" and saved, but it is not added in this pass; it
                // appears after the next rebuild.
                query.Name += "x";
                Program.SaveQuerySettings();
              }
            }
        }
      }
    }

    public void InitializeViewMenu()
    {
      Infragistics.Win.UltraWinToolbars.ListTool queryTool = (Infragistics.Win.UltraWinToolbars.ListTool)ultraListToolbars.Tools["UserDefinedViews"];
      queryTool.ListToolItems.Clear();
      if (Program.ViewSettings.ViewList.Count == 0)
      {
        ultraListToolbars.Tools["Manage Views"].SharedProps.Enabled = false;
      }
      else if (Program.ViewSettings.ViewList.Count > 0)
      {
        ultraListToolbars.Tools["Manage Views"].SharedProps.Enabled = true;
        foreach (View view in Program.ViewSettings.ViewList)
        {
          if (view.IsValidForProject(m_ProjectConfiguration.ProblemReportConfiguration))
          {
            Infragistics.Win.UltraWinToolbars.ListToolItem queryListItem = new Infragistics.Win.UltraWinToolbars.ListToolItem(view.Name, view.Name, false);
            try
            {
              queryTool.ListToolItems.Add(queryListItem);
            }
            catch (ArgumentException)
            {
              // Same duplicate-name handling as for queries: rename with "x", save, and show the
              // view on the next rebuild.
              view.Name += "x";
              Program.SaveViewSettings();
            }
          }
        }
      }
    }

    public void InitializeReportsMenu()
    {
      CacheManager.UpdateDBFile("reports.cfg");
      Program.ReportConfiguationList = Helper<ReportConfiguration>.LoadFromXmlFile(Program.DatabaseFolder + "\\reports.cfg");

      bool hoursSettingIsVisible = m_ProjectConfiguration.ProblemReportConfiguration.HoursSettings.Visible;
      bool methodFieldIsActive = m_ProjectConfiguration.ProblemReportConfiguration.IsFieldActive("Method");

      Infragistics.Win.UltraWinToolbars.ListTool reportsTool = (Infragistics.Win.UltraWinToolbars.ListTool)ultraListToolbars.Tools["UserDefinedReports"];
      reportsTool.ListToolItems.Clear();
      foreach (ReportSettings reportSettings in Program.ReportConfiguationList.ReportList)
      {
          Infragistics.Win.UltraWinToolbars.ListToolItem reportsListItem = new Infragistics.Win.UltraWinToolbars.ListToolItem(reportSettings.ReportFilename, reportSettings.ReportName, false);
          // Transaction log reports are listed only when hours are visible. Reports whose name
          // contains "Detection Method" are listed only when the Method field is active. All other
          // reports are always listed.
          if (reportSettings.ReportType != ReportType.TransactionLog)
          {
            if (reportSettings.ReportName.Contains("Detection Method"))
            {
              if (methodFieldIsActive) reportsTool.ListToolItems.Add(reportsListItem);
            }
            else
            {
              reportsTool.ListToolItems.Add(reportsListItem);
            }
          }
          else
          {
            if (hoursSettingIsVisible)
            {
              reportsTool.ListToolItems.Add(reportsListItem);
            }
          }
      }
    }
    public void HideStopUpdateButton()
    {
      uStatusBar.Panels["StopUpdate"].Visible = false;

    }
    public void ShowStopUpdateButton()
    {
      uStatusBar.Panels["StopUpdate"].Visible = true;
    }
    public void DoViewQuery()
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        // PRNumber and PRStatusId are always selected, whatever the view. Row lookup, status-based
        // menu enabling and deletion read these two hidden columns.
        string sqlStatement = "SELECT [Number] as PRNumber, [Problem Reports].[StatusId] as PRStatusId, ";
        foreach (ViewField field in m_CurrentView.ViewFields)
        {
          if (field.Name == "Status")
          {
            sqlStatement += "[Problem Reports].[StatusId] as Status,";
          }
          else
          {
            sqlStatement += "[" + field.Name + "],"; 
          }
        }
        // Status is selected under an alias, so sorting by Status is redirected to the StatusID
        // column. This rewrites the view's SortField permanently.
        if (m_CurrentView.SortField == "Status") m_CurrentView.SortField = "StatusID";
        sqlStatement += "[" + m_CurrentView.SortField + "] as SortField,";
        // The Substring drops the trailing comma left by the field loop. Example:
        // "...[Title],[Number] as SortField," ends with "SortField FROM [Problem Reports] ...".
        sqlStatement = sqlStatement.Substring(0, sqlStatement.Length - 1) + " FROM  [Problem Reports] " +
                       m_CurrentQuery.SqlWhereClause(m_ProjectConfiguration);

        Debug.Print(sqlStatement);

        ProjectDb projectDb = new ProjectDb(ProjectDbPathname);
        // Replacing the DataSource rebuilds the grid's columns, so the layout must be applied
        // again below.
        uGridProblemList.DataSource = projectDb.DoQuery(sqlStatement);

        InitializeProblemList(m_CurrentView);
        this.Text = string.Format(Program.Text.PRListCaptionWhileDoQueryView,
                                  m_ProjectConfiguration.Name,
                                  m_CurrentQuery.Name,
                                  uGridProblemList.Rows.Count.ToString());
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }
    private void InitializeProblemList(View view)
    {
      // While this flag is set, AfterColPosChanged does not copy grid widths back into the view as
      // columns are rearranged here.
      m_InitializingProblemList = true;
      uGridProblemList.DisplayLayout.Bands[0].Columns["PRNumber"].Hidden = true;
      uGridProblemList.DisplayLayout.Bands[0].Columns["PRStatusId"].Hidden = true;
      uGridProblemList.DisplayLayout.Bands[0].Columns["SortField"].Hidden = true;
      // Visible positions start at 2, after the hidden PRNumber and PRStatusId columns.
      int visibleIndex = 2;
      foreach (ViewField viewField in view.ViewFields)
      {
        uGridProblemList.DisplayLayout.Bands[0].Columns[viewField.Name].Header.VisiblePosition = visibleIndex;
        uGridProblemList.DisplayLayout.Bands[0].Columns[viewField.Name].Width = viewField.Width;
        uGridProblemList.DisplayLayout.Bands[0].Columns[viewField.Name].Header.Caption 
          = frmMakeView.FieldNameToLabel(viewField.Name, m_ProjectConfiguration.ProblemReportConfiguration).Replace("&","");

        visibleIndex ++;
      }
	  // The Status and sectioned-number column setup must come after the columns exist for the new
	  // DataSource.
	  InitializeStatusColumn();
      InitializeSectionedNumberColumns();
      m_InitializingProblemList = false;

      if (Program.Settings.ShowColumnHeaders == "yes") 
        uGridProblemList.DisplayLayout.Bands[0].ColHeadersVisible = true;
      else  
        uGridProblemList.DisplayLayout.Bands[0].ColHeadersVisible = false;
      ultraListToolbars.Toolbars["ToolbarFileMenus"].Visible = Program.Settings.ShowToolbar == "yes";
      uGridProblemList.DisplayLayout.GroupByBox.Hidden = Program.Settings.ShowGroupByPanel != "yes";

      if (view.SortDirection == SortDirection.Ascending) 
        uGridProblemList.DisplayLayout.Bands[0].Columns["SortField"].SortIndicator = SortIndicator.Ascending;
      else 
        uGridProblemList.DisplayLayout.Bands[0].Columns["SortField"].SortIndicator = SortIndicator.Descending;

      // The first or last row is activated according to the ProblemSelectedAfterQuery setting;
      // nothing is activated when the result is empty.
      if (uGridProblemList.Rows.Count > 0)
      {
        if (Program.Settings.ProblemSelectedAfterQuery == "first")
          uGridProblemList.ActiveRow = uGridProblemList.Rows[0];
        else 
          uGridProblemList.ActiveRow = uGridProblemList.Rows[uGridProblemList.Rows.Count - 1];
      }
    }
    private void InitializeStatusColumn()
    {
      Infragistics.Win.ValueList statusValueList = new Infragistics.Win.ValueList();
      // Status ids 1 to 8 map to display text. StatusComparer then sorts by status rather than by
      // that text.
      statusValueList.ValueListItems.Add(1, Program.Text.New);
      statusValueList.ValueListItems.Add(2, Program.Text.Assigned);
      statusValueList.ValueListItems.Add(3, Program.Text.Investigated);
      statusValueList.ValueListItems.Add(4, Program.Text.Resolved);
      statusValueList.ValueListItems.Add(5, Program.Text.Failed);
      statusValueList.ValueListItems.Add(6, Program.Text.Verified);
      statusValueList.ValueListItems.Add(7, Program.Text.Postponed);
      statusValueList.ValueListItems.Add(8, Program.Text.Closed);
      if (m_CurrentView.FieldIsInView("Status"))
      {
        uGridProblemList.DisplayLayout.Bands[0].Columns["Status"].ValueList = statusValueList;
        uGridProblemList.DisplayLayout.Bands[0].Columns["Status"].SortComparer = new StatusComparer();
      }
    }
    private void InitializeSectionedNumberColumns()
    {
      foreach (ViewField field in m_CurrentView.ViewFields)
      {
        // Sectioned numbers get their own comparer and data filter so they sort and display as
        // sections, not as plain text.
        if (m_ProjectConfiguration.ProblemReportConfiguration.GetFieldType(field.Name) == FieldType.SectionedNumber)
        {
          uGridProblemList.DisplayLayout.Bands[0].Columns[field.Name].SortComparer = new SectionNumberComparer();
          uGridProblemList.DisplayLayout.Bands[0].Columns[field.Name].Editor = new Infragistics.Win.EditorWithText();
          uGridProblemList.DisplayLayout.Bands[0].Columns[field.Name].Editor.DataFilter = new SectionedNumberDataFilter();
        }
      }
    }
    private void menuAbout_Click()
    {
      frmAbout f = null;
      try
      {
        f = new frmAbout();
        f.ShowDialog(this);
      }
      finally
      {
        f.Dispose();
      }
    }
    private void ShowCopyProblemsDialog(int prNumber)
    {
      frmCopyProblems copyProblemDialog = null;
      try
      {
        copyProblemDialog = new frmCopyProblems();
        copyProblemDialog.ProblemNumber = prNumber;
        copyProblemDialog.ShowDialog(this);
      }
      finally
      {
        if (copyProblemDialog != null) copyProblemDialog.Dispose();
      }
    }
    private void ShowMakeQueryDialog()
    {
      frmMakeQuery makeQueryDialog = null;
      try
      {
        makeQueryDialog = new frmMakeQuery();
        makeQueryDialog.Text = Program.Text.MakeQuery;
        DialogResult makeQueryDialogResult = makeQueryDialog.ShowDialog(this);
        if (makeQueryDialogResult == DialogResult.OK) 
          m_CurrentQuery = makeQueryDialog.Query;
      }
      finally
      {
        if (makeQueryDialog != null) makeQueryDialog.Dispose();
      }
    }
    private void ShowMakeViewDialog()
    {
      View temporaryView = ViewSettings.MakeDefaultView();
      frmMakeView makeViewDialog = null;
      try
      {
        makeViewDialog = new frmMakeView();
        makeViewDialog.Text = Program.Text.MakeView;
        makeViewDialog.CopyViewToForm(temporaryView);

        DialogResult dialogResult = makeViewDialog.ShowDialog();
        if (dialogResult == DialogResult.OK)
        {
          m_CurrentView = makeViewDialog.View;
          DoViewQuery();
        }
      }
      finally
      {
        if (makeViewDialog != null) makeViewDialog.Dispose();
      }
    }
    private void ShowManageQueriesDialog()
    {
      frmManageQueries manageQueriesForm = null;
      try
      {
        manageQueriesForm = new frmManageQueries();
        manageQueriesForm.ShowDialog(this);
      }
      finally
      {
        if (manageQueriesForm != null) manageQueriesForm.Dispose();
      }
    }
    private void ShowManageViewsDialog()
    {
      frmManageViews manageViewsForm = null;
      try
      {
        manageViewsForm = new frmManageViews();
        manageViewsForm.ShowDialog(this);
      }
      finally
      {
        if (manageViewsForm != null) manageViewsForm.Dispose();
      }
    }
    private void ShowViewOptionsDialog()
    {
      frmViewOptions viewOptionsForm = null;
      try
      {
        viewOptionsForm = new frmViewOptions();
        viewOptionsForm.ShowDialog(this);
      }
      finally
      {
        if (viewOptionsForm != null) viewOptionsForm.Dispose();
      }
    }

    /// <summary>
    /// The report is fetched from the server and the list row refreshed before checking the action.
    /// The check therefore uses the current status, not the possibly stale grid value.
    /// </summary>
    private void EditProblemReport(Action action)
    {
      int prNumber = GetPRNumberFromSelectedRow();
      if (prNumber == 0) return;

      string prXml = Program.Server.GetProblemReportXml(prNumber, m_ProjectConfiguration.Folder);
      ProblemReport problemReport = Helper<ProblemReport>.DeserializeXmlString(prXml);

      UpdateProblemReportListItem(problemReport);
      EnableDisableEditPRMenu();

      if (Program.EditActionIsOk(action, problemReport, m_ProjectConfiguration))
      {
        ProblemReportForm problemReportForm = new ProblemReportForm(m_ProjectConfiguration);
        problemReportForm.ParentProblemListForm = this;
        problemReportForm.Show();
        problemReportForm.EditProblemReport(problemReport,action);
      }
    }
    private void EditNewProblemReport()
    {
      ProblemReportForm problemReportForm = new ProblemReportForm(m_ProjectConfiguration);
      problemReportForm.ParentProblemListForm = this;
      problemReportForm.Show();
      problemReportForm.OriginateProblemReport();
    }
    /// <summary>
    /// Returns 0 when there is no row to act on: no active row or a group-by row. Callers treat 0
    /// as "nothing selected".
    /// </summary>
    private int GetPRNumberFromSelectedRow()
    {
      UltraGridRow uGridRow = uGridProblemList.ActiveRow;
      if (uGridRow == null) return 0;
      if (uGridRow is UltraGridGroupByRow)
        return 0;
      else
        return Convert.ToInt32(uGridRow.Cells["PRNumber"].Text);
    }
    private int GetSelectedRowStatus()
    {
      UltraGridRow uGridRow = uGridProblemList.ActiveRow;
      if (uGridRow == null) return 0;
      if (uGridRow is UltraGridGroupByRow) return 0;
      // A null status gives 0, and EnableDisableEditPRMenu evaluates that as status 0.
      if (uGridRow.Cells["PRStatusId"].Value == null) return 0;
      return (int)uGridRow.Cells["PRStatusId"].Value;
    }
    private void DeleteProblemReport()
    {
      // This relies on the Load handler having created m_PrivilegeEvaluator.
      if (m_PrivilegeEvaluator.Delete)
      {
        UltraGridRow uGridRow = uGridProblemList.ActiveRow;
        if (uGridRow != null && !(uGridRow is UltraGridGroupByRow))
        {
          int prNumber = (int)uGridRow.Cells["PRNumber"].Value;
          DialogResult answer = MessageBox.Show(string.Format(Program.Text.ConfirmDeletePR, prNumber), Program.Text.PrTracker, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (answer == DialogResult.No) return;

          Program.Server.DeleteProblemReport(prNumber, m_ProjectConfiguration.Folder);
          // Update local cache, so that it can be deleted in OffLine mode
          CacheManager.DeleteProblemReport(prNumber, m_ProjectConfiguration.Folder);
          // The active row is moved before deletion so a neighbouring row stays selected. If the
          // deleted row was last, GotoNextProblemInList returns 0 and the previous row is chosen
          // instead.
          if (GotoNextProblemInList() == 0) GotoPreviousProblemInList();
          // false deletes the grid row without the grid's own confirmation prompt; the user has
          // already confirmed above.
          uGridRow.Delete(false);
        }
      }
      else
      {
        UIMessageBox.Show(Program.Text.DontHavePrivilegeForThisOp, 
          Program.Text.DeleteProblem, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    private void PrintProblemsInList()
    {
      try
      {
        List<ProblemReport> problemReports = new List<ProblemReport>();

        foreach (UltraGridRow uGridRow in uGridProblemList.Rows)
        {
          // Every top-level row is fetched. A group-by row would have no PRNumber cell.
          ProblemReport problemReport = Program.GetProblemReport((int)uGridRow.Cells["PRNumber"].Value, m_ProjectConfiguration.Folder);
          problemReports.Add(problemReport);
        }
        if (problemReports != null)
          Print.PrintProblemReports(problemReports, m_ProjectConfiguration.ProblemReportConfiguration, m_ProjectConfiguration.Name);
      }
      catch (System.Exception ex)
      {
        ExManager.DisplayException(ex);
      }
    }
    private void PrintProblemList()
    {
      try
      {
        // A new print document is created for each print, with the current window caption as its
        // header.
        ultraPrintDocument1 = new Infragistics.Win.Printing.UltraPrintDocument(this.components);
        ultraPrintDocument1.PrinterSettings = printDialog1.PrinterSettings;
        printDialog1.Document = ultraPrintDocument1;
        ultraPrintDocument1.DocumentName = Program.Text.PRTrackerProblemList;

        ultraPrintDocument1.Header.TextCenter = this.Text;
        ultraPrintDocument1.Header.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
        ultraPrintDocument1.Page.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
        uGridProblemList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
        uGridProblemList.Print(uGridProblemList.DisplayLayout, ultraPrintDocument1);
      }
      catch (System.Exception ex)
      {
        ExManager.DisplayException(ex);
      }
    }

    #region Print Problem List menu
    private void uGridProblemList_InitializePrint(object sender, Infragistics.Win.UltraWinGrid.CancelablePrintEventArgs e)
    {
      e.PrintDocument.DefaultPageSettings.Landscape = true;
      e.PrintDocument.DefaultPageSettings.Margins.Left = 50;
      e.PrintDocument.DefaultPageSettings.Margins.Right = 50;
      e.PrintDocument.DefaultPageSettings.Margins.Top = 50;
      e.PrintDocument.DefaultPageSettings.Margins.Bottom = 50;
    }
    #endregion
    private void ProblemListForm_Load(object sender, System.EventArgs e)
    {
      Debug.Print("ProblemListForm_Load");
      Fonts.SetFonts(this);
      HideStopUpdateButton();
      uGridProblemList.DisplayLayout.GroupByBox.Prompt = Program.Text.GroupByPrompt;
      if (Program.ViewSettings.Height > 0)
      {
        Height = Program.ViewSettings.Height;
        Width = Program.ViewSettings.Width;
        // Only the first list window restores its saved position; later windows keep their default
        // placement and take only the size.
        if (Program.ActiveProblemListForm == null)
        {
          Top = Program.ViewSettings.Top;
          Left = Program.ViewSettings.Left;
        }
      }
      m_CurrentView = Program.ViewSettings.StartupView(m_ProjectConfiguration.ProblemReportConfiguration);
      m_PrivilegeEvaluator = new PrivilegeEvaluator(Program.User, m_ProjectConfiguration);
      SwitchOperationMode();
    }

    private void ProblemListForm_Closed(object sender, System.EventArgs e)
    {
      Program.RemoveForm(this);
    }

    private string ProjectDbPathname
    {
      get
      {
        // Clients and Jet projects use "<DatabaseFolder>\<Folder>\<Folder>.mdb"; the others use
        // the .mdf form. Example folder "Alpha" gives "...\Alpha\Alpha.mdb".
        if (Program.IsClient() || this.ProjectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
          return string.Format("{0}\\{1}\\{1}.mdb", Program.DatabaseFolder, this.ProjectConfiguration.Folder);
        else
          return string.Format("{0}\\{1}\\{1}.mdf", Program.DatabaseFolder, this.ProjectConfiguration.Folder);
      }
    }
    #region Enable, Disable Menu Items
    /// <summary>
    /// Offline, every edit action is disabled. Online, New is always on. Append, Modify and Delete
    /// need at least one row. Each status action is enabled only if ActionIsOkForStatus allows it
    /// for the active row's status.
    /// </summary>
    private void EnableDisableEditPRMenu()
    {
          if (Program.OperationMode == OperationMode.Online)
          {
              ultraListToolbars.Tools["New"].SharedProps.Enabled = true;
              ultraListToolbars.Tools["Assign"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Postpone"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Investigate"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Resolve"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Verify"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Fail"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Close"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Append"].SharedProps.Enabled = true;
              ultraListToolbars.Tools["Modify"].SharedProps.Enabled = true;
              ultraListToolbars.Tools["Delete"].SharedProps.Enabled = true;
              if (uGridProblemList.Rows.Count == 0)
              {
                  ultraListToolbars.Tools["Append"].SharedProps.Enabled = false;
                  ultraListToolbars.Tools["Modify"].SharedProps.Enabled = false;
                  ultraListToolbars.Tools["Delete"].SharedProps.Enabled = false;
              }
              Status currentStatus = (Status)GetSelectedRowStatus();

              ultraListToolbars.Tools["Assign"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Assign, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Postpone"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Postpone, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Investigate"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Investigate, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Resolve"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Resolve, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Verify"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Verify, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Fail"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Fail, currentStatus, m_ProjectConfiguration);
              ultraListToolbars.Tools["Close"].SharedProps.Enabled = Program.ActionIsOkForStatus(Action.Close, currentStatus, m_ProjectConfiguration);
          }
          else
          {
              ultraListToolbars.Tools["New"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Assign"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Postpone"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Investigate"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Resolve"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Verify"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Fail"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Close"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Append"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Modify"].SharedProps.Enabled = false;
              ultraListToolbars.Tools["Delete"].SharedProps.Enabled = false;
          }
    }
    #endregion

    public void StatusBarMessage(string message)
    {
      try
      {
        // Panel 0 is the StatusText panel. A failure to set it is ignored so status messages never
        // interrupt the caller.
        uStatusBar.Panels[0].Text = message;
      }
      catch (System.Exception) { }
    }

    private void ProblemListForm_Deactivate(object sender, System.EventArgs e)
    {
      StatusBarMessage("");
    }

    #region Manage users

    private void ManageUsers()
    {
      if (!Program.User.Privileges.SetupPrivilege)
      {
        UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.ManageUsers, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
      {
      frmManageUsers manageUsersForm = null;
      try
      {
        if (Program.LockSystemConfiguration())
        {
          try
          {
            CacheManager.UpdateDBFile("prtracker.key");
            Program.Key = Key.Load(Program.DatabaseFolder + "\\prtracker.key");

            manageUsersForm = new frmManageUsers();
            // The dialog edits a clone, so Cancel leaves Program.Key untouched. On OK the edited
            // key replaces it, is saved and pushed to the cache, and the current user is looked up
            // again so privilege changes take effect.
            manageUsersForm.Key = Helper<Key>.Clone(Program.Key);
            DialogResult manageUsersFormResult = manageUsersForm.ShowDialog();

            if (manageUsersFormResult == DialogResult.OK)
            {
              Program.Key = manageUsersForm.Key;
              Program.Key.Save(Program.DatabaseFolder + "\\prtracker.key");
              CacheManager.ReplaceDBFile("prtracker.key");
              Program.User = Program.Key.GetUser(Program.Settings.User);
            }
          }
          finally
          {
            Program.UnlockSystemConfiguration();
          }
        }
      }
      finally
      {
        if (manageUsersForm != null) manageUsersForm.Dispose();
      }
      }
    }

    private void SetupEmailNotification()
    {
      if (!Program.User.Privileges.SetupPrivilege)
      {
        UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.EmailNotificationSetup, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
      {
      frmEmailNotificationSetup emailNotificationSetupForm = null;
      try
      {
        if (Program.LockSystemConfiguration())
        {
          try
          {
            CacheManager.UpdateDBFile("prtracker.key");
            Program.Key = Key.Load(Program.DatabaseFolder + "\\prtracker.key");

            emailNotificationSetupForm = new frmEmailNotificationSetup();
            DialogResult emailNotificationSetupFormResult = emailNotificationSetupForm.ShowDialog();
            
            if (emailNotificationSetupFormResult == DialogResult.OK)
            {
              CacheManager.ReplaceDBFile("prtracker.key");
            }
          }
          finally
          {
            Program.UnlockSystemConfiguration();
          }
        }
      }
      finally
      {
        if (emailNotificationSetupForm != null) emailNotificationSetupForm.Dispose();
      }
      }
    }

    private void ShowAdministratorContactDialog()
    {
      if (!Program.User.Privileges.SetupPrivilege)
      {
        UIMessageBox.Show(Program.Text.MsgCantPerformNoSetupPrivilege, Program.Text.SetupAdminContact, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
      {
      frmSetupAdmin setupAdminForm = null;
      try
      {
        if (Program.LockSystemConfiguration())
        {
          try
          {
            CacheManager.UpdateDBFile("prtracker.key");
            Program.Key = Key.Load(Program.DatabaseFolder + "\\prtracker.key");

            setupAdminForm = new frmSetupAdmin();

            // Same clone-then-replace pattern as Manage Users, so Cancel discards the changes.
            setupAdminForm.Key = Helper<Key>.Clone(Program.Key);
            setupAdminForm.Strings = Program.Text;
            DialogResult setupAdminFormResult = setupAdminForm.ShowDialog();
            
            if (setupAdminFormResult == DialogResult.OK)
            {
              Program.Key = setupAdminForm.Key;
              Program.Key.Save(Program.DatabaseFolder + "\\prtracker.key");
              CacheManager.ReplaceDBFile("prtracker.key");
            }
          }
          finally
          {
            Program.UnlockSystemConfiguration();
          }
        }
      }
      finally
      {
        if (setupAdminForm != null) setupAdminForm.Dispose();
      }
      }
    }
    #endregion

    public static void ShowTechnicalSupportDialog()
    {
      frmSupport supportDialog = null;
      try
      {
        supportDialog = new frmSupport();
        supportDialog.ShowDialog();
      }
      finally
      {
        if (supportDialog != null) supportDialog.Dispose();
      }
    }

    #region Design and Manage report configuration
    private void ShowEndUserReportDesigner()
    {
    }
    public void ShowManageReportsDialog()
    {
      frmManageReports manageReportsForm = null;
      try
      {
        if (Program.LockSystemConfiguration())
        {
          try
          {
            CacheManager.UpdateDBFile("reports.cfg");
            Program.ReportConfiguationList = Helper<ReportConfiguration>.LoadFromXmlFile(Program.DatabaseFolder + "\\reports.cfg");
            manageReportsForm = new frmManageReports();
            // The dialog edits a clone. On OK the list is saved, pushed to the cache and the menu
            // rebuilt, all while the system configuration is locked.
            manageReportsForm.ReportConfiguration = Helper<ReportConfiguration>.Clone(Program.ReportConfiguationList);
            DialogResult dialogResult = manageReportsForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
              Program.ReportConfiguationList = manageReportsForm.ReportConfiguration;
              Helper<ReportConfiguration>.SaveToXmlFile(Program.ReportConfiguationList, Program.DatabaseFolder + "\\reports.cfg");
              CacheManager.ReplaceDBFile("reports.cfg");
              InitializeReportsMenu();
            }
          }
          finally
          {
            Program.UnlockSystemConfiguration();
          }
        }
      }
      finally
      {
        if (manageReportsForm != null) manageReportsForm.Dispose();
      }
    }
    #endregion

    #region Manage cache dialog
    public static void ShowManageCacheDialog()
    {
      frmManageCache manageCacheDialog = null;
      try
      {
        manageCacheDialog = new frmManageCache();
        manageCacheDialog.CacheUpdateOption = Program.CacheSettings.CacheUpdateOption;
        manageCacheDialog.AttachmentCacheSize = Program.CacheSettings.AttachmentCacheSize;
        manageCacheDialog.AttachmentAlertSize = Program.CacheSettings.AttachmentAlertSize;
        manageCacheDialog.UpdateIntervalInMinutes = Program.CacheSettings.CacheUpdateInterval;
        DialogResult dialogResult = manageCacheDialog.ShowDialog();
        if (dialogResult == DialogResult.OK)
        {
          Program.CacheSettings.AttachmentAlertSize = manageCacheDialog.AttachmentAlertSize;
          Program.CacheSettings.AttachmentCacheSize = manageCacheDialog.AttachmentCacheSize;
          Program.CacheSettings.CacheUpdateInterval = manageCacheDialog.UpdateIntervalInMinutes;
          Program.CacheSettings.CacheUpdateOption = manageCacheDialog.CacheUpdateOption;
          Program.SaveSettings();
          // This runs after saving so the cache is trimmed to the new size limit straight away.
          CacheManager.ManageCacheSize();
        }
      }
      finally
      {
        if (manageCacheDialog != null) manageCacheDialog.Dispose();
      }
    }
    #endregion

    #region Navigating the problem list
    public int GotoNextProblemInList()
    {
      // ActiveRow must not be null here. Index is the position within the row's own collection,
      // which matches Rows only when rows are not grouped.
      int current = uGridProblemList.ActiveRow.Index;
      if (current == uGridProblemList.Rows.Count - 1) return 0;
      uGridProblemList.ActiveRow = uGridProblemList.Rows[current + 1];
      return GetPRNumberFromSelectedRow();
    }
    public int GotoPreviousProblemInList()
    {
      int current = uGridProblemList.ActiveRow.Index;
      if (current == 0) return 0;
      uGridProblemList.ActiveRow = uGridProblemList.Rows[current - 1];
      return GetPRNumberFromSelectedRow();
    }
    #endregion

    #region Goto problem dialog
    public void GotoProblemInList(int prNumber)
    {
      foreach (UltraGridRow uGridRow in uGridProblemList.Rows)
      {
        if (uGridRow is UltraGridGroupByRow)
        {
          UltraGridGroupByRow groupRow = (UltraGridGroupByRow)uGridRow;
          // Recursion into groups stops at the first match. A number not in the list leaves the
          // active row unchanged.
          if (GotoProblemInGroup(prNumber, groupRow)) return;
        }
        else
        {
          int thisPRNumber = Convert.ToInt32(uGridRow.Cells["PRNumber"].Text);
          if (thisPRNumber == prNumber)
          {
            uGridProblemList.ActiveRow = uGridRow;
            return;
          }
        }
      }
    }
    private bool GotoProblemInGroup(int prNumber, UltraGridGroupByRow parentRow)
    {
      foreach (UltraGridRow uGridRow in parentRow.Rows)
      {
        if (uGridRow is UltraGridGroupByRow)
        {
          UltraGridGroupByRow groupRow = (UltraGridGroupByRow)uGridRow;
          if (GotoProblemInGroup(prNumber, groupRow)) return true;
        }
        else
        {
          int thisPRNumber = Convert.ToInt32(uGridRow.Cells["PRNumber"].Text);
          if (thisPRNumber == prNumber)
          {
            // Parent groups are expanded so the matched row becomes visible before it is
            // activated.
            uGridRow.ExpandAncestors();
            uGridProblemList.ActiveRow = uGridRow;
            return true;
          }
        }
      }
			return false;
    }
    private void GotoProblemReport()
    {
      int prNumber = Program.ShowGotoProblemDialog();
      // 0 from the dialog means cancelled.
      if (prNumber == 0) return;
      GotoProblemInList(prNumber);
      try
      {
        ViewProblemReport(prNumber);
      }
      catch
      {
        string prMessage = string.Format(Program.Text.MsgDoesntExistPRNumber, prNumber);
        MessageBox.Show(prMessage, Program.Text.GotoProblemReport, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    #endregion

    #region Create, update, and delete problems
    public void UpdateProblemReportListItem(ProblemReport problemReport)
    {
      System.Data.DataTable problemTable = (System.Data.DataTable)uGridProblemList.DataSource;
      foreach (System.Data.DataRow dataRow in problemTable.Rows)
      {
        try
        {
          // Deleted DataRows throw on access; the catch skips them and the search continues.
          if ((int)dataRow["PRNumber"] == problemReport.Number)
          {
            UpdateRow(dataRow, problemReport);
            EnableDisableEditPRMenu();
            return;
          }
        }
        catch (System.Data.DeletedRowInaccessibleException) { }
      }
      // A report that is not in the list, such as a new one, is appended and made the active row.
      System.Data.DataRow newRow = problemTable.NewRow();
      UpdateRow(newRow, problemReport);
      problemTable.Rows.Add(newRow);
      uGridProblemList.ActiveRow = uGridProblemList.Rows[uGridProblemList.Rows.Count - 1];
      EnableDisableEditPRMenu();
    }
    private void UpdateRow(System.Data.DataRow row, ProblemReport problemReport)
    {
      row["PRNumber"] = problemReport.Number;
      row["PRStatusID"] = problemReport.StatusID;
      foreach (ViewField field in m_CurrentView.ViewFields)
      {
        // Only columns of the current view are filled; other columns of the row keep their values.
        row[field.Name] = problemReport.GetFieldValue(field.Name);
      }
    }
    #endregion

    #region Save environments before shutdown
    private void uGridProblemList_AfterColPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterColPosChangedEventArgs e)
    {
      // Width changes made by InitializeProblemList itself are not saved back into the view.
      if (m_InitializingProblemList) return;
      Infragistics.Win.UltraWinGrid.UltraGridColumn uGridColumn;
      foreach (ViewField field in m_CurrentView.ViewFields)
      {
        uGridColumn = uGridProblemList.DisplayLayout.Bands[0].Columns[field.Name];
        field.Width = uGridColumn.Width;
      }
    }


    private void ProblemListForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      // Bounds are saved only in the Normal state, because minimized or maximized bounds would
      // restore as a wrong size.
      if (WindowState == FormWindowState.Normal)
      {
        Program.ViewSettings.Top = this.Top;
        Program.ViewSettings.Left = this.Left;
        Program.ViewSettings.Height = this.Height;
        Program.ViewSettings.Width = this.Width;
      }
    }
    #endregion

    private void uGridProblemList_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
      {
        Point loc = new Point(e.X, e.Y);
        Infragistics.Win.UIElement element = (sender as UltraGrid).DisplayLayout.UIElement.ElementFromPoint(loc);
        // Clicks outside any row, such as on headers or empty space, have no RowUIElement ancestor
        // and are ignored.
        RowUIElement rui = (RowUIElement)element.GetAncestor(typeof(RowUIElement));

        if (rui != null)
        {
          uGridProblemList.ActiveRow = rui.Row;
          rui.Row.Selected = true;

        }
      }
    }

    private void uStatusBar_ButtonClick(object sender, Infragistics.Win.UltraWinStatusBar.PanelEventArgs e)
    {
      string panelKey = e.Panel.Key;
      if (panelKey == null)
      {
        Debug.Assert(false);
        return;
      }
      switch (panelKey)
      {
        case "StopUpdate" :
          ExManager.AddEvent("ProblemListForm:StopUpdate_Click");
          // Sets the program-wide flag that stops the database update, then hides the stop button
          // in every list window.
          Program.SuspendMdbUpdate = true;
          Program.HideStopUpdateButtons();
          break;
        default:
          Debug.Assert(false);
          break;
      }
    }

    private void RefreshQuery()
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        // In remote mode the project configuration and database are refreshed from the cache
        // first, so the query runs against current data.
        if (Program.IsClient())
        {
          string projectConfigXmlPathname = string.Format("{0}\\ProjectConfiguration.xml", ProjectConfiguration.Folder);
          CacheManager.UpdateDBFile(projectConfigXmlPathname);
          ProjectConfiguration = Project.GetProjectConfiguration(ProjectConfiguration.Folder);
          string ProjectMdbPathname = string.Format("{0}\\{0}.mdb", ProjectConfiguration.Folder);
          CacheManager.UpdateMdbFile(ProjectMdbPathname, ProjectConfiguration);
          DoViewQuery();
        }
        else
        {
          DoViewQuery();
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }
    private void uGridProblemList_AfterGroupPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterGroupPosChangedEventArgs e)
    {

    }

    private void PrintProblemReport()
    {
      int prNumber = GetPRNumberFromSelectedRow();
      if (prNumber == 0)
      {
        UIMessageBox.Show(Program.Text.MsgNoProblemReportSelected, Program.Text.CantPrintProblemReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
      {
        ProblemReport problemReport = Program.GetProblemReport(prNumber, m_ProjectConfiguration.Folder);
        Print.PrintProblemReport(problemReport, m_ProjectConfiguration.ProblemReportConfiguration, m_ProjectConfiguration.Name);
      }
    }

    private void ExitProgram()
    {
      // The loop runs backwards because closing a form fires Closed, which removes it from
      // FormsList and shifts the later indexes.
      for (int j = Program.FormsList.Count - 1; j >= 0 ; j--)
      {
        System.Windows.Forms.Form form = (System.Windows.Forms.Form)Program.FormsList[j];
        form.Activate();
        form.Close();
      }
    }

    public void SwitchOperationMode()
    {
      EnableDisableEditPRMenu();
      // Tools that change shared setup or copy between projects are online-only, and the Offline
      // panel is shown while disconnected.
      if (Program.OperationMode == OperationMode.Online)
      {
        ultraListToolbars.Tools["Setup"].SharedProps.Enabled = true;
        ultraListToolbars.Tools["Copy Problem To Project"].SharedProps.Enabled = true;
        ultraListToolbars.Tools["Copy Problems To Project"].SharedProps.Enabled = true;
        ultraListToolbars.Tools["Database Repair Utility"].SharedProps.Enabled = true;
        ultraListToolbars.Tools["Import Database"].SharedProps.Enabled = true;
        uStatusBar.Panels["Offline"].Visible = false;
      }
      else
      {
        ultraListToolbars.Tools["Setup"].SharedProps.Enabled = false;
        ultraListToolbars.Tools["Copy Problem To Project"].SharedProps.Enabled = false;
        ultraListToolbars.Tools["Copy Problems To Project"].SharedProps.Enabled = false;
        ultraListToolbars.Tools["Database Repair Utility"].SharedProps.Enabled = false;
        ultraListToolbars.Tools["Import Database"].SharedProps.Enabled = false;
        uStatusBar.Panels["Offline"].Visible = true;
      }
    }

  }
}
