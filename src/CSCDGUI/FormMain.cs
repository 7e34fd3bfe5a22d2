using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
namespace CSCDGUI
{

	/// <summary>
	/// C#CommDog start page with text and tabular information extracted from the files
	/// </summary>
	public class FormMain : System.Windows.Forms.Form, IComparer
	{

		#region Constants

		/// <summary>
		/// Number of seconds WaitForOperation waits for a running operation to finish. The loop
		/// polls every 100 ms, so it runs at most 60 * 10 = 600 times.
		/// </summary>
		private const int mc_WaitForOperationRelease = 60;

		#endregion

		#region Public events

		private ThirdParty.CCSListViewItemHover listViewProjectData;

		#endregion

		#region Form controls

		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemFileOpen;
		private System.Windows.Forms.MenuItem menuItemTools;
		private System.Windows.Forms.MenuItem menuItemToolsOptions;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemEditSelectAll;
		private System.Windows.Forms.MenuItem menuItemFileExit;
		private System.Windows.Forms.ColumnHeader columnHeaderFilename;
		private System.Windows.Forms.ColumnHeader columnHeaderFiletype;
		private System.Windows.Forms.ColumnHeader columnHeaderFullpath;
		private System.Windows.Forms.ColumnHeader columnHeaderState;
		private System.Windows.Forms.OpenFileDialog openFileDialogProject;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		private System.Windows.Forms.MenuItem menuItemEditGenerateDocComments;
		private System.Windows.Forms.MainMenu mainMenuCSCD;
		private System.Windows.Forms.ToolBar toolBarCCSAnalyzer;
		private System.Windows.Forms.StatusBar statusBarCCSAnalyzer;
		private System.Windows.Forms.ColumnHeader columnHeaderNoParsedData;
		private System.Windows.Forms.ImageList imageListMain;
		private System.Windows.Forms.MenuItem menuItemEditParse;
		private System.Windows.Forms.MenuItem menuItemEditOpen;
		private System.Windows.Forms.ColumnHeader columnHeaderAuthor;
		private System.Windows.Forms.ContextMenu contextMenuEdit;
		private System.Windows.Forms.MenuItem menuItemCMEdit;
		private System.Windows.Forms.MenuItem menuItemFileSeperator1;
		private System.Windows.Forms.MenuItem menuItemEditSeperator1;
		private System.Windows.Forms.MenuItem menuItemEditSeperator2;
		private System.Windows.Forms.MenuItem menuItemEditSeperator3;
		private System.Windows.Forms.MenuItem menuItemEditShowProblems;
		private System.Windows.Forms.ColumnHeader columnHeaderNoRelevantChanges;
		private System.Windows.Forms.MenuItem menuItemEditRecover;
		private System.Windows.Forms.MenuItem menuItemFileClose;
		private System.Windows.Forms.MenuItem menuItemToolsSeparator1;
		private System.Windows.Forms.MenuItem menuItemToolsOpenprojectfile;
		private System.Windows.Forms.MenuItem menuItemToolsRemoveRecovery;
		private System.Windows.Forms.Timer timerAuto;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdFileOpen;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeperator;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdEditOpen;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdEditRecover;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeperator2;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdEditParse;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdEditGenerateDocComments;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdEditShowProblems;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeperator4;
		private System.Windows.Forms.ToolBarButton toolBarButtonCmdToolsOptions;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeperator3;
		private System.Windows.Forms.MenuItem menuItemToolsSeparator2;
		private System.Windows.Forms.MenuItem menuItemTableOfContents;
		private System.Windows.Forms.HelpProvider helpProviderCSCD;
		private System.Windows.Forms.MenuItem menuItemToolsSeparator3;
		private System.Windows.Forms.MenuItem menuItemToolsEnterlicense;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Main

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The form is the application's only top-level window, so closing it ends the message
			// loop and the process.
			Application.Run( new FormMain() );
		}

		#endregion

		#region Public members

		/// <summary>
		/// Sort marker of columns
		/// </summary>
		public int ColumnToSort
		{
			get
			{
				return m_iColumToSort;
			}

			// The sort-order toggle and the header mark run before the new column is stored. This
			// lets MarkSelectedColumnHeader compare the new column with the previous one, and the
			// mark shows the order just set. A value of -1 means "unsorted" and only resets the
			// stored column, leaving the headers untouched.
			set
			{
				if ( value != - 1 )
				{
					ManageSortOrder();
					MarkSelectedColumnHeader( value );
				}
				// This is stored last on purpose. Moving it above the calls would make every click
				// look like a re-click on the same column.
				m_iColumToSort = value;
			}
		}

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public FormMain()
		{
			// Must run first, because every step below uses controls created here.
			InitializeComponent();

			// HelpProvider
			helpProviderCSCD.HelpNamespace = Application.StartupPath + @"\Help.chm"; 

			// Establish the license center
			InitLicenseCenter();

			// The options dialog must exist before CmdToolsOptions runs, because that command
			// disposes it before creating a new one.
			InitializeOptionBox();

			// The context menu gets clones of the Edit items, so every Edit command is also
			// available on a right-click in the list.
			InitializeContextMenu();

			// The form itself is the list's sorter (see Compare), so any change to ColumnToSort or
			// m_bChangeSortOrder affects the next Sort() call.
			listViewProjectData.ListViewItemSorter = this;

			StatusBarSetIdle();
			
			// The licence centre is already set up here, so the title can show the trial or
			// unlicensed suffix.
			UpdateTitleBar();

			// Enable or disable the auto timer
			timerAuto.Enabled = ( m_oConfig.AutoParse || m_oConfig.AutoGenerate );

			// Bring the interface into a limited mode
			DisableSensitivity();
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.statusBarCCSAnalyzer = new System.Windows.Forms.StatusBar();
			this.toolBarCCSAnalyzer = new System.Windows.Forms.ToolBar();
			this.toolBarButtonCmdFileOpen = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSeperator = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdEditOpen = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdEditRecover = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSeperator2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdEditParse = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdEditGenerateDocComments = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSeperator3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdEditShowProblems = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSeperator4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCmdToolsOptions = new System.Windows.Forms.ToolBarButton();
			this.imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.mainMenuCSCD = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
			this.menuItemFileClose = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeperator1 = new System.Windows.Forms.MenuItem();
			this.menuItemFileExit = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemEditSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItemEditSeperator1 = new System.Windows.Forms.MenuItem();
			this.menuItemEditOpen = new System.Windows.Forms.MenuItem();
			this.menuItemEditRecover = new System.Windows.Forms.MenuItem();
			this.menuItemEditSeperator2 = new System.Windows.Forms.MenuItem();
			this.menuItemEditParse = new System.Windows.Forms.MenuItem();
			this.menuItemEditGenerateDocComments = new System.Windows.Forms.MenuItem();
			this.menuItemEditSeperator3 = new System.Windows.Forms.MenuItem();
			this.menuItemEditShowProblems = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemToolsRemoveRecovery = new System.Windows.Forms.MenuItem();
			this.menuItemToolsOpenprojectfile = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsOptions = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemTableOfContents = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
			this.listViewProjectData = new ThirdParty.CCSListViewItemHover();
			this.columnHeaderState = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFilename = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFiletype = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNoParsedData = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderNoRelevantChanges = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAuthor = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFullpath = new System.Windows.Forms.ColumnHeader();
			this.contextMenuEdit = new System.Windows.Forms.ContextMenu();
			this.menuItemCMEdit = new System.Windows.Forms.MenuItem();
			this.openFileDialogProject = new System.Windows.Forms.OpenFileDialog();
			this.timerAuto = new System.Windows.Forms.Timer(this.components);
			this.helpProviderCSCD = new System.Windows.Forms.HelpProvider();
			this.menuItemToolsSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuItemToolsEnterlicense = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// statusBarCCSAnalyzer
			// 
			this.statusBarCCSAnalyzer.Location = new System.Drawing.Point(0, 447);
			this.statusBarCCSAnalyzer.Name = "statusBarCCSAnalyzer";
			this.statusBarCCSAnalyzer.Size = new System.Drawing.Size(1040, 22);
			this.statusBarCCSAnalyzer.TabIndex = 1;
			// 
			// toolBarCCSAnalyzer
			// 
			this.toolBarCCSAnalyzer.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                                  this.toolBarButtonCmdFileOpen,
                                                                                                  this.toolBarButtonSeperator,
                                                                                                  this.toolBarButtonCmdEditOpen,
                                                                                                  this.toolBarButtonCmdEditRecover,
                                                                                                  this.toolBarButtonSeperator2,
                                                                                                  this.toolBarButtonCmdEditParse,
                                                                                                  this.toolBarButtonCmdEditGenerateDocComments,
                                                                                                  this.toolBarButtonSeperator3,
                                                                                                  this.toolBarButtonCmdEditShowProblems,
                                                                                                  this.toolBarButtonSeperator4,
                                                                                                  this.toolBarButtonCmdToolsOptions});
			this.toolBarCCSAnalyzer.DropDownArrows = true;
			this.helpProviderCSCD.SetHelpNavigator(this.toolBarCCSAnalyzer, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.toolBarCCSAnalyzer.ImageList = this.imageListMain;
			this.toolBarCCSAnalyzer.Location = new System.Drawing.Point(0, 0);
			this.toolBarCCSAnalyzer.Name = "toolBarCCSAnalyzer";
			this.helpProviderCSCD.SetShowHelp(this.toolBarCCSAnalyzer, true);
			this.toolBarCCSAnalyzer.ShowToolTips = true;
			this.toolBarCCSAnalyzer.Size = new System.Drawing.Size(1040, 28);
			this.toolBarCCSAnalyzer.TabIndex = 2;
			this.toolBarCCSAnalyzer.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarCCSAnalyzer_ButtonClick);
			// 
			// toolBarButtonCmdFileOpen
			// 
			this.toolBarButtonCmdFileOpen.ImageIndex = 5;
			this.toolBarButtonCmdFileOpen.Tag = "FileOpen";
			this.toolBarButtonCmdFileOpen.ToolTipText = "Open C# project (.csproj) or C# code file (.cs)";
			// 
			// toolBarButtonSeperator
			// 
			this.toolBarButtonSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButtonSeperator.Tag = "-1";
			// 
			// toolBarButtonCmdEditOpen
			// 
			this.toolBarButtonCmdEditOpen.ImageIndex = 6;
			this.toolBarButtonCmdEditOpen.Tag = "EditOpen";
			this.toolBarButtonCmdEditOpen.ToolTipText = "Open selected C# code files (.cs)";
			// 
			// toolBarButtonCmdEditRecover
			// 
			this.toolBarButtonCmdEditRecover.ImageIndex = 7;
			this.toolBarButtonCmdEditRecover.Tag = "EditRecover";
			this.toolBarButtonCmdEditRecover.ToolTipText = "Recover the last copies of the selected C# code files (.cs)";
			// 
			// toolBarButtonSeperator2
			// 
			this.toolBarButtonSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButtonSeperator2.Tag = "-1";
			// 
			// toolBarButtonCmdEditParse
			// 
			this.toolBarButtonCmdEditParse.ImageIndex = 8;
			this.toolBarButtonCmdEditParse.Tag = "EditParse";
			this.toolBarButtonCmdEditParse.ToolTipText = "Parse the selected C# code files (.cs)";
			// 
			// toolBarButtonCmdEditGenerateDocComments
			// 
			this.toolBarButtonCmdEditGenerateDocComments.ImageIndex = 9;
			this.toolBarButtonCmdEditGenerateDocComments.Tag = "EditGenerateDocComments";
			// 
			// toolBarButtonSeperator3
			// 
			this.toolBarButtonSeperator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButtonSeperator3.Tag = "-1";
			// 
			// toolBarButtonCmdEditShowProblems
			// 
			this.toolBarButtonCmdEditShowProblems.ImageIndex = 10;
			this.toolBarButtonCmdEditShowProblems.Tag = "EditShowProblems";
			// 
			// toolBarButtonSeperator4
			// 
			this.toolBarButtonSeperator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButtonSeperator4.Tag = "-1";
			// 
			// toolBarButtonCmdToolsOptions
			// 
			this.toolBarButtonCmdToolsOptions.ImageIndex = 11;
			this.toolBarButtonCmdToolsOptions.Tag = "ToolsOptions";
			this.toolBarButtonCmdToolsOptions.ToolTipText = "Open option dialog";
			// 
			// imageListMain
			// 
			this.imageListMain.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mainMenuCSCD
			// 
			this.mainMenuCSCD.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemFile,
                                                                                         this.menuItemEdit,
                                                                                         this.menuItemTools,
                                                                                         this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemFileOpen,
                                                                                         this.menuItemFileClose,
                                                                                         this.menuItemFileSeperator1,
                                                                                         this.menuItemFileExit});
			this.menuItemFile.Text = "&File";
			// 
			// menuItemFileOpen
			// 
			this.menuItemFileOpen.Index = 0;
			this.menuItemFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemFileOpen.Text = "&Open...";
			this.menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click);
			// 
			// menuItemFileClose
			// 
			this.menuItemFileClose.Index = 1;
			this.menuItemFileClose.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
			this.menuItemFileClose.Text = "&Close";
			this.menuItemFileClose.Click += new System.EventHandler(this.menuItemFileClose_Click);
			// 
			// menuItemFileSeperator1
			// 
			this.menuItemFileSeperator1.Index = 2;
			this.menuItemFileSeperator1.Text = "-";
			// 
			// menuItemFileExit
			// 
			this.menuItemFileExit.Index = 3;
			this.menuItemFileExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuItemFileExit.Text = "E&xit";
			this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemEditSelectAll,
                                                                                         this.menuItemEditSeperator1,
                                                                                         this.menuItemEditOpen,
                                                                                         this.menuItemEditRecover,
                                                                                         this.menuItemEditSeperator2,
                                                                                         this.menuItemEditParse,
                                                                                         this.menuItemEditGenerateDocComments,
                                                                                         this.menuItemEditSeperator3,
                                                                                         this.menuItemEditShowProblems});
			this.menuItemEdit.Text = "&Edit";
			// 
			// menuItemEditSelectAll
			// 
			this.menuItemEditSelectAll.Index = 0;
			this.menuItemEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemEditSelectAll.Text = "Select &All";
			this.menuItemEditSelectAll.Click += new System.EventHandler(this.menuItemEditSelectAll_Click);
			// 
			// menuItemEditSeperator1
			// 
			this.menuItemEditSeperator1.Index = 1;
			this.menuItemEditSeperator1.Text = "-";
			// 
			// menuItemEditOpen
			// 
			this.menuItemEditOpen.Index = 2;
			this.menuItemEditOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftO;
			this.menuItemEditOpen.Text = "&Open Code File";
			this.menuItemEditOpen.Click += new System.EventHandler(this.menuItemEditOpen_Click);
			// 
			// menuItemEditRecover
			// 
			this.menuItemEditRecover.Index = 3;
			this.menuItemEditRecover.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftZ;
			this.menuItemEditRecover.Text = "&Recover";
			this.menuItemEditRecover.Click += new System.EventHandler(this.menuItemEditRecover_Click);
			// 
			// menuItemEditSeperator2
			// 
			this.menuItemEditSeperator2.Index = 4;
			this.menuItemEditSeperator2.Text = "-";
			// 
			// menuItemEditParse
			// 
			this.menuItemEditParse.Index = 5;
			this.menuItemEditParse.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
			this.menuItemEditParse.Text = "&Parse";
			this.menuItemEditParse.Click += new System.EventHandler(this.menuItemEditParse_Click);
			// 
			// menuItemEditGenerateDocComments
			// 
			this.menuItemEditGenerateDocComments.Index = 6;
			this.menuItemEditGenerateDocComments.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
			this.menuItemEditGenerateDocComments.Text = "&Generate";
			this.menuItemEditGenerateDocComments.Click += new System.EventHandler(this.menuItemEditGenerateDocComments_Click);
			// 
			// menuItemEditSeperator3
			// 
			this.menuItemEditSeperator3.Index = 7;
			this.menuItemEditSeperator3.Text = "-";
			// 
			// menuItemEditShowProblems
			// 
			this.menuItemEditShowProblems.Index = 8;
			this.menuItemEditShowProblems.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
			this.menuItemEditShowProblems.Text = "Show &missing...";
			this.menuItemEditShowProblems.Click += new System.EventHandler(this.menuItemEditShowProblems_Click);
			// 
			// menuItemTools
			// 
			this.menuItemTools.Index = 2;
			this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuItemToolsRemoveRecovery,
                                                                                          this.menuItemToolsOpenprojectfile,
                                                                                          this.menuItemToolsSeparator1,
                                                                                          this.menuItemToolsEnterlicense,
                                                                                          this.menuItemToolsSeparator3,
                                                                                          this.menuItemToolsOptions});
			this.menuItemTools.Text = "&Tools";
			// 
			// menuItemToolsRemoveRecovery
			// 
			this.menuItemToolsRemoveRecovery.Index = 0;
			this.menuItemToolsRemoveRecovery.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuItemToolsRemoveRecovery.Text = "&Remove Recovery Files";
			this.menuItemToolsRemoveRecovery.Click += new System.EventHandler(this.menuItemToolsRemoveRecovery_Click);
			// 
			// menuItemToolsOpenprojectfile
			// 
			this.menuItemToolsOpenprojectfile.Enabled = false;
			this.menuItemToolsOpenprojectfile.Index = 1;
			this.menuItemToolsOpenprojectfile.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemToolsOpenprojectfile.Text = "Open Visual Studio &Project";
			this.menuItemToolsOpenprojectfile.Click += new System.EventHandler(this.menuItemToolsOpenprojectfile_Click);
			// 
			// menuItemToolsSeparator1
			// 
			this.menuItemToolsSeparator1.Index = 2;
			this.menuItemToolsSeparator1.Text = "-";
			// 
			// menuItemToolsOptions
			// 
			this.menuItemToolsOptions.Index = 5;
			this.menuItemToolsOptions.Text = "&Options...";
			this.menuItemToolsOptions.Click += new System.EventHandler(this.menuItemToolsOptions_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemTableOfContents,
                                                                                         this.menuItemHelpAbout});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuItemTableOfContents
			// 
			this.menuItemTableOfContents.Index = 0;
			this.menuItemTableOfContents.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItemTableOfContents.Text = "&Table of contents...";
			this.menuItemTableOfContents.Click += new System.EventHandler(this.menuItemTableOfContents_Click);
			// 
			// menuItemHelpAbout
			// 
			this.menuItemHelpAbout.Index = 1;
			this.menuItemHelpAbout.Text = "&About C#CommDog...";
			this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
			// 
			// menuItemToolsSeparator2
			// 
			this.menuItemToolsSeparator2.Index = -1;
			this.menuItemToolsSeparator2.Text = "";
			// 
			// listViewProjectData
			// 
			this.listViewProjectData.AllowColumnReorder = true;
			this.listViewProjectData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                   this.columnHeaderState,
                                                                                                   this.columnHeaderFilename,
                                                                                                   this.columnHeaderFiletype,
                                                                                                   this.columnHeaderNoParsedData,
                                                                                                   this.columnHeaderNoRelevantChanges,
                                                                                                   this.columnHeaderAuthor,
                                                                                                   this.columnHeaderFullpath});
			this.listViewProjectData.ContextMenu = this.contextMenuEdit;
			this.listViewProjectData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewProjectData.FullRowSelect = true;
			this.listViewProjectData.GridLines = true;
			this.helpProviderCSCD.SetHelpNavigator(this.listViewProjectData, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.listViewProjectData.Location = new System.Drawing.Point(0, 28);
			this.listViewProjectData.Name = "listViewProjectData";
			this.helpProviderCSCD.SetShowHelp(this.listViewProjectData, true);
			this.listViewProjectData.Size = new System.Drawing.Size(1040, 419);
			this.listViewProjectData.SmallImageList = this.imageListMain;
			this.listViewProjectData.TabIndex = 1;
			this.listViewProjectData.View = System.Windows.Forms.View.Details;
			this.listViewProjectData.ItemHover += new ThirdParty.CCSListViewItemHover.ItemHoverEventHandler(this.ListViewProjectData_ItemHover);
			this.listViewProjectData.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewProjectData_ColumnClick);
			// 
			// columnHeaderState
			// 
			this.columnHeaderState.Text = "State";
			this.columnHeaderState.Width = 75;
			// 
			// columnHeaderFilename
			// 
			this.columnHeaderFilename.Text = "Filename";
			this.columnHeaderFilename.Width = 181;
			// 
			// columnHeaderFiletype
			// 
			this.columnHeaderFiletype.Text = "FileType";
			this.columnHeaderFiletype.Width = 69;
			// 
			// columnHeaderNoParsedData
			// 
			this.columnHeaderNoParsedData.Text = "Parsed";
			this.columnHeaderNoParsedData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNoParsedData.Width = 45;
			// 
			// columnHeaderNoRelevantChanges
			// 
			this.columnHeaderNoRelevantChanges.Text = "Missing";
			this.columnHeaderNoRelevantChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderNoRelevantChanges.Width = 48;
			// 
			// columnHeaderAuthor
			// 
			this.columnHeaderAuthor.Text = "Author";
			this.columnHeaderAuthor.Width = 92;
			// 
			// columnHeaderFullpath
			// 
			this.columnHeaderFullpath.Text = "Fullpath";
			this.columnHeaderFullpath.Width = 505;
			// 
			// menuItemCMEdit
			// 
			this.menuItemCMEdit.Index = -1;
			this.menuItemCMEdit.Text = "&Open File";
			// 
			// openFileDialogProject
			// 
			this.openFileDialogProject.Title = "Open";
			// 
			// timerAuto
			// 
			this.timerAuto.Interval = 3000;
			this.timerAuto.Tick += new System.EventHandler(this.timerAutoParse_Tick);
			// 
			// helpProviderCSCD
			// 
			this.helpProviderCSCD.HelpNamespace = "C:\\Programme\\Microsoft Visual Studio .NET 2003\\Common7\\IDE\\Help.chm";
			// 
			// menuItemToolsSeparator3
			// 
			this.menuItemToolsSeparator3.Index = 4;
			this.menuItemToolsSeparator3.Text = "-";
			// 
			// menuItemToolsEnterlicense
			// 
			this.menuItemToolsEnterlicense.Index = 3;
			this.menuItemToolsEnterlicense.Text = "Enter &License";
			this.menuItemToolsEnterlicense.Click += new System.EventHandler(this.menuItemToolsEnterlicense_Click);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1040, 469);
			this.Controls.Add(this.listViewProjectData);
			this.Controls.Add(this.toolBarCCSAnalyzer);
			this.Controls.Add(this.statusBarCCSAnalyzer);
			this.helpProviderCSCD.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenuCSCD;
			this.Name = "FormMain";
			this.helpProviderCSCD.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "C#CommDog";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Closed += new System.EventHandler(this.FormMain_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		#region Eventhandling

		/// <summary>
		/// Closing the form closes the open project or file, the same way the Close command does.
		/// </summary>
		private void FormMain_Closed(object sender, System.EventArgs e)
		{
			CmdFileClose();
		}

		private void menuItemFileOpen_Click( object sender, System.EventArgs e )
		{
			CmdFileOpen();
		}

		private void menuItemFileClose_Click( object sender, System.EventArgs e )
		{
			CmdFileClose();
		}

		private void menuItemFileExit_Click( object sender, System.EventArgs e )
		{
			CmdFileExit();
		}

		private void menuItemToolsOptions_Click( object sender, System.EventArgs e )
		{
			CmdToolsOptions();
		}

		private void menuItemEditSelectAll_Click( object sender, System.EventArgs e )
		{
			CmdEditSelectall();
		}

		private void menuItemEditGenerateDocComments_Click( object sender, System.EventArgs e )
		{
			CmdEditGenerateDocComments();
		}

		private void menuItemEditParse_Click( object sender, System.EventArgs e )
		{
			CmdEditParse();
		}

		private void menuItemEditRecover_Click( object sender, System.EventArgs e )
		{
			CmdEditRecover();
		}

		private void menuItemHelpAbout_Click(object sender, System.EventArgs e)
		{
			CmdHelpAbout();
		}

		private void menuItemEditOpen_Click(object sender, System.EventArgs e)
		{
			CmdEditOpen();
		}

		/// <summary>
		/// Checks the license
		/// </summary>
		private void CheckLicense()
		{
			// Begin the trial version only with this previous check if the conditions for a trial license are still present or not at all regarded
			if (!m_oLicenseCenter.CheckWithTrial())
			{
				// Application.Exit only posts the shutdown, so the expiry check and title update
				// below still run once.
				Application.Exit();
			}

			// Check, is license expired?
			if ( m_oLicenseCenter.Expiration < DateTime.Now )
			{
				// The result is negative once the licence has expired, so Days is negated below.
				// For example, 10 days past expiry gives Days = -10: the message shows 10 days and
				// a 5-second wait, and the sleep is 10 * 500 = 5000 ms.
				TimeSpan timeExpired = ( m_oLicenseCenter.Expiration.Subtract( DateTime.Now ) );

				// The wait shown, Days * 0.5 seconds, matches the Sleep of Days * 500 ms below, so
				// the text and the actual delay stay consistent.
				if ( DialogResult.Yes == MessageBox.Show( "C#CommDog: Trialversion expired since " + (-timeExpired.Days).ToString() + " days!" + 
					"\rEnter valid license key or wait for " + ((int)((-timeExpired.Days) * 0.5)).ToString() + " seconds to start!\rEnter licensekey now?",
					"C#CommDog", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) )
				{
					// The user can enter a key here. The licence type is checked again right
					// after, so a full licence entered now skips the delay.
					CmdToolsEnterLicense();

					// Delay is skipped when a full licenses was entered afterwards
					if ( m_oLicenseCenter.LicenseType != License.CConfigBase.ELicenseType.eFull )
					{
						// Blocks the UI thread while the form is loading. Nothing is shown or
						// responsive until the sleep ends.
						System.Threading.Thread.Sleep( - timeExpired.Days * 500 );
					}
				}
				else
				{
					// Wait when test version has been expired
					System.Threading.Thread.Sleep( - timeExpired.Days * 500 );
				}
			}
			// Refreshes the title after the licence may have changed. The suffix depends on the
			// licence type and expiry date.
			UpdateTitleBar();
		}

		/// <summary>
		/// Runs the licence check before anything else, so an expired trial delays startup before
		/// the help window appears.
		/// </summary>
		private void FormMain_Load( object sender, System.EventArgs e )
		{
			// Check the license
			CheckLicense();

			// Has anyone opened the help file before?
			object AutoShowHelp = m_oConfig.GetRegistryValue( "AutoShowHelp" );
			// A missing registry value means this is the first start. Help opens once, and
			// SaveRegistry writes the settings so the value exists next time.
			if( AutoShowHelp == null )
			{
				// Start help for the first time	
				Help.ShowHelp (this, helpProviderCSCD.HelpNamespace );
				m_oConfig.SaveRegistry();
			}
			else
			{
				// Start help
				if ( Convert.ToBoolean( AutoShowHelp ) )
				{
					// On later starts, help opens only if the stored value converts to true.
					Help.ShowHelp ( this, helpProviderCSCD.HelpNamespace );
				}
			}


		}

		private void menuItemEditShowProblems_Click(object sender, System.EventArgs e)
		{
			CmdEditShowproblems();
		}

		private void timerAutoParse_Tick(object sender, System.EventArgs e)
		{
			// Skips this tick while a command is running. The tick runs on the UI thread every
			// 3000 ms, so waiting here would stack up ticks.
			if ( !m_bOperationRunning )
			{
				// Checks for changed project and code files. It re-parses, and also generates if
				// the options allow it.
				CmdAutoParseOrGenerate();
			}
		}

		private void menuItemToolsOpenprojectfile_Click(object sender, System.EventArgs e)
		{
			CmdToolsOpenprojectfile();
		}

		private void menuItemToolsRemoveRecovery_Click(object sender, System.EventArgs e)
		{
			CmdToolsRemoveRecovery();
		}

		private void ToolBarCCSAnalyzer_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The cases must match the Tag strings set in InitializeComponent. Separators carry
			// "-1" and match no case, so clicking one does nothing.
			switch ( Convert.ToString( e.Button.Tag ) )
			{
				case "FileOpen"   : CmdFileOpen();
									break;
				case "EditOpen"   : CmdEditOpen();
									break;
				case "EditRecover": CmdEditRecover();
									break;
				case "EditParse"  : CmdEditParse();
									break;
				case "EditGenerateDocComments"			: CmdEditGenerateDocComments();
								  break;
				case "EditShowProblems"			: CmdEditShowproblems();
								  break;
				case "ToolsOptions" : CmdToolsOptions();
									break;
			}
		}

		/// <summary>
		/// Mouse pointer stays a short time on a ListView item
		/// </summary>
		private void ListViewProjectData_ItemHover( object sender, ThirdParty.CCSListViewItemHover.ItemHoverEventArgs e)
		{
			// Sub-items 7 to 10 have no column header. They hold the detailed counts and are read
			// only for this tooltip.
			string strTipText = null;

			// In fullpath case only tip with fullpath
			if ( e.SubItem == 6 )
			{
				// Sub-item 6 is the full path column. Hovering there shows the path alone, because
				// the column is often too narrow to show it whole.
				strTipText = listViewProjectData.Items[e.Item].SubItems[e.SubItem].Text;
			}
			else
			{
				// Detail order: 7 = missing comments, 8 = wrong format, 9 = C#CD entries, 10 = XML
				// syntax errors. This must match the order in which UpdateListViewItem fills them.
				strTipText = "Filename: " + listViewProjectData.Items[e.Item].SubItems[1].Text + '\r' + '\n'
							 + "Parsed: " + listViewProjectData.Items[e.Item].SubItems[3].Text + '\r' + '\n'
							 + "Missing: " + listViewProjectData.Items[e.Item].SubItems[4].Text + '\r' + '\n'
							 + "--> Missing DocComments: " + listViewProjectData.Items[e.Item].SubItems[7].Text + '\r' + '\n'
							 + "--> Wrong Format: " + listViewProjectData.Items[e.Item].SubItems[8].Text + '\r' + '\n'
							 + "--> C#CD Entries: " + listViewProjectData.Items[e.Item].SubItems[9].Text + '\r' + '\n'
							 + "--> XML syntax errors: " + listViewProjectData.Items[e.Item].SubItems[10].Text;
			}

			// Show only new tip if new item is hovered
			if ( m_lastItem != e.Item || m_lastSubItem != e.SubItem )
			{
				// Setting the tip only when the item or sub-item changes stops the tooltip from
				// restarting on every hover event over the same cell.
				m_cToolTipListViewItems.SetToolTip( listViewProjectData, strTipText );
				m_lastItem = e.Item;
				m_lastSubItem = e.SubItem;
			}
		}

		/// <summary>
		/// Triggered when user wants to see the help table of contents
		/// </summary>
		private void menuItemTableOfContents_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp (this, helpProviderCSCD.HelpNamespace );
		}

		#endregion

		#region Private helper functions

		/// <summary>
		/// Updates the options box based on the current settings
		/// </summary>
		private void InitializeOptionBox()
		{
			// Create the options box
			m_frmToolsOptions = new FormToolsOptions();
		}

		/// <summary>
		/// Initializes the context menu
		/// </summary>
		private void InitializeContextMenu()
		{
			foreach ( MenuItem itemMenuItem in menuItemEdit.MenuItems )
			{
				// Clones are taken once, at construction time. Later Enabled changes made by
				// Enable/DisableSensitivity apply only to the main menu items.
				contextMenuEdit.MenuItems.Add( itemMenuItem.CloneMenu() );
			}
		}

		/// <summary>
		/// Gets the product version of current executing assembly
		/// </summary>
		private string GetProductVersion()
		{
			Assembly asmExecutingAssembly = GetCurrentExecutionAssembly();

			// Return the version
			return asmExecutingAssembly.GetName(false).Version.ToString();
		}

		/// <summary>
		/// Gets the product name and the license name
		/// </summary>
		private string GetProductAndLicenseName()
		{
			// Build the message
			string strTitle = this.GetProductName();
			if ( m_oLicenseCenter.LicenseType == License.CConfigBase.ELicenseType.eTrial )
			{
				if ( m_oLicenseCenter.Expiration < DateTime.Now )
				{
					strTitle += " - UNLICENSED VERSION";
				}
				else
				{
					strTitle += " - TRIAL VERSION";
				}
			}

			return strTitle;
		}

		/// <summary>
		/// Gets the product name of current executing assembly
		/// </summary>
		private string GetProductName()
		{
			// Get the title of module
			Assembly asmExecutingAssembly = Assembly.GetExecutingAssembly();
			// Throws if the assembly has no AssemblyTitle attribute, because the cast result is
			// used without a null check.
			AssemblyTitleAttribute atbModuleTitle = (AssemblyTitleAttribute)AssemblyTitleAttribute.GetCustomAttribute(asmExecutingAssembly, typeof(AssemblyTitleAttribute));

			// Return the title
			return atbModuleTitle.Title;
		}

		/// <summary>
		/// Gets the current assembly
		/// </summary>
		private Assembly GetCurrentExecutionAssembly()
		{
			// Get the executing assembly
			return Assembly.GetExecutingAssembly();
		}

		/// <summary>
		/// Implements method of IComparer
		/// </summary>
		/// <param name="x">Object of type ListViewItem</param>
		/// <param name="y">Object of type ListViewItem</param>
		/// <returns></returns>
		public int Compare(object x, object y)
		{
			// Stays 0 when no column is selected (-1), so every pair compares equal and the list
			// order is left as it is.
			int iCompare = 0;

			try
			{
				// Items are not sorted 
				if ( m_iColumToSort != -1 )
				{
					// Sort column "ParsedData" and "RelevantChanges" in integer values
					if ( m_iColumToSort == 3 || m_iColumToSort == 4 )
					{
						// Columns 3 (Parsed) and 4 (Missing) compare as integers, so "10" sorts
						// after "9". A string compare would put it before "2".
						int iX = Convert.ToInt32( ((ListViewItem)x).SubItems[ m_iColumToSort ].Text );
						int iY = Convert.ToInt32( ((ListViewItem)y).SubItems[ m_iColumToSort ].Text );

						if (iX > iY) iCompare = 1;
						else if (iX < iY) iCompare = -1;
						else if (iX == iY) iCompare = 0;

						// Reverses the result in place of negating it, so equal items stay equal.
						// For example, 1 becomes -1 and 0 stays 0.
						if ( m_bChangeSortOrder )
						{
							if ( iCompare > 0 ) iCompare = -1;
							else if ( iCompare < 0 ) iCompare = 1;
						}
					}

					// Else sort in string values
					else
					{
						// Extract string values from ListViewItems
						string strX = ((ListViewItem)x).SubItems[ m_iColumToSort ].Text;
						// String.Compare here is culture-sensitive and case-sensitive.
						string strY = ((ListViewItem)y).SubItems[ m_iColumToSort ].Text;

						// Compare extracted values with each other
						iCompare = String.Compare( strX, strY );

						if ( m_bChangeSortOrder )
						{
							if ( iCompare > 0 ) iCompare = -1;
							else if ( iCompare < 0 ) iCompare = 1;
						}
					}
				}

			} catch ( Exception )
			{
				// A text that does not parse as a number (or a cast failure) makes the pair equal
				// rather than throwing out of ListView.Sort.
				return 0;		// default return value
			}

			return iCompare;

		}

		/// <summary>
		/// Managing sort order (Increasing or decreasing)
		/// </summary>
		private void ManageSortOrder()
		{
			// Change sort order
			m_bChangeSortOrder = ! m_bChangeSortOrder;
		}

		/// <summary>
		/// Marks the column header of the selected column
		/// </summary>
		/// <param name="i">Column which should be sorted</param>
		private void MarkSelectedColumnHeader( int i )
		{
			// HasMark returns -1 when the arrow is absent, so -1 here means "no mark found".
			int iHasArrowLeft = -1;
			int iHasArrowRigth = -1;

			// Arrow symbol
			string strArrowLeft = "<";			// Increasing and mark
			// The arrow direction is chosen in SetMark from m_bChangeSortOrder. These two strings
			// only detect an existing mark.
			string strArrowRigth = ">";			// Decreasing and mark

			// Selected column is the column which should be sorted
			// Case reclicking the column
			if ( i == m_iColumToSort )
			{
				// Removing and setting of arrow symbols			
				RemoveMark( i );
				// On a re-click, the old mark is replaced and not stacked, so the header text
				// never gains more than one suffix.
				SetMark( i );
			}

			else
			{
				// If another column has arrow mark, remove it
				if ( m_iColumToSort > -1 )
				{
					// A mark is removed only if one is actually present. RemoveMark cuts text
					// without checking.
					iHasArrowLeft = HasMark( m_iColumToSort, strArrowLeft );
					iHasArrowRigth = HasMark( m_iColumToSort, strArrowRigth );

					if ( iHasArrowLeft > -1 || iHasArrowRigth > -1 )
					{
						RemoveMark( m_iColumToSort );
					}
				}

				// The column to the right of a header is not touched. Only the newly selected
				// header gets the mark.
				SetMark( i );
			}
		}

		/// <summary>
		/// Remove mark for the selected column
		/// </summary>
		internal void RemoveMark( int i )
		{
			if ( i > -1 )
			{
				// Removes exactly 5 characters: the 4 spaces plus the arrow that SetMark appends.
				// Calling it on a header with no mark would cut the header's own name.
				listViewProjectData.Columns[i].Text = listViewProjectData.Columns[i].Text.Substring( 0, listViewProjectData.Columns[i].Text.Length - 5 );
			}
		}

		/// <summary>
		/// Set new mark on given column
		/// </summary>
		protected void SetMark( int i )
		{
			// The mark is always 5 characters long, and RemoveMark relies on that length.
			string strMark = "";

			// Set new mark
			if ( ! m_bChangeSortOrder )
			{
				strMark = "    " + "<";
			}

			else
			{
				strMark = "    " + ">";
			}

			// Set the deleted arrow to selected columheader
			if ( i > -1 )
			{
				listViewProjectData.Columns[i].Text = listViewProjectData.Columns[i].Text + strMark;
			}
		}

		/// <summary>
		/// Determine if the column has an arrow (Mark)
		/// </summary>
		/// <param name="i">Number of column should be checked</param>
		/// <param name="s">String (Mark), which should be found</param>
		/// <returns>Index of the string (Mark)</returns>
		internal int HasMark( int i, string s )
		{
			// Searches the whole header text and returns the mark's position, or -1 if it is
			// absent.
			return listViewProjectData.Columns[i].Text.IndexOf( s, 0, listViewProjectData.Columns[i].Text.Length );
		}

		/// <summary>
		/// Indentify the selected column and save it
		/// </summary>
		protected void listViewProjectData_ColumnClick (Object o, ColumnClickEventArgs e)
		{
			// Set the selected column
			this.ColumnToSort = e.Column;

			// Sort the selected column
			if( listViewProjectData != null )
			{
				// Implement IComparer
				listViewProjectData.Sort();
			}
		}

		/// <summary>
		/// Open a project or a code file
		/// </summary>
		private void CmdFileOpen()
		{
			// Opening of C# project or C# file only, waits an operation or not
			WaitForOperation(true);

			// Filter index 1 is .csproj and index 2 is .cs. The branches below pick the type by
			// the file extension, not by the chosen filter.
			openFileDialogProject.Filter = "C# projekt file *.csproj|*.csproj|C# source code file *.cs|*.cs";
	
			// To show Filedialog "Open"
			if( openFileDialogProject.ShowDialog( this ) == DialogResult.OK )
			{
				// Is it a project file?
				if(openFileDialogProject.FileName.EndsWith(".csproj"))
				{
					// Close owning project with null path
					if ( m_cCodeFile != null ) FileCloseCodeFile( true );

					// Path of the selected project file 
					string strProjectPath = openFileDialogProject.InitialDirectory + openFileDialogProject.FileName;

					// To selection cursor for waiting
					this.Cursor = Cursors.WaitCursor;

					// Different project will be opened
					FileCloseProject( (strProjectPath != this.m_strProjectPath) );

					// This file will be opened
					FileOpenProject( strProjectPath );

				}
				else if (openFileDialogProject.FileName.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
				{
					// Close owning project if it is not null
					if ( m_cProject != null ) FileCloseProject( true );

					// Path of the selected code file 
					string strCodeFilePath = openFileDialogProject.InitialDirectory + openFileDialogProject.FileName;

					// To selection cursor for waiting
					this.Cursor = Cursors.WaitCursor;

					// Different code will be closed
					FileCloseCodeFile( (strCodeFilePath != this.m_strCodeFilePath ) );

					// This file will be opened
					FileOpenCodeFile( strCodeFilePath );
				}

				// Commands that need an open file are enabled only after a dialog confirmed with
				// OK. A cancelled dialog leaves the controls unchanged.
				EnableSensitivity();
			}

			// Runs even after a cancelled dialog, so the busy flag set by WaitForOperation is
			// always cleared.
			EndOperation();
			// To selection cursor for not waiting
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Close all project or code file
		/// </summary>
		private void CmdFileClose()
		{
			// To selection cursor for waiting
			this.Cursor = Cursors.WaitCursor;

			// Blocks until any running command ends, for at most about 60 s. After that it takes
			// over the flag anyway.
			WaitForOperation(true);

			// Only one of project and code file is open at a time. The project is checked first.
			if ( m_cProject != null )
			{
				FileCloseProject(true);
			}
			else if ( m_cCodeFile != null )
			{
				FileCloseCodeFile(true);
			}

			// Edit commands need an open project or code file, so they are greyed out after
			// closing.
			DisableSensitivity();

			// Clears the busy flag so the auto timer can run again.
			EndOperation();

			// To selection cursor for not waiting
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Exit the application
		/// </summary>
		private void CmdFileExit()
		{
			// Exit goes through the form's Closed event, which closes the open project or file.
			Application.Exit();
		}

		/// <summary>
		/// Open a code file
		/// </summary>
		private void CmdEditOpen()
		{
			// Each full path is quoted, so paths containing spaces reach Process.Start as a single
			// argument.
			string strPath;

			// Path of the selected code file (s)
			foreach ( ListViewItem iterator in listViewProjectData.SelectedItems )
			{
				// Sub-item 6 holds the full path.
				strPath = "\"" + iterator.SubItems[6].Text + "\"";
				// Process.Start opens the file with its associated program. A failure is reported
				// per file and the loop carries on with the rest.
				try
				{  
					// Open a file
					Process.Start( strPath );
				} 

					// Error information about wrong filename
				catch
				{
					// Only an error message is shown; the loop continues.
					MessageBox.Show( this, "File\t\n" + strPath + "\ncan not be opened!", "Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Error );
				}                       
			}
		}

		/// <summary>
		/// Select all on listview data
		/// </summary>
		private void CmdEditSelectall()
		{
			// Selecting every item feeds all files to the Edit commands, which act on
			// SelectedItems.
			foreach ( ListViewItem itemIterator in listViewProjectData.Items )
			{
				itemIterator.Selected = true;
			}
		}

		/// <summary>
		/// Show the problems of the selected code files
		/// </summary>
		private void CmdEditShowproblems()
		{
			// The problem reports of all selected files are joined into one text, each block
			// headed by its file name.
			string strProblems = "";
			// The item Tag always holds the current CCSCodeFile, because ParseCodeFile replaces
			// the Tag after each parse.
			CSCDCodeFile.CCSCodeFile oCodeFile;

			// Show problems with selected file
			foreach ( ListViewItem i in listViewProjectData.SelectedItems )
			{
				// The cast relies on every list item's Tag having been set to a code file when the
				// list was filled.
				oCodeFile = (CSCDCodeFile.CCSCodeFile)i.Tag;

				// The list item Tag is replaced on every parse, so this reads the latest parse
				// result.
				strProblems += oCodeFile.Filename + "\r\n";
				// With nothing selected, the viewer opens with empty text.
				strProblems += oCodeFile.GetInvalidParts();
			}

			// The viewer opens modally, so the list cannot change while it is shown.
			FormCodeViewer frmCodeViewer = new FormCodeViewer( "Missing DocComments", strProblems, FormCodeViewer.EMode.eCode );
			// Blocks until the viewer is closed.
			frmCodeViewer.ShowDialog( this );
			// A closed modal form is hidden, not disposed, so its resources are released here.
			frmCodeViewer.Dispose();

		}

		/// <summary>
		/// Recover the last code file created by C#CommDog
		/// </summary>
		private void CmdEditRecover()
		{
			// Opening of C# project or C# file only, waits an operation or not
			WaitForOperation(true);

			// The cast relies on every list item's Tag being a code file.
			CSCDCodeFile.CCSCodeFile oCsCodeFile;
			// null means no recovery copy exists for the file. That case is handled in the else
			// branch below.
			string strPathLast;
			// FileRecover fills this with the reason when it fails.
			string strError;
			// The time is the recovery copy's last write time, shown so the user can pick the
			// right copy.
			string strTime;

			// Each selected file is asked about separately. Cancelling one does not stop the
			// others.
			foreach ( ListViewItem i in listViewProjectData.SelectedItems )
			{
				// The Tag is read again for every item, because ParseCodeFile replaces it.
				oCsCodeFile = (CSCDCodeFile.CCSCodeFile)i.Tag;

				// Only the latest recovery copy is offered.
				strPathLast = oCsCodeFile.GetLatestRecoveryfilepath();
				// Reset for each file so an old error text is not shown for a later file.
				strError = "";
				// A null path means there is nothing to restore. The else branch reports that.
				if ( strPathLast != null )
				{
					// Sortable date format, e.g. 2000-01-31 13:05:00.
					strTime  = System.IO.File.GetLastWriteTime( strPathLast ).ToString("yyyy-MM-dd HH:mm:ss");
					// The restore happens only after the user confirms with OK.
					if ( System.Windows.Forms.DialogResult.OK == MessageBox.Show( this, "Do you really want to recover file: " + "\n"
						+ oCsCodeFile.Filename + " from " + strTime, "Question",
						System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Question) )
					{
						// A successful restore changes the file on disk, so it is parsed again to
						// refresh its row.
						if( oCsCodeFile.FileRecover( strPathLast, ref strError ) )
						{
							// Sub-item 1 is the file name.
							statusBarCCSAnalyzer.Text = "Parse " + i.SubItems[1].Text;
							// The parse swaps the Tag for a new code file object, so oCsCodeFile
							// is stale after this call.
							ParseCodeFile( oCsCodeFile );
							// Reset after each file so "Parse ..." does not stay shown.
							StatusBarSetIdle();
						}
						else
						{
							// strError holds the reason returned by FileRecover.
							MessageBox.Show( this, "File " + oCsCodeFile.Filename + " can not be recovered!" +
								"\n" + strError, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						}
					}
				}
				else
				{
					// Shown when no recovery copy exists.
					MessageBox.Show( this, "File " + oCsCodeFile.Filename + " can not be recovered!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
			}

			// Also covers the case where no file was selected.
			StatusBarSetIdle();
			// Clears the busy flag set at the start.
			EndOperation();
		}

		/// <summary>
		/// Parse the selected code file
		/// </summary>
		private void CmdEditParse()
		{
			// The cursor is set before waiting, so the wait for another command is shown to the
			// user too.
			this.Cursor = Cursors.WaitCursor;
			// Sets the busy flag, so auto-timer ticks skip while the files are parsed.
			WaitForOperation(true);

			// Parse all selected files
			foreach ( ListViewItem i in listViewProjectData.SelectedItems )
			{
				// Sub-item 1 is the file name.
				statusBarCCSAnalyzer.Text = "Parse " + i.SubItems[1].Text;
				// The item's Tag is replaced by the new parse result.
				ParseCodeFile( (CSCDCodeFile.CCSCodeFile)i.Tag );
			}

			// Resets the status bar after the last "Parse ..." text.
			StatusBarSetIdle();
			// Must run, or the auto timer stays blocked.
			EndOperation();
			// Restores the cursor set at the start.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Generate missing comments for selected code file
		/// </summary>
		private void CmdEditGenerateDocComments()
		{
			// The cursor is set before waiting, so the wait is visible.
			this.Cursor = Cursors.WaitCursor;
			// Sets the busy flag, so the auto timer cannot parse the same files during generation.
			WaitForOperation(true);

			// Generate missing comments in all selected files
			foreach ( ListViewItem i in listViewProjectData.SelectedItems )
			{
				// Sub-item 1 is the file name.
				statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
				// Parses before and after generating, and updates the item's Tag.
				GenerateDocComments( (CSCDCodeFile.CCSCodeFile)i.Tag );
			}

			// Resets the status bar after the last "Generate ..." text.
			StatusBarSetIdle();
			// Must run, or the auto timer stays blocked.
			EndOperation();
			// Restores the cursor set at the start.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The About dialog is shown by the CSCDAbout component.
		/// </summary>
		private void CmdHelpAbout()
		{
			// Call manually CSCDAbout for showing the About dialog
			CSCDAbout.CCSAbout.ShowAbout();
		}

		/// <summary>
		/// Sets the busy flag while the dialog is open, so no auto parse runs while the options
		/// change.
		/// </summary>
		private void CmdToolsOptions()
		{
			// Options will be changed does operation have to wait or not
			WaitForOperation(true);

			// Work-around to force reset of settings
			m_frmToolsOptions.Dispose();
			
			// A new dialog is built on every call, so it reads the current settings and not values
			// left over from a cancelled edit.
			InitializeOptionBox();

			// Settings were changed by using OK_Button
			if ( m_frmToolsOptions.ShowDialog(this) == DialogResult.OK)
			{
				// Everything is re-parsed only when an option actually changed. OK with no changes
				// does no work.
				if ( m_frmToolsOptions.OptionsModified )
				{
					// Parse each code file again
					CSCDCodeFile.CCSCodeFile oCodeFile;
					// All items are processed, not just the selected ones, because changed options
					// affect every file.
					foreach ( ListViewItem i in listViewProjectData.Items )
					{
						// Sub-item 1 is the file name.
						statusBarCCSAnalyzer.Text = "Parse " + i.SubItems[1].Text;

						// The Tag is read before the parse, because ParseCodeFile replaces it.
						oCodeFile = (CSCDCodeFile.CCSCodeFile)i.Tag;

						// Parse every file again because CSCD option can be changed; the new
						// parse result is used from here on.
						oCodeFile = ParseCodeFile(oCodeFile);

						// Generate missing doc comments if any new parses options and all automatics are activated
						if ( m_oConfig.AutoGenerate && oCodeFile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
						{
							// Sub-item 1 is the file name.
							statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
							// Generation parses the file again, so the row shows the state after
							// generation.
							GenerateDocComments( oCodeFile );
						}
					}
		
					// Everything was parsed again
					m_frmToolsOptions.OptionsModified = false;
				}
			}

			// Enable the autotimer if anything should be done
			timerAuto.Enabled = ( m_oConfig.AutoGenerate || m_oConfig.AutoParse );

			// Resets the status bar after the last "Parse ..." or "Generate ..." text.
			StatusBarSetIdle();
			// Must run, even when the dialog is cancelled.
			EndOperation();
		}

		/// <summary>
		/// Nothing happens when neither a project nor a code file is open.
		/// </summary>
		private void CmdToolsRemoveRecovery()
		{
			// The project takes precedence, matching the close order in CmdFileClose.
			if ( m_cProject != null )
			{
				// Deleting recovery files cannot be undone, so the user confirms first.
				if ( DialogResult.OK == MessageBox.Show( this, "Do you really want to remove all recovery files " + "\n"
					+ "of project " + m_cProject.Name, "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) )
				{
					// Deletes the recovery copies of every file in the project.
					m_cProject.FileDeleteAllRecoveries();
				}
			}
			else if ( m_cCodeFile != null )
			{
				// The same confirmation, for a single code file.
				if ( DialogResult.OK == MessageBox.Show( this, "Do you really want to remove all recovery files " + "\n"
					+ "of code file " + m_cCodeFile.Filename, "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) )
				{
					// Deletes the recovery copies of this code file only.
					m_cCodeFile.FileDeleteAllRecoveries();
				}
			}


		}

		/// <summary>
		/// To show the license dialog
		/// </summary>
		private void CmdToolsEnterLicense()
		{

			// The title is refreshed afterwards because the licence type may have changed.
			m_oLicenseCenter.ShowLicencseForm( this );
			// Shows the new licence state in the title bar.
			UpdateTitleBar();

		}

		/// <summary>
		/// This menu item is enabled only while a project is open (see FileOpenProject and
		/// FileCloseProject). The null check covers direct calls.
		/// </summary>
		private void CmdToolsOpenprojectfile()
		{
			// A single code file cannot be opened here. Only a project file can.
			if ( m_cProject != null )
			{
				// Process.Start opens the project with its associated program.
				try
				{  
					// Open a file
					Process.Start( m_strProjectPath );
				} 
				catch
				{
					// Only an error message is shown when the project cannot be opened.
					MessageBox.Show( this, "File\t\n" + m_strProjectPath + "\ncan not be opened!", "Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Error );
				}       
			}
			else
			{
				// Shown when no project is open.
				MessageBox.Show( this, "Please open a valid .csproj file first!", "Info", 
					MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		/// <summary>
		/// Checks for modified code files and refreshes them in the list
		/// </summary>
		private void CmdAutoParseOrGenerate()
		{
			// Are we working with .cs files or .csproj files?
			if ( m_cProject != null )
			{
				// Autoparse only if operations setter are all right
				WaitForOperation(true);
				// Only the project branch sets this cursor. The single-file branch does not set
				// the busy flag or the cursor.
				this.Cursor = Cursors.WaitCursor;

				// Project was modified, parse all again
				if ( m_cProject.FileIsModified() )
				{
					// Copied before closing, because FileOpenProject sets m_strProjectPath again
					// from its argument.
					string projectpath = m_strProjectPath;
					// false keeps the recovery files, because the same project is reopened at
					// once.
					this.FileCloseProject( false );
					// Reloads the file list, since files may have been added to or removed from
					// the project.
					this.FileOpenProject( projectpath );

					// Generate missing doc comments if an option setter is set properly
					if ( m_oConfig.AutoGenerate )
					{
						// Only files left incomplete after the reload get generated.
						CSCDCodeFile.CCSCodeFile codefile;
						// The list was just rebuilt, so every Tag holds a fresh code file.
						foreach ( ListViewItem i in listViewProjectData.Items )
						{
							// The cast relies on every list item's Tag being a code file.
							codefile = (CSCDCodeFile.CCSCodeFile)i.Tag;
							// Files that are complete or have XML errors are skipped.
							if ( codefile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
							{
								// Source code is imcomplete, parse and generate missings
								statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
								// Generation parses the file before and after writing it.
								GenerateDocComments( codefile );

							}
						}
					}
				}
					// Project was not modified, parse code files which have been modified
				else
				{
					// Only files changed on disk are handled. Unchanged files keep their parse
					// result.
					CSCDCodeFile.CCSCodeFile codefile;
					// Every listed file is checked, not only the selected ones.
					foreach ( ListViewItem i in listViewProjectData.Items )
					{
						// The cast relies on every list item's Tag being a code file.
						codefile = (CSCDCodeFile.CCSCodeFile)i.Tag;

						// File was modified
						if ( codefile.FileIsModified() )
						{
							// Sub-item 1 is the file name.
							statusBarCCSAnalyzer.Text = "Parse " + i.SubItems[1].Text;
							// The returned object is used from here on, because ParseCodeFile
							// replaces the old one and its State is out of date.
							codefile = ParseCodeFile( codefile );

							// Generating options setter are set
							if ( m_oConfig.AutoGenerate && codefile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
							{
								// Sub-item 1 is the file name.
								statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
								// Generation parses the file again afterwards.
								GenerateDocComments( codefile );
							}
						}
					}

				}

				// Resets the status bar after the last status text.
				StatusBarSetIdle();
				// Clears the busy flag set at the start of this branch.
				EndOperation();
				// Restores the cursor set at the start of this branch.
				this.Cursor = Cursors.Default;
			}
			else if ( m_cCodeFile != null )
			{
				// This branch does not call WaitForOperation. EndOperation below still clears the
				// flag.
				CSCDCodeFile.CCSCodeFile oCodeFile;

				// In single-file mode the list holds one row.
				foreach ( ListViewItem iterator in listViewProjectData.Items )
				{
					// The cast relies on the Tag being a code file.
					oCodeFile = (CSCDCodeFile.CCSCodeFile)iterator.Tag;

					// File was modified
					if ( oCodeFile.FileIsModified() )
					{
						// Sub-item 1 is the file name.
						statusBarCCSAnalyzer.Text = "Parse " + iterator.SubItems[1].Text;
						// The returned object replaces the stale one, as in the project branch.
						oCodeFile = ParseCodeFile( oCodeFile );

						// Generating options setter are set
						if ( m_oConfig.AutoGenerate && oCodeFile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
						{
							// Sub-item 1 is the file name.
							statusBarCCSAnalyzer.Text = "Generate " + iterator.SubItems[1].Text;
							// Generation parses the file again afterwards.
							GenerateDocComments( oCodeFile );
						}
					}
				}

				// Resets the status bar after the last status text.
				StatusBarSetIdle();
				// Clears the busy flag even though this branch never set it.
				EndOperation();
				// Restores the default cursor.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Operation has been finished
		/// </summary>
		private void EndOperation()
		{
			// Every WaitForOperation(true) must be paired with this call, or the timer and later
			// commands wait the full 60 s each time.
			m_bOperationRunning = false;
		}

		/// <summary>
		/// Waits until another operation has been finished
		/// </summary>
		/// <param name="p_bStartOperation">Start a new operation</param>
		private void WaitForOperation( bool p_bStartOperation )
		{
			// Each count is 100 ms, so the limit of 600 gives about 60 s.
			int iCounter = 0;

			// After the limit, the loop gives up and continues as if the other operation had
			// finished.
			while ( m_bOperationRunning && iCounter < mc_WaitForOperationRelease * 10 /* = 60 seconds */)
			{
				// Sleeps on the calling thread, which is the UI thread, so the form does not
				// repaint while it waits.
				System.Threading.Thread.Sleep( 100 );
				// One count per 100 ms sleep.
				iCounter++;
			}

			// Passing false would only wait, without claiming the busy flag.
			if ( p_bStartOperation )
			{
				// Claims the busy flag, so timer ticks skip until EndOperation runs.
				m_bOperationRunning = true;
			}
		}

		/// <summary>
		/// Generates the xml comments and shows errors on status bar
		/// </summary>
		private void GenerateDocComments( CSCDCodeFile.CCSCodeFile p_oCodeFile )
		{
			// This file, this current class apply the file
			// Work-around with parameter to prevent parsing again
			if ( p_oCodeFile.FileIsModified() )
			{
				// The file is parsed first when it changed on disk, so generation works from the
				// current text. This parse replaces the list item Tag, and p_oCodeFile becomes the
				// new object too.
				p_oCodeFile = ParseCodeFile( p_oCodeFile );
			}

			//generate the doc comments
			if (p_oCodeFile != null)
			{
				// Files with XML syntax errors are never written. The user must fix them by hand
				// first.
				if ( ( p_oCodeFile.State.Equals( CSCDCodeFile.CCSCodeFile.EState.eXMLError ) ) )
				{
					// Explains how to find the <xmlsyntaxerror> tags using Show missing.
					MessageBox.Show( "C#CommDog detected some xml syntax erorrs in the xml comments of\n"+ p_oCodeFile.Filename + 
						"! You can select the affected file\nand use the Show missing... command to locate the generated\n<xmlsyntaxerror>-tags. Before C#CommDog can parse or generate the\n" + 
						p_oCodeFile.Filename + " again you have to correct all xml syntax errors first.", "Information");
				}
				else if ( p_oCodeFile.State.Equals( CSCDCodeFile.CCSCodeFile.EState.eIncomplete ) )
				{
					// Writes the generated comments to the file on disk.
					p_oCodeFile.FileCreate();
				}
			}
			else
			{
				// Shown when the code file is null.
				MessageBox.Show( "Error while generating File: Module is null", "Warning");
			}

			//parse again :)
			ParseCodeFile(p_oCodeFile);
		}

		/// <summary>
		/// Parses a code file and shows error on status bar
		/// </summary>
		/// <returns>CCSCodeFile</returns>
		private CSCDCodeFile.CCSCodeFile ParseCodeFile(CSCDCodeFile.CCSCodeFile p_oCodeFile)
		{
			// Each parse builds a new object from the path and type. Callers must use the return
			// value, and the old object is no longer found by GetListViewItem.
			CSCDCodeFile.CCSCodeFile file = new CSCDCodeFile.CCSCodeFile( p_oCodeFile.FilePath, p_oCodeFile.FileType );

			// In project mode, the project's list and the list item both point to the new object.
			if ( m_cProject != null )
			{
				//save the code file in the ccsproject as well
				int index = m_cProject.ParsedCodeFiles.IndexOf( p_oCodeFile );
				// -1 means the old object is not in the project list, and nothing is updated.
				if ( index > -1 )
				{
					// Replaces the project's entry so the project and the list stay in step.
					m_cProject.ParsedCodeFiles[index] = file;

					//update the corresponding listview item
					ListViewItem item = GetListViewItem( p_oCodeFile );
					// A missing item leaves the Tag unchanged.
					if ( item != null )
					{
						// The Tag now points to the new object.
						item.Tag = file;
					}
					// Refreshes the row's texts and icon from the new object.
					UpdateListViewItem( item );
				}
			}
			else if ( m_cCodeFile != null )
			{
				// In single-file mode the field itself is replaced.
				m_cCodeFile = file;

				//update the corresponding listview item
				ListViewItem item = GetListViewItem( p_oCodeFile );
				// A missing item leaves the Tag and the row unchanged.
				if ( item != null )
				{
					// The Tag now points to the new code file.
					item.Tag = m_cCodeFile;
					// Refreshes the row's texts and icon from the new object.
					UpdateListViewItem( item );
				}

			}
			// Returns the new object, which replaces the one passed in.
			return file;
		}

		/// <summary>
		/// Writes the parsed CCSProject in the ListView
		/// </summary>
		private void UpdateListViewWithProject()
		{
			// An empty or missing project leaves the list as it is.
			if ( ( m_cProject != null ) && ( m_cProject.ParsedCodeFiles != null ) && ( m_cProject.ParsedCodeFiles.Count > 0 ) )
			{
				//avaid updating this ListView again and again when adding all items
				listViewProjectData.Enabled = false;
				// Remove all items
				listViewProjectData.Items.Clear();

				//iterate all project files
				int[] arrCount;
				// Column order is 0 state, 1 name, 2 type, 3 parsed, 4 missing, 5 author, 6 path,
				// and 7 to 10 are the hidden details. eFormatChange comes before eModifiedChange
				// on purpose to match this order.
				ListViewItem item;
				// Builds one row per parsed code file.
				foreach ( CSCDCodeFile.CCSCodeFile file in m_cProject.ParsedCodeFiles )
				{
					// eRelevantChange fills column 4. Missing, format, modified and XML error
					// fill the hidden sub-items 7 to 10.
					arrCount = file.GetChanges;
					// The texts and icon here must use the same order as UpdateListViewItem.
					item = new ListViewItem( new string[] {	file.StateString,
															   file.Filename,
															   file.FileType,
															   file.ParsedData.ToString(),
															   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eRelevantChange].ToString(),
															   file.Author, file.FilePath, 
															   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eMissingChange].ToString(),
															   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eFormatChange].ToString(),
															   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eModifiedChange].ToString(),
															   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eXMLErrorChange].ToString()
														   }, GetImageIndex( file.State ) );
					// The row is added before its Tag is set.
					listViewProjectData.Items.Add( item );
					// The Tag links the row to its code file. Every command reads the file from
					// it.
					item.Tag = file;
				}
				// The list is enabled again once it is filled.
				listViewProjectData.Enabled = true;
			}
		}

		/// <summary>
		/// Writes the parsed CCSCodeFile in the ListView
		/// </summary>
		private void UpdateListViewWithCodeFile()
		{
			// With no code file open, the list is only enabled again.
			if (m_cCodeFile != null)
			{
				// The list is disabled while it is being filled.
				listViewProjectData.Enabled = false;
				//Remove all items
				listViewProjectData.Items.Clear();

				// Same column layout as UpdateListViewWithProject.
				int[] arrCount = m_cCodeFile.GetChanges;
				// This is the single row for the open code file.
				ListViewItem item;

				// The texts and icon here must use the same order as UpdateListViewItem.
				item = new ListViewItem( new string[] {	m_cCodeFile.StateString,
														   m_cCodeFile.Filename,
														   m_cCodeFile.FileType,
														   m_cCodeFile.ParsedData.ToString(),
														   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eRelevantChange].ToString(),
														   m_cCodeFile.Author, 
														   m_cCodeFile.FilePath,
														   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eMissingChange].ToString(),
														   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eFormatChange].ToString(),
														   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eModifiedChange].ToString(),
														   arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eXMLErrorChange].ToString()
													   }, GetImageIndex( m_cCodeFile.State ) );
				// The row is added before its Tag is set.
				listViewProjectData.Items.Add( item );
				// The Tag links the row to the open code file.
				item.Tag = m_cCodeFile;
			}
			// The list is enabled again even when no file is open.
			listViewProjectData.Enabled = true;
		}

		/// <summary>
		/// updates the given ListView item
		/// </summary>
		/// <param name="p_oListViewItem">ListViewItem</param>
		private void UpdateListViewItem( ListViewItem p_oListViewItem )
		{
			// p_oListViewItem must not be null, and its Tag must already hold the new code file.
			CSCDCodeFile.CCSCodeFile oCodeFile = (CSCDCodeFile.CCSCodeFile)p_oListViewItem.Tag;
			// The same mapping as when rows are built: eRelevantChange goes to column 4, then
			// missing, format, modified and XML error go to sub-items 7 to 10.
			int[] arrCount = oCodeFile.GetChanges;
			// Sub-item 0 is the state text.
			p_oListViewItem.SubItems[0].Text = oCodeFile.StateString;
			// Sub-item 1 is the file name.
			p_oListViewItem.SubItems[1].Text = oCodeFile.Filename;
			// Sub-item 2 is the file type.
			p_oListViewItem.SubItems[2].Text = oCodeFile.FileType;
			// Sub-item 3 is the parsed count.
			p_oListViewItem.SubItems[3].Text = oCodeFile.ParsedData.ToString();
			// Sub-item 4 is the missing count.
			p_oListViewItem.SubItems[4].Text = arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eRelevantChange].ToString();
			// Sub-item 5 is the author.
			p_oListViewItem.SubItems[5].Text = oCodeFile.Author;
			// Sub-item 6 is the full path.
			p_oListViewItem.SubItems[6].Text = oCodeFile.FilePath;
			// Sub-item 7 is missing doc comments.
			p_oListViewItem.SubItems[7].Text = arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eMissingChange].ToString();
			// Sub-item 8 is wrong format.
			p_oListViewItem.SubItems[8].Text = arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eFormatChange].ToString();
			// Sub-item 9 is C#CD entries.
			p_oListViewItem.SubItems[9].Text = arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eModifiedChange].ToString();
			// Sub-item 10 is XML syntax errors.
			p_oListViewItem.SubItems[10].Text = arrCount[(int)CSCDCodeFile.CCSCodeFile.EChange.eXMLErrorChange].ToString();
			// The icon follows the state (see GetImageIndex).
			p_oListViewItem.ImageIndex = GetImageIndex( oCodeFile.State );
		}

		/// <summary>
		/// Updates the title bar with "fresh" information
		/// </summary>
		private void UpdateTitleBar()
		{
			//show product and license name
			this.Text = GetProductAndLicenseName();
			// A project name takes precedence over a single file name.
			if ( m_cProject != null )
			{
				// The project name is appended to the product name.
				this.Text = this.Text + " - " + this.m_cProject.Name;
			}
			else if ( m_cCodeFile != null )
			{
				// The file name is appended to the product name.
				this.Text = this.Text + " - " + this.m_cCodeFile.Filename;
			}
		}

		/// <summary>
		/// Returns the corresponding ListViewItem for the ccsCodeFile
		/// </summary>
		/// <param name="p_oCodeFile">CCSCodeFile</param>
		/// <returns>the ListViewItem</returns>
		private ListViewItem GetListViewItem( CSCDCodeFile.CCSCodeFile p_oCodeFile )
		{
			// null is returned when no row holds this exact object. The match is by reference, so
			// an object replaced by a parse no longer matches.
			ListViewItem item = null;
			// Searches every row for this object.
			foreach ( ListViewItem i in listViewProjectData.Items )
			{
				// Reference comparison on the Tag.
				if ( p_oCodeFile == i.Tag )
				{
					// The first matching row is used.
					item = i;
					// Stops at the first match.
					break;
				}
			}
			// null when no row matches.
			return item;
		}

		/// <summary>
		/// Sets the idle in the status bar
		/// </summary>
		private void StatusBarSetIdle()
		{
			// The idle text shown after each command.
			statusBarCCSAnalyzer.Text = "Ready";
		}

		/// <summary>
		/// Opens a project
		/// </summary>
		/// <param name="p_strProjectPath">The path of the project file</param>
		private void FileOpenProject( string p_strProjectPath )
		{
			// Stored first, so the status text and the project use the same path.
			this.m_strProjectPath = p_strProjectPath;
			// The status bar shows the path while the project loads.
			statusBarCCSAnalyzer.Text = "Load " + this.m_strProjectPath + " ...";

			// Loading the project also parses its files, and UpdateListViewWithProject reads their
			// state.
			m_cProject = new CSCDProject.CCSProject( this.m_strProjectPath );
			// Fills the list from the new project.
			UpdateListViewWithProject();

			//auto generate: parse and generate all code files
			if ( m_oConfig.AutoGenerate )
			{
				//work-around: generate missing doc comments in each file
				CSCDCodeFile.CCSCodeFile codefile;
				// Each item is checked for missing doc comments.
				foreach ( ListViewItem i in listViewProjectData.Items )
				{
					// Each file is generated only if it is incomplete.
					codefile = (CSCDCodeFile.CCSCodeFile)i.Tag;

					// Files that are complete or have XML errors are skipped.
					if ( codefile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
					{
						// Sub-item 1 is the file name.
						statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
						// Generation parses the file again afterwards.
						GenerateDocComments( codefile );
					}
				}
			}

			// The title now shows the project name.
			UpdateTitleBar();

			// Resets the status bar after loading.
			StatusBarSetIdle();

			// The Tools command to open the project is available only while a project is open.
			menuItemToolsOpenprojectfile.Enabled = true;
		}

		/// <summary>
		/// Counterpart of DisableSensitivity. Both must list the same controls.
		/// </summary>
		private void EnableSensitivity()
		{
			// Enable all form controls (menu bar and tool bar) if conditions are right
			menuItemEditGenerateDocComments.Enabled = true;
			// Open Code File.
			menuItemEditOpen.Enabled = true;
			// Parse.
			menuItemEditParse.Enabled = true;
			// Recover.
			menuItemEditRecover.Enabled = true;
			// Select All.
			menuItemEditSelectAll.Enabled = true;
			// Show missing.
			menuItemEditShowProblems.Enabled = true;
			// Close.
			menuItemFileClose.Enabled = true;
			// Remove Recovery Files.
			menuItemToolsRemoveRecovery.Enabled = true;

			// Toolbar buttons that match the Edit menu commands.
			toolBarButtonCmdEditGenerateDocComments.Enabled = true;
			// Toolbar Parse.
			toolBarButtonCmdEditParse.Enabled = true;
			// Toolbar Open.
			toolBarButtonCmdEditOpen.Enabled = true;
			// Toolbar Recover.
			toolBarButtonCmdEditRecover.Enabled = true;
			// Toolbar Show missing.
			toolBarButtonCmdEditShowProblems.Enabled = true;

			// The list is enabled as well.
			this.listViewProjectData.Enabled = true;

		}

		/// <summary>
		/// Disables the controls which need an open project or code file
		/// </summary>
		private void DisableSensitivity()
		{
			// Disable all form controls (menu bar and tool bar)
			menuItemEditGenerateDocComments.Enabled = false;
			// Open Code File.
			menuItemEditOpen.Enabled = false;
			// Parse.
			menuItemEditParse.Enabled = false;
			// Recover.
			menuItemEditRecover.Enabled = false;
			// Select All.
			menuItemEditSelectAll.Enabled = false;
			// Show missing.
			menuItemEditShowProblems.Enabled = false;
			// Close.
			menuItemFileClose.Enabled = false;
			// Remove Recovery Files.
			menuItemToolsRemoveRecovery.Enabled = false;

			// Toolbar buttons that match the Edit menu commands.
			toolBarButtonCmdEditGenerateDocComments.Enabled = false;
			// Toolbar Parse.
			toolBarButtonCmdEditParse.Enabled = false;
			// Toolbar Open.
			toolBarButtonCmdEditOpen.Enabled = false;
			// Toolbar Recover.
			toolBarButtonCmdEditRecover.Enabled = false;
			// Toolbar Show missing.
			toolBarButtonCmdEditShowProblems.Enabled = false;

			// The list is disabled as well.
			this.listViewProjectData.Enabled = false;

		}

		/// <summary>
		/// Opens a code file
		/// </summary>
		/// <param name="p_strCodeFilePath">The path of the code file</param>
		private void FileOpenCodeFile( string p_strCodeFilePath )
		{
			// Stored first, so the next CmdFileOpen can tell whether the same file is reopened.
			this.m_strCodeFilePath = p_strCodeFilePath;
			// The status bar shows the path while the file loads.
			statusBarCCSAnalyzer.Text = "Load " + this.m_strCodeFilePath + " ...";

			// A null file type is passed for a single code file.
			m_cCodeFile = new CSCDCodeFile.CCSCodeFile( this.m_strCodeFilePath, null );
			// Fills the list with the one row.
			UpdateListViewWithCodeFile();
	
			//auto generate: parse and generate all code files
			if ( m_oConfig.AutoGenerate )
			{
				//work-around: generate missing doc comments in each file
				CSCDCodeFile.CCSCodeFile codefile;
				// In single-file mode the list holds one row.
				foreach ( ListViewItem i in listViewProjectData.Items )
				{
					// The cast relies on the Tag being a code file.
					codefile = (CSCDCodeFile.CCSCodeFile)i.Tag;

					// Generation runs only if the file is incomplete.
					if ( codefile.State == CSCDCodeFile.CCSCodeFile.EState.eIncomplete )
					{
						// Sub-item 1 is the file name.
						statusBarCCSAnalyzer.Text = "Generate " + i.SubItems[1].Text;
						// Generation parses the file again afterwards.
						GenerateDocComments( codefile );
					}
				}
			}

			// The title now shows the file name.
			UpdateTitleBar();

			// Resets the status bar after loading.
			StatusBarSetIdle();
		}

		/// <summary>
		/// Close the project
		/// </summary>
		/// <param name="p_bRemoveRecoveryIfRequested">Remove all recovery files, if option setter CCSConfig.RemoveRecovery is set to true</param> 
		private void FileCloseProject( bool p_bRemoveRecoveryIfRequested )
		{
			// Does nothing when no project is open, except disabling the Tools command below.
			if ( m_cProject != null )
			{
				//close project and save all
				listViewProjectData.Items.Clear();
				// Clears the tooltips that still refer to the removed rows.
				m_cToolTipListViewItems.RemoveAll();
				// The flag decides whether recovery files are removed. Reopening the same project
				// passes false, so they are kept.
				m_cProject.Close( p_bRemoveRecoveryIfRequested );
				// Cleared so that UpdateTitleBar and the commands treat the app as having nothing
				// open.
				m_cProject = null;
				// A forced collection frees the parsed data of the closed project at once.
				System.GC.Collect();
			}

			// Disabled even when no project was open.
			menuItemToolsOpenprojectfile.Enabled = false;
		}

		/// <summary>
		/// Close the code file
		/// </summary>
		/// <param name="p_bRemoveRecoveryIfRequested">Remove all recovery files, if option setter CCSConfig.RemoveRecovery is set to true</param> 
		private void FileCloseCodeFile( bool p_bRemoveRecoveryIfRequested )
		{
			// Does nothing when no code file is open.
			if ( m_cCodeFile != null )
			{
				//close code file
				listViewProjectData.Items.Clear();
				// Clears the tooltips that still refer to the removed row.
				m_cToolTipListViewItems.RemoveAll();
				// Clear removes recovery files only when the flag is true.
				m_cCodeFile.Clear( p_bRemoveRecoveryIfRequested );
				// Cleared so the project and file checks see nothing open.
				m_cCodeFile = null;
				// A forced collection frees the parsed data of the closed file at once.
				System.GC.Collect();
			}
		}

		/// <summary>
		/// Return imagelist index of CSCD code file states
		/// </summary>
		/// <param name="p_eState">Enumeration argument of CCSCodeFile.EState</param>
		/// <returns>Index of the imagelist</returns>
		private int GetImageIndex( CSCDCodeFile.CCSCodeFile.EState p_eState)
		{
			// Image 0 is not used for states, so the first state maps to image 1. For example,
			// state value 2 shows image 3. The image list order must follow the EState order.
			return (int)p_eState + 1;
		}

		/// <summary>
		/// Initialize CSCD license center
		/// </summary>
		private void InitLicenseCenter()
		{
			// Work-around for avoiding multiple instances
			if ( m_oLicenseCenter == null )
			{
				// Created only once, so a second call keeps the existing centre.
				m_oLicenseCenter = new License.CLicenseCenter();
			}
		}

		private void menuItemToolsEnterlicense_Click(object sender, System.EventArgs e)
		{
			// Opens the licence dialog and then refreshes the title.
			CmdToolsEnterLicense();
		}
		
		#endregion

		#region Private members

		/// <summary>
		/// Used to determine, if mouse pointer stays hovering a short time on an item 
		/// </summary>
		private int m_lastItem = 0;

		/// <summary>
		/// Used to determine, if mouse pointer stays hovering a short time on an item
		/// </summary>
		private int m_lastSubItem = 0;

		/// <summary>
		/// Object of CSCD license center
		/// </summary>
		private License.CLicenseCenter m_oLicenseCenter = null;

		/// <summary>
		/// Object of C# project
		/// </summary>
		private CSCDProject.CCSProject m_cProject = null;

		/// <summary>
		/// Object of C# code file
		/// </summary>
		private CSCDCodeFile.CCSCodeFile m_cCodeFile = null;

		/// <summary>
		/// Object of CSCD configuration
		/// </summary>
		private CSCDUserSettings.CCSCDConfig m_oConfig = CSCDUserSettings.CCSCDConfig.GetInstance();

		/// <summary>
		/// Path of C# project file (.csproj)
		/// </summary>
		private string m_strProjectPath = null;

		/// <summary>
		/// Path of C# code file (.cs)
		/// </summary>
		private string m_strCodeFilePath = null;

		/// <summary>
		/// CSCD options box
		/// </summary>
		private FormToolsOptions m_frmToolsOptions = null;

		/// <summary>
		/// Determines if any C# operation is still running or not
		/// </summary>
		private bool m_bOperationRunning = false;

		/// <summary>
		/// Internal saved last column to sort
		/// </summary>
		protected int m_iColumToSort = -1;

		/// <summary>
		/// Specifies change of sort order (Increasing or decreasing)
		/// </summary>
		private bool m_bChangeSortOrder = false;

		/// <summary>
		/// Tooltip of listview items
		/// </summary>
		private System.Windows.Forms.ToolTip m_cToolTipListViewItems = new System.Windows.Forms.ToolTip();

		#endregion

	}

}
