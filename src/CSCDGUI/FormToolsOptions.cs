using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace CSCDGUI
{
	/// <summary>
	/// Closing is driven by the buttons' DialogResult values, so a caller shows this form modally
	/// and reads OptionsModified afterwards.
	/// </summary>
	internal class FormToolsOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Config object read by LoadOptionsFromConfig and written only by SaveOptionsToConfig, so
        /// closing with Cancel leaves it as it was.
        /// </summary>
        private CSCDUserSettings.CCSCDConfig m_oConfig;

        #region Designer Control
        /// <summary>
        /// Created with the components container in InitializeComponent, so Dispose releases it
        /// along with that container.
        /// </summary>
        private System.Windows.Forms.ToolTip m_toolTipControls;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxParseCodeFileHeader;
        private System.Windows.Forms.CheckBox checkBoxParseClasses;
        private System.Windows.Forms.CheckBox checkBoxParseMembers;
        private System.Windows.Forms.CheckBox checkBoxParseMethods;
        private System.Windows.Forms.TabControl tabControlToolOption;
        private System.Windows.Forms.TabPage tabPageParse;
        private System.Windows.Forms.TabPage tabPageGenerate;
        private System.Windows.Forms.TabPage tabPageCommon;
        private System.Windows.Forms.Panel panelParse;
        private System.Windows.Forms.Panel panelGenerate;
        private System.Windows.Forms.Label labelExcludeParse;
        private System.Windows.Forms.TextBox textBoxExcludeParse;
        private System.Windows.Forms.Panel panelCommon;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.CheckBox checkBoxParseInterface;
        private System.Windows.Forms.CheckBox checkBoxParseEnum;
        private System.Windows.Forms.CheckBox checkBoxGenerateTodoTag;
        private System.Windows.Forms.CheckBox checkBoxCVSHeader;
        private System.Windows.Forms.CheckBox checkBoxGenerateAuthor;
        private System.Windows.Forms.Label labelAssociatedTag;
        private System.Windows.Forms.TextBox textBoxAssociated;
        private System.Windows.Forms.ComboBox comboBoxFormatStyle;
        private System.Windows.Forms.Label labelFormatStyle;
        private System.Windows.Forms.CheckBox checkBoxAutoRemoveRecovery;
        private System.Windows.Forms.CheckBox checkBoxAutoReparse;
        private System.Windows.Forms.CheckBox checkBoxParseIndexer;
        private System.Windows.Forms.CheckBox checkBoxAutoGenerate;
        private System.Windows.Forms.Label labelCommonAuto;
        private System.Windows.Forms.CheckBox checkBoxParseProperties;
        private System.Windows.Forms.CheckBox checkBoxParseStructs;
        private System.Windows.Forms.CheckBox checkBoxParseDelegates;
        private System.Windows.Forms.CheckBox checkBoxParseConstructors;
        private System.Windows.Forms.CheckBox checkBoxAutoShowHelp;
        private System.Windows.Forms.CheckBox checkBoxParseDate;
        private System.Windows.Forms.CheckBox checkBoxGenerateDate;
        private System.Windows.Forms.Label labelDateTo;
        /// <summary>
        /// Starts disabled and is enabled only while the date-filter checkbox is checked.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerToDate;
        private System.Windows.Forms.Label labelDateFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerFromDate;
        #endregion


        /// <summary>
        /// Container for non-control components such as the tooltip; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set to true by each change handler and reset to false at the end of
        /// LoadOptionsFromConfig, so it reports only edits made by the user after loading.
        /// </summary>
        private bool m_bOptionsModified = false;

		/// <summary>
		/// InitializeComponent must run before LoadOptionsFromConfig, because loading assigns to
		/// controls that do not exist until then.
		/// </summary>
		public FormToolsOptions()
		{
			// Get config instance
			m_oConfig = CSCDUserSettings.CCSCDConfig.GetInstance();
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			// Map Options to controls of GUI
			LoadOptionsFromConfig();
		}
  

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose; a finalizer pass skips
			// them and only calls the base.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormToolsOptions));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tabControlToolOption = new System.Windows.Forms.TabControl();
			this.tabPageParse = new System.Windows.Forms.TabPage();
			this.panelParse = new System.Windows.Forms.Panel();
			this.checkBoxParseDate = new System.Windows.Forms.CheckBox();
			this.labelDateTo = new System.Windows.Forms.Label();
			this.dateTimePickerToDate = new System.Windows.Forms.DateTimePicker();
			this.labelDateFrom = new System.Windows.Forms.Label();
			this.dateTimePickerFromDate = new System.Windows.Forms.DateTimePicker();
			this.checkBoxParseConstructors = new System.Windows.Forms.CheckBox();
			this.checkBoxParseDelegates = new System.Windows.Forms.CheckBox();
			this.checkBoxParseStructs = new System.Windows.Forms.CheckBox();
			this.checkBoxParseIndexer = new System.Windows.Forms.CheckBox();
			this.checkBoxParseProperties = new System.Windows.Forms.CheckBox();
			this.checkBoxParseEnum = new System.Windows.Forms.CheckBox();
			this.checkBoxParseInterface = new System.Windows.Forms.CheckBox();
			this.checkBoxParseCodeFileHeader = new System.Windows.Forms.CheckBox();
			this.checkBoxParseClasses = new System.Windows.Forms.CheckBox();
			this.checkBoxParseMembers = new System.Windows.Forms.CheckBox();
			this.checkBoxParseMethods = new System.Windows.Forms.CheckBox();
			this.labelExcludeParse = new System.Windows.Forms.Label();
			this.textBoxExcludeParse = new System.Windows.Forms.TextBox();
			this.tabPageGenerate = new System.Windows.Forms.TabPage();
			this.panelGenerate = new System.Windows.Forms.Panel();
			this.checkBoxGenerateDate = new System.Windows.Forms.CheckBox();
			this.labelFormatStyle = new System.Windows.Forms.Label();
			this.comboBoxFormatStyle = new System.Windows.Forms.ComboBox();
			this.labelAssociatedTag = new System.Windows.Forms.Label();
			this.textBoxAssociated = new System.Windows.Forms.TextBox();
			this.checkBoxGenerateAuthor = new System.Windows.Forms.CheckBox();
			this.checkBoxCVSHeader = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateTodoTag = new System.Windows.Forms.CheckBox();
			this.tabPageCommon = new System.Windows.Forms.TabPage();
			this.panelCommon = new System.Windows.Forms.Panel();
			this.checkBoxAutoShowHelp = new System.Windows.Forms.CheckBox();
			this.labelCommonAuto = new System.Windows.Forms.Label();
			this.checkBoxAutoGenerate = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoReparse = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoRemoveRecovery = new System.Windows.Forms.CheckBox();
			this.panelMain = new System.Windows.Forms.Panel();
			this.panelControl = new System.Windows.Forms.Panel();
			this.m_toolTipControls = new System.Windows.Forms.ToolTip(this.components);
			this.tabControlToolOption.SuspendLayout();
			this.tabPageParse.SuspendLayout();
			this.panelParse.SuspendLayout();
			this.tabPageGenerate.SuspendLayout();
			this.panelGenerate.SuspendLayout();
			this.tabPageCommon.SuspendLayout();
			this.panelCommon.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(208, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 21;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(128, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 20;
			this.buttonCancel.Text = "Cancel";
			// 
			// tabControlToolOption
			// 
			this.tabControlToolOption.Controls.Add(this.tabPageParse);
			this.tabControlToolOption.Controls.Add(this.tabPageGenerate);
			this.tabControlToolOption.Controls.Add(this.tabPageCommon);
			this.tabControlToolOption.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControlToolOption.ItemSize = new System.Drawing.Size(58, 18);
			this.tabControlToolOption.Location = new System.Drawing.Point(0, 0);
			this.tabControlToolOption.Name = "tabControlToolOption";
			this.tabControlToolOption.SelectedIndex = 0;
			this.tabControlToolOption.ShowToolTips = true;
			this.tabControlToolOption.Size = new System.Drawing.Size(290, 512);
			this.tabControlToolOption.TabIndex = 0;
			// 
			// tabPageParse
			// 
			this.tabPageParse.Controls.Add(this.panelParse);
			this.tabPageParse.Location = new System.Drawing.Point(4, 22);
			this.tabPageParse.Name = "tabPageParse";
			this.tabPageParse.Size = new System.Drawing.Size(282, 486);
			this.tabPageParse.TabIndex = 0;
			this.tabPageParse.Text = "Parse";
			this.tabPageParse.ToolTipText = "Parse options";
			// 
			// panelParse
			// 
			this.panelParse.Controls.Add(this.checkBoxParseDate);
			this.panelParse.Controls.Add(this.labelDateTo);
			this.panelParse.Controls.Add(this.dateTimePickerToDate);
			this.panelParse.Controls.Add(this.labelDateFrom);
			this.panelParse.Controls.Add(this.dateTimePickerFromDate);
			this.panelParse.Controls.Add(this.checkBoxParseConstructors);
			this.panelParse.Controls.Add(this.checkBoxParseDelegates);
			this.panelParse.Controls.Add(this.checkBoxParseStructs);
			this.panelParse.Controls.Add(this.checkBoxParseIndexer);
			this.panelParse.Controls.Add(this.checkBoxParseProperties);
			this.panelParse.Controls.Add(this.checkBoxParseEnum);
			this.panelParse.Controls.Add(this.checkBoxParseInterface);
			this.panelParse.Controls.Add(this.checkBoxParseCodeFileHeader);
			this.panelParse.Controls.Add(this.checkBoxParseClasses);
			this.panelParse.Controls.Add(this.checkBoxParseMembers);
			this.panelParse.Controls.Add(this.checkBoxParseMethods);
			this.panelParse.Controls.Add(this.labelExcludeParse);
			this.panelParse.Controls.Add(this.textBoxExcludeParse);
			this.panelParse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelParse.Location = new System.Drawing.Point(0, 0);
			this.panelParse.Name = "panelParse";
			this.panelParse.Size = new System.Drawing.Size(282, 486);
			this.panelParse.TabIndex = 0;
			// 
			// checkBoxParseDate
			// 
			this.checkBoxParseDate.Location = new System.Drawing.Point(8, 312);
			this.checkBoxParseDate.Name = "checkBoxParseDate";
			this.checkBoxParseDate.Size = new System.Drawing.Size(136, 24);
			this.checkBoxParseDate.TabIndex = 13;
			this.checkBoxParseDate.Text = "Filter Todo Tag date";
			this.checkBoxParseDate.CheckedChanged += new System.EventHandler(this.checkBoxParseDate_CheckedChanged);
			// 
			// labelDateTo
			// 
			this.labelDateTo.Location = new System.Drawing.Point(8, 384);
			this.labelDateTo.Name = "labelDateTo";
			this.labelDateTo.Size = new System.Drawing.Size(176, 16);
			this.labelDateTo.TabIndex = 16;
			this.labelDateTo.Text = "To:";
			// 
			// dateTimePickerToDate
			// 
			this.dateTimePickerToDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.dateTimePickerToDate.Enabled = false;
			this.dateTimePickerToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerToDate.Location = new System.Drawing.Point(8, 400);
			this.dateTimePickerToDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
			this.dateTimePickerToDate.MinDate = new System.DateTime(2005, 10, 21, 0, 0, 0, 0);
			this.dateTimePickerToDate.Name = "dateTimePickerToDate";
			this.dateTimePickerToDate.TabIndex = 17;
			this.dateTimePickerToDate.ValueChanged += new System.EventHandler(this.TabPageDateTimePicker_ValueChanged);
			// 
			// labelDateFrom
			// 
			this.labelDateFrom.Location = new System.Drawing.Point(8, 344);
			this.labelDateFrom.Name = "labelDateFrom";
			this.labelDateFrom.Size = new System.Drawing.Size(176, 16);
			this.labelDateFrom.TabIndex = 14;
			this.labelDateFrom.Text = "From:";
			// 
			// dateTimePickerFromDate
			// 
			this.dateTimePickerFromDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.dateTimePickerFromDate.Enabled = false;
			this.dateTimePickerFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerFromDate.Location = new System.Drawing.Point(8, 360);
			this.dateTimePickerFromDate.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
			this.dateTimePickerFromDate.MinDate = new System.DateTime(2005, 10, 21, 0, 0, 0, 0);
			this.dateTimePickerFromDate.Name = "dateTimePickerFromDate";
			this.dateTimePickerFromDate.TabIndex = 15;
			this.dateTimePickerFromDate.ValueChanged += new System.EventHandler(this.TabPageDateTimePicker_ValueChanged);
			// 
			// checkBoxParseConstructors
			// 
			this.checkBoxParseConstructors.Location = new System.Drawing.Point(8, 104);
			this.checkBoxParseConstructors.Name = "checkBoxParseConstructors";
			this.checkBoxParseConstructors.TabIndex = 4;
			this.checkBoxParseConstructors.Text = "Constructors";
			this.checkBoxParseConstructors.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseDelegates
			// 
			this.checkBoxParseDelegates.Location = new System.Drawing.Point(112, 56);
			this.checkBoxParseDelegates.Name = "checkBoxParseDelegates";
			this.checkBoxParseDelegates.Size = new System.Drawing.Size(88, 24);
			this.checkBoxParseDelegates.TabIndex = 7;
			this.checkBoxParseDelegates.Text = "Delegates";
			this.checkBoxParseDelegates.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseStructs
			// 
			this.checkBoxParseStructs.Location = new System.Drawing.Point(8, 56);
			this.checkBoxParseStructs.Name = "checkBoxParseStructs";
			this.checkBoxParseStructs.TabIndex = 2;
			this.checkBoxParseStructs.Text = "Structs";
			this.checkBoxParseStructs.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseIndexer
			// 
			this.checkBoxParseIndexer.Location = new System.Drawing.Point(112, 104);
			this.checkBoxParseIndexer.Name = "checkBoxParseIndexer";
			this.checkBoxParseIndexer.Size = new System.Drawing.Size(88, 24);
			this.checkBoxParseIndexer.TabIndex = 9;
			this.checkBoxParseIndexer.Text = "Indexers";
			this.checkBoxParseIndexer.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseProperties
			// 
			this.checkBoxParseProperties.Location = new System.Drawing.Point(112, 80);
			this.checkBoxParseProperties.Name = "checkBoxParseProperties";
			this.checkBoxParseProperties.Size = new System.Drawing.Size(88, 24);
			this.checkBoxParseProperties.TabIndex = 8;
			this.checkBoxParseProperties.Text = "Properties";
			this.checkBoxParseProperties.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseEnum
			// 
			this.checkBoxParseEnum.Location = new System.Drawing.Point(112, 8);
			this.checkBoxParseEnum.Name = "checkBoxParseEnum";
			this.checkBoxParseEnum.Size = new System.Drawing.Size(88, 24);
			this.checkBoxParseEnum.TabIndex = 5;
			this.checkBoxParseEnum.Text = "Enums";
			this.checkBoxParseEnum.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseInterface
			// 
			this.checkBoxParseInterface.Location = new System.Drawing.Point(8, 32);
			this.checkBoxParseInterface.Name = "checkBoxParseInterface";
			this.checkBoxParseInterface.TabIndex = 1;
			this.checkBoxParseInterface.Text = "Interfaces";
			this.checkBoxParseInterface.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseCodeFileHeader
			// 
			this.checkBoxParseCodeFileHeader.Location = new System.Drawing.Point(8, 8);
			this.checkBoxParseCodeFileHeader.Name = "checkBoxParseCodeFileHeader";
			this.checkBoxParseCodeFileHeader.TabIndex = 0;
			this.checkBoxParseCodeFileHeader.Text = "File-Header";
			this.checkBoxParseCodeFileHeader.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseClasses
			// 
			this.checkBoxParseClasses.Location = new System.Drawing.Point(8, 80);
			this.checkBoxParseClasses.Name = "checkBoxParseClasses";
			this.checkBoxParseClasses.TabIndex = 3;
			this.checkBoxParseClasses.Text = "Classes";
			this.checkBoxParseClasses.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseMembers
			// 
			this.checkBoxParseMembers.Location = new System.Drawing.Point(112, 32);
			this.checkBoxParseMembers.Name = "checkBoxParseMembers";
			this.checkBoxParseMembers.Size = new System.Drawing.Size(88, 24);
			this.checkBoxParseMembers.TabIndex = 6;
			this.checkBoxParseMembers.Text = "Members";
			this.checkBoxParseMembers.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxParseMethods
			// 
			this.checkBoxParseMethods.Location = new System.Drawing.Point(200, 8);
			this.checkBoxParseMethods.Name = "checkBoxParseMethods";
			this.checkBoxParseMethods.Size = new System.Drawing.Size(72, 24);
			this.checkBoxParseMethods.TabIndex = 10;
			this.checkBoxParseMethods.Text = "Methods";
			this.checkBoxParseMethods.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// labelExcludeParse
			// 
			this.labelExcludeParse.Location = new System.Drawing.Point(8, 144);
			this.labelExcludeParse.Name = "labelExcludeParse";
			this.labelExcludeParse.Size = new System.Drawing.Size(100, 16);
			this.labelExcludeParse.TabIndex = 11;
			this.labelExcludeParse.Text = "Exclude";
			// 
			// textBoxExcludeParse
			// 
			this.textBoxExcludeParse.Location = new System.Drawing.Point(8, 160);
			this.textBoxExcludeParse.Multiline = true;
			this.textBoxExcludeParse.Name = "textBoxExcludeParse";
			this.textBoxExcludeParse.Size = new System.Drawing.Size(264, 144);
			this.textBoxExcludeParse.TabIndex = 12;
			this.textBoxExcludeParse.Text = "";
			this.textBoxExcludeParse.WordWrap = false;
			this.textBoxExcludeParse.TextChanged += new System.EventHandler(this.TabPageTextBox_TextChanged);
			// 
			// tabPageGenerate
			// 
			this.tabPageGenerate.Controls.Add(this.panelGenerate);
			this.tabPageGenerate.Location = new System.Drawing.Point(4, 22);
			this.tabPageGenerate.Name = "tabPageGenerate";
			this.tabPageGenerate.Size = new System.Drawing.Size(282, 486);
			this.tabPageGenerate.TabIndex = 1;
			this.tabPageGenerate.Text = "Generate";
			this.tabPageGenerate.ToolTipText = "Generate options";
			// 
			// panelGenerate
			// 
			this.panelGenerate.Controls.Add(this.checkBoxGenerateDate);
			this.panelGenerate.Controls.Add(this.labelFormatStyle);
			this.panelGenerate.Controls.Add(this.comboBoxFormatStyle);
			this.panelGenerate.Controls.Add(this.labelAssociatedTag);
			this.panelGenerate.Controls.Add(this.textBoxAssociated);
			this.panelGenerate.Controls.Add(this.checkBoxGenerateAuthor);
			this.panelGenerate.Controls.Add(this.checkBoxCVSHeader);
			this.panelGenerate.Controls.Add(this.checkBoxGenerateTodoTag);
			this.panelGenerate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGenerate.Location = new System.Drawing.Point(0, 0);
			this.panelGenerate.Name = "panelGenerate";
			this.panelGenerate.Size = new System.Drawing.Size(282, 486);
			this.panelGenerate.TabIndex = 0;
			// 
			// checkBoxGenerateDate
			// 
			this.checkBoxGenerateDate.Enabled = false;
			this.checkBoxGenerateDate.Location = new System.Drawing.Point(24, 64);
			this.checkBoxGenerateDate.Name = "checkBoxGenerateDate";
			this.checkBoxGenerateDate.TabIndex = 2;
			this.checkBoxGenerateDate.Text = "With date";
			this.checkBoxGenerateDate.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// labelFormatStyle
			// 
			this.labelFormatStyle.Location = new System.Drawing.Point(8, 128);
			this.labelFormatStyle.Name = "labelFormatStyle";
			this.labelFormatStyle.Size = new System.Drawing.Size(80, 16);
			this.labelFormatStyle.TabIndex = 4;
			this.labelFormatStyle.Text = "Format style";
			// 
			// comboBoxFormatStyle
			// 
			this.comboBoxFormatStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFormatStyle.Items.AddRange(new object[] {
                                                                     "None",
                                                                     "C#",
                                                                     "Java"});
			this.comboBoxFormatStyle.Location = new System.Drawing.Point(8, 144);
			this.comboBoxFormatStyle.Name = "comboBoxFormatStyle";
			this.comboBoxFormatStyle.Size = new System.Drawing.Size(176, 21);
			this.comboBoxFormatStyle.TabIndex = 5;
			this.comboBoxFormatStyle.SelectedIndexChanged += new System.EventHandler(this.TabPageComboBox_SelectedIndexChanged);
			// 
			// labelAssociatedTag
			// 
			this.labelAssociatedTag.Location = new System.Drawing.Point(8, 184);
			this.labelAssociatedTag.Name = "labelAssociatedTag";
			this.labelAssociatedTag.Size = new System.Drawing.Size(256, 16);
			this.labelAssociatedTag.TabIndex = 6;
			this.labelAssociatedTag.Text = "Add <Accociated> to members for:";
			this.labelAssociatedTag.Visible = false;
			// 
			// textBoxAssociated
			// 
			this.textBoxAssociated.Location = new System.Drawing.Point(8, 200);
			this.textBoxAssociated.Multiline = true;
			this.textBoxAssociated.Name = "textBoxAssociated";
			this.textBoxAssociated.Size = new System.Drawing.Size(264, 104);
			this.textBoxAssociated.TabIndex = 4;
			this.textBoxAssociated.Text = "";
			this.textBoxAssociated.Visible = false;
			this.textBoxAssociated.TextChanged += new System.EventHandler(this.TabPageTextBox_TextChanged);
			// 
			// checkBoxGenerateAuthor
			// 
			this.checkBoxGenerateAuthor.Enabled = false;
			this.checkBoxGenerateAuthor.Location = new System.Drawing.Point(24, 40);
			this.checkBoxGenerateAuthor.Name = "checkBoxGenerateAuthor";
			this.checkBoxGenerateAuthor.TabIndex = 1;
			this.checkBoxGenerateAuthor.Text = "With author";
			this.checkBoxGenerateAuthor.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxCVSHeader
			// 
			this.checkBoxCVSHeader.Location = new System.Drawing.Point(8, 96);
			this.checkBoxCVSHeader.Name = "checkBoxCVSHeader";
			this.checkBoxCVSHeader.Size = new System.Drawing.Size(152, 24);
			this.checkBoxCVSHeader.TabIndex = 3;
			this.checkBoxCVSHeader.Text = "CVS-Header Support";
			this.checkBoxCVSHeader.CheckedChanged += new System.EventHandler(this.TabPageCheckBox_CheckedChanged);
			// 
			// checkBoxGenerateTodoTag
			// 
			this.checkBoxGenerateTodoTag.Location = new System.Drawing.Point(8, 16);
			this.checkBoxGenerateTodoTag.Name = "checkBoxGenerateTodoTag";
			this.checkBoxGenerateTodoTag.Size = new System.Drawing.Size(112, 24);
			this.checkBoxGenerateTodoTag.TabIndex = 0;
			this.checkBoxGenerateTodoTag.Text = "Insert Todo Tag";
			this.checkBoxGenerateTodoTag.CheckedChanged += new System.EventHandler(this.checkBoxGenerateTodoTag_CheckedChanged);
			// 
			// tabPageCommon
			// 
			this.tabPageCommon.Controls.Add(this.panelCommon);
			this.tabPageCommon.Location = new System.Drawing.Point(4, 22);
			this.tabPageCommon.Name = "tabPageCommon";
			this.tabPageCommon.Size = new System.Drawing.Size(282, 486);
			this.tabPageCommon.TabIndex = 4;
			this.tabPageCommon.Text = "Common options";
			this.tabPageCommon.ToolTipText = "Common options";
			// 
			// panelCommon
			// 
			this.panelCommon.Controls.Add(this.checkBoxAutoShowHelp);
			this.panelCommon.Controls.Add(this.labelCommonAuto);
			this.panelCommon.Controls.Add(this.checkBoxAutoGenerate);
			this.panelCommon.Controls.Add(this.checkBoxAutoReparse);
			this.panelCommon.Controls.Add(this.checkBoxAutoRemoveRecovery);
			this.panelCommon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCommon.Location = new System.Drawing.Point(0, 0);
			this.panelCommon.Name = "panelCommon";
			this.panelCommon.Size = new System.Drawing.Size(282, 486);
			this.panelCommon.TabIndex = 0;
			// 
			// checkBoxAutoShowHelp
			// 
			this.checkBoxAutoShowHelp.Location = new System.Drawing.Point(8, 24);
			this.checkBoxAutoShowHelp.Name = "checkBoxAutoShowHelp";
			this.checkBoxAutoShowHelp.Size = new System.Drawing.Size(248, 24);
			this.checkBoxAutoShowHelp.TabIndex = 1;
			this.checkBoxAutoShowHelp.Text = "Show help on startup";
			// 
			// labelCommonAuto
			// 
			this.labelCommonAuto.Location = new System.Drawing.Point(8, 8);
			this.labelCommonAuto.Name = "labelCommonAuto";
			this.labelCommonAuto.Size = new System.Drawing.Size(240, 16);
			this.labelCommonAuto.TabIndex = 0;
			this.labelCommonAuto.Text = "Automatically:";
			// 
			// checkBoxAutoGenerate
			// 
			this.checkBoxAutoGenerate.Location = new System.Drawing.Point(8, 96);
			this.checkBoxAutoGenerate.Name = "checkBoxAutoGenerate";
			this.checkBoxAutoGenerate.Size = new System.Drawing.Size(248, 24);
			this.checkBoxAutoGenerate.TabIndex = 4;
			this.checkBoxAutoGenerate.Text = "Generate ";
			this.checkBoxAutoGenerate.Visible = false;
			// 
			// checkBoxAutoReparse
			// 
			this.checkBoxAutoReparse.Location = new System.Drawing.Point(8, 72);
			this.checkBoxAutoReparse.Name = "checkBoxAutoReparse";
			this.checkBoxAutoReparse.Size = new System.Drawing.Size(248, 24);
			this.checkBoxAutoReparse.TabIndex = 3;
			this.checkBoxAutoReparse.Text = "Parse changed files";
			// 
			// checkBoxAutoRemoveRecovery
			// 
			this.checkBoxAutoRemoveRecovery.Location = new System.Drawing.Point(8, 48);
			this.checkBoxAutoRemoveRecovery.Name = "checkBoxAutoRemoveRecovery";
			this.checkBoxAutoRemoveRecovery.Size = new System.Drawing.Size(248, 24);
			this.checkBoxAutoRemoveRecovery.TabIndex = 2;
			this.checkBoxAutoRemoveRecovery.Text = "Remove recovery files";
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.panelControl);
			this.panelMain.Controls.Add(this.tabControlToolOption);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(290, 488);
			this.panelMain.TabIndex = 0;
			// 
			// panelControl
			// 
			this.panelControl.Controls.Add(this.buttonCancel);
			this.panelControl.Controls.Add(this.buttonOk);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl.Location = new System.Drawing.Point(0, 448);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(290, 40);
			this.panelControl.TabIndex = 12;
			// 
			// FormToolsOptions
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 488);
			this.ControlBox = false;
			this.Controls.Add(this.panelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormToolsOptions";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormToolsOptions_Load);
			this.tabControlToolOption.ResumeLayout(false);
			this.tabPageParse.ResumeLayout(false);
			this.panelParse.ResumeLayout(false);
			this.tabPageGenerate.ResumeLayout(false);
			this.panelGenerate.ResumeLayout(false);
			this.tabPageCommon.ResumeLayout(false);
			this.panelCommon.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region GUI Client Events
		/// <summary>
		/// Runs when the form is first shown; it only attaches tooltip texts and changes no option
		/// values.
		/// </summary>
		private void FormToolsOptions_Load(object sender, System.EventArgs e)
		{
            // Setup tool tips
            m_toolTipControls.SetToolTip(buttonCancel, "Cancel changes");
            m_toolTipControls.SetToolTip(buttonOk, "Commit changes");
            // Common tabpage
            m_toolTipControls.SetToolTip(checkBoxAutoShowHelp, "Automatically show help on startup");
            // The CR/LF pairs split the tooltip into separate display lines.
            m_toolTipControls.SetToolTip(checkBoxAutoGenerate, "CAUTION" + '\r' + '\n' + "Each changed file will be DocCommented immediatly");
            m_toolTipControls.SetToolTip(checkBoxAutoRemoveRecovery, "Automatically removes all backup files when closing a project");
            m_toolTipControls.SetToolTip(checkBoxAutoReparse,	"Automatically re-parses all files that have been changend in filesystem");
            // GENERATE TAB
            m_toolTipControls.SetToolTip(checkBoxCVSHeader, "Adds missing CVS headerinfo to file header");
            // The author and date boxes carry the same three-line tip text after their first line.
            m_toolTipControls.SetToolTip(checkBoxGenerateAuthor, "Adds author to C#CD entries, if available"  
                + '\r' + '\n' + "Tip: Generate fileheaders only first"
                + '\r' + '\n' + "Then add author to headerinfo"
                + '\r' + '\n' + "Now generate the rest of the code with this option");
            m_toolTipControls.SetToolTip(checkBoxGenerateDate, "Adds current date to C#CD entries, if available"  
                + '\r' + '\n' + "Tip: Generate fileheaders only first"
                + '\r' + '\n' + "Then add author to headerinfo"
                + '\r' + '\n' + "Now generate the rest of the code with this option");
            m_toolTipControls.SetToolTip(checkBoxGenerateTodoTag, 
                "Generates the Tag \"C#CD:\" at the missing DocComment spots" + '\r' + '\n' + "Use Find in VisualStudio to find and replace the missing DocComments");
            // PARSE TAB
            m_toolTipControls.SetToolTip(checkBoxParseInterface, "Parse and generate interfaces");
            m_toolTipControls.SetToolTip(checkBoxParseCodeFileHeader, "Parse and generate fileheader" + '\r' + '\n' + "See also Generate options");
            m_toolTipControls.SetToolTip(checkBoxParseInterface, "Parse and generate interfaces");
            m_toolTipControls.SetToolTip(checkBoxParseStructs, "Parse and generate structs");
            m_toolTipControls.SetToolTip(checkBoxParseClasses, "Parse and generate classes and subclasses");
            m_toolTipControls.SetToolTip(checkBoxParseConstructors, "Parse and generate constructors");
            m_toolTipControls.SetToolTip(checkBoxParseMembers, "Parse and generate members");
            m_toolTipControls.SetToolTip(checkBoxParseDelegates, "Parse and generate delegates");
            m_toolTipControls.SetToolTip(checkBoxParseEnum, "Parse and generate enumerators");
            m_toolTipControls.SetToolTip(checkBoxParseIndexer, "Parse and generate indexer");
            m_toolTipControls.SetToolTip(checkBoxParseProperties, "Parse and generate properties");
            m_toolTipControls.SetToolTip(checkBoxParseMethods, "Parse and generate methods and paramters");
            // DATE RELATED
            m_toolTipControls.SetToolTip(checkBoxParseDate, "Parse only types with TODO Tag and date in specified range");
            m_toolTipControls.SetToolTip(dateTimePickerFromDate, "Parse Todo Tags with date from specified date value");
            m_toolTipControls.SetToolTip(dateTimePickerToDate, "Parse Todo Tags with date to specified date value");
            m_toolTipControls.SetToolTip(comboBoxFormatStyle, 
                "Select sourcecode style:" + '\r' + '\n' + '\r' + '\n' +
                "C#" + '\r' + '\n' + "// <summary>Text</summary>" + '\r' + '\n' + '\r' + '\n' +
                "Java#" + '\r' + '\n' + " /** ************************* " + '\r' + '\n' +
                " * <summary>Text</summary> " + '\r' + '\n' +
                " ****************************/" + '\r' + '\n' + '\r' + '\n' +
                "None" + '\r' + '\n' + 
                "C# style is default - existing complete DocComments are not formatted");
            // def. not available yet
            m_toolTipControls.SetToolTip(textBoxAssociated, "Not available");
            // Help text for the exclude box; it describes the pattern syntax that
            // SaveOptionsToConfig checks with the .NET Regex class.
            string sHelpExcludes =
                "You can use regular expressions to exclude data from parsing." + '\r' + '\n' +
                "A regular expression is a sequence of characters with the following meanings:" + '\r' + '\n' + '\r' + '\n' +
                "--> An ordinary character (not one of the special characters discussed below) matches that character." + '\r' + '\n' +
                "--> A backslash (\\) followed by any special character matches the special character itself." + '\r' + '\n' + '\r' + '\n' +
                "The special characters are:" + '\r' + '\n' +
                "-------------------------------" + '\r' + '\n' +
                "--> '.'   matches any character except NEWLINE." + '\r' + '\n' +
                "--> 'RE*' matches zero or more occurrences of RE." + '\r' + '\n' +
                "--> 'RE+' matches one ore more occurrences of RE." + '\r' + '\n' +
                "--> '^RE' at the beginning of an RE matches the start of a line." + '\r' + '\n' +
                "--> 'RE$' at the end of an RE matches the end of a line." + '\r' + '\n' + '\r' + '\n' +
                "--> [string] matches any one character in that string." + '\r' + '\n' + '\r' + '\n' +
                "If the first character of the string is a '^' it matches any character(except NEWLINE, in most regexp flavours)" + '\r' + '\n' +
                "and the remaining characters in the string." + '\r' + '\n' + '\r' + '\n' +
                "For more details visit: http://www.regular-expressions.info/tutorial.html";
            // Attached to the exclude text box so the pattern help shows on hover.
            m_toolTipControls.SetToolTip(textBoxExcludeParse, sHelpExcludes);
		}
		#endregion


		// Load options from config (config loaded @startup)
		private void LoadOptionsFromConfig()
		{
			// File-Header
			checkBoxParseCodeFileHeader.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eCodeFileHeader);
			// Each parse checkbox mirrors one element type's activation flag; SaveOptionsToConfig
			// writes the same types back in the same order.
			checkBoxParseInterface.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eInterface);
			checkBoxParseStructs.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eStruct);
			checkBoxParseClasses.Checked = (m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eClass));
			checkBoxParseConstructors.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eConstructor);
			checkBoxParseMembers.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eMember);
			checkBoxParseDelegates.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eDelegate);
			checkBoxParseEnum.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eEnum);
			checkBoxParseProperties.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eProperty);
			checkBoxParseIndexer.Checked =m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eIndexer);
			checkBoxParseMethods.Checked = m_oConfig.IsAreaTypeActivated(CSCDElement.CCSBaseInfo.EElementType.eMethod);
			// Checking this box fires checkBoxParseDate_CheckedChanged, which enables both date
			// pickers.
			checkBoxParseDate.Checked = m_oConfig.ParseDate;

			checkBoxCVSHeader.Checked = m_oConfig.CVSSupport;
			checkBoxGenerateAuthor.Checked = m_oConfig.ToDoAuthor;
			checkBoxGenerateDate.Checked = m_oConfig.ToDoDate;
			checkBoxGenerateTodoTag.Checked = m_oConfig.ToDoTag;

			// The assignments in this method raise the change handlers, which set
			// m_bOptionsModified; the reset at the end undoes that.
			checkBoxAutoShowHelp.Checked = m_oConfig.AutoShowHelp;
			checkBoxAutoRemoveRecovery.Checked = m_oConfig.AutoDeleteRecoveryFiles;
			checkBoxAutoReparse.Checked = m_oConfig.AutoParse;
			// The auto-generate box is loaded in every case but is shown only when IsSoSoUser
			// returns true.
			checkBoxAutoGenerate.Checked = m_oConfig.AutoGenerate;
			// Auto generate only for ObdaTra users
			checkBoxAutoGenerate.Visible = m_oConfig.IsSoSoUser();

            // Date related stuff
            dateTimePickerFromDate.Value = m_oConfig.FromDate;
            // A DateTimePicker throws ArgumentOutOfRangeException if Value lies outside its
            // MinDate/MaxDate range, so stored dates must fall inside the range set in
            // InitializeComponent.
            dateTimePickerToDate.Value = m_oConfig.ToDate;

			// FormatStyle
			comboBoxFormatStyle.SelectedIndex = (int) m_oConfig.FormatStyle;
			// Excludes
			textBoxExcludeParse.Text = "";
			// Rebuilds the multiline text from the list with a CR/LF after each entry, skipping
			// blank ones; for example, entries "a", " ", "b" give "a\r\nb\r\n".
			foreach(string s in m_oConfig.Excludes)
			{
				// Only whitespace-only entries are dropped; non-blank entries are added untrimmed.
				if (!s.Trim().Equals(""))
					textBoxExcludeParse.Text = textBoxExcludeParse.Text + s + '\r' + '\n';
			}
			// Init flag - options not modified
			m_bOptionsModified = false;
		}


		/// <summary>
		/// Copies every control back into the config in the same groups that loading reads, then
		/// persists the config with SaveRegistry.
		/// </summary>
		private void SaveOptionsToConfig()
		{
			// File-Header
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eCodeFileHeader, checkBoxParseCodeFileHeader.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eInterface, checkBoxParseInterface.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eStruct, checkBoxParseStructs.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eClass, checkBoxParseClasses.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eConstructor, checkBoxParseConstructors.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eMember, checkBoxParseMembers.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eDelegate, checkBoxParseDelegates.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eEnum, checkBoxParseEnum.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eProperty, checkBoxParseProperties.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eIndexer, checkBoxParseIndexer.Checked);
			m_oConfig.EnableAreaType(CSCDElement.CCSBaseInfo.EElementType.eMethod, checkBoxParseMethods.Checked);
			// Written even while the pickers are disabled, so the stored dates keep whatever
			// values the pickers hold.
			m_oConfig.ParseDate = checkBoxParseDate.Checked;

			m_oConfig.CVSSupport = checkBoxCVSHeader.Checked;
			m_oConfig.ToDoAuthor = checkBoxGenerateAuthor.Checked;
			m_oConfig.ToDoDate = checkBoxGenerateDate.Checked;
			m_oConfig.ToDoTag = checkBoxGenerateTodoTag.Checked;

		    // The From and To values are stored as picked; this method does not compare them with
		    // each other.
		    m_oConfig.FromDate = dateTimePickerFromDate.Value;
		    m_oConfig.ToDate = dateTimePickerToDate.Value;

			m_oConfig.AutoShowHelp = checkBoxAutoShowHelp.Checked;
			m_oConfig.AutoDeleteRecoveryFiles = checkBoxAutoRemoveRecovery.Checked;
			m_oConfig.AutoParse = checkBoxAutoReparse.Checked;
			// The hidden auto-generate box is still saved, so it keeps the value it was loaded
			// with.
			m_oConfig.AutoGenerate = checkBoxAutoGenerate.Checked;

			// FormatStyle
			m_oConfig.FormatStyle = (CSCDUserSettings.CCSCDConfig.EFormatStyle) comboBoxFormatStyle.SelectedIndex;
			// Excludes, validate regexp first
			string[] aLines = textBoxExcludeParse.Text.Split('\n', '\r');
			// The list is cleared before validation, so an entry whose pattern fails is lost from
			// the config rather than kept at its old value.
			m_oConfig.Excludes.Clear();

			// Splitting on both CR and LF turns "a\r\nb\r\n" into "a", "", "b", "", ""; the empty
			// pieces compile as valid patterns and are then skipped by the blank check.
			foreach (string s in aLines)
			{
                try
                {
                    // Matching against an empty string serves only to compile the pattern; an
                    // invalid pattern throws ArgumentException, which the catch turns into a
                    // warning.
                    System.Text.RegularExpressions.Regex.Match("", s, System.Text.RegularExpressions.RegexOptions.Singleline);	
				
                    // Whitespace-only lines are skipped, and other lines are stored with any
                    // surrounding spaces intact.
                    if(!s.Trim().Equals(""))
                        m_oConfig.Excludes.Add(s);
                }
                catch(Exception)
                {
                    // One warning is shown for each failing line; the loop then continues, and
                    // SaveRegistry still runs with the remaining patterns.
                    MessageBox.Show("The exclude string: " + s + " is no valid Regular Expression!", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
			// Save new configuration
			m_oConfig.SaveRegistry();
		}


		/// <summary>
		/// True when a control change event has fired since the options were loaded; the caller can
		/// also reset it through the setter.
		/// </summary>
		public bool OptionsModified 
		{
			get{ return m_bOptionsModified; }
			set{ m_bOptionsModified = value; }
		}

		/// <summary>
		/// The OK button's DialogResult closes the modal form after this handler returns, so the
		/// save completes before the caller regains control.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// All values are written and persisted here, and the method still returns normally
			// when some exclude patterns failed.
			SaveOptionsToConfig();
		}


		#region Location "C#"Generate tabpage
		private void checkBoxGenerateTodoTag_CheckedChanged(object sender, System.EventArgs e)
		{
			checkBoxGenerateAuthor.Enabled = checkBoxGenerateTodoTag.Checked;
			checkBoxGenerateDate.Enabled = checkBoxGenerateTodoTag.Checked;
			if (!checkBoxGenerateTodoTag.Checked)
			{
				checkBoxGenerateAuthor.Checked = false;
				checkBoxGenerateDate.Checked = false;
			}
			// The nested Checked changes above also fire TabPageCheckBox_CheckedChanged, which
			// sets the same flag.
			m_bOptionsModified = true;
		}
		#endregion

		#region Date
		/// <summary>
		/// Enables the From and To pickers only while date filtering is checked; their values are
		/// kept when they are disabled.
		/// </summary>
		private void checkBoxParseDate_CheckedChanged(object sender, System.EventArgs e)
		{
            // Each picker's Enabled value matches the checkbox's Checked value on every change.
            dateTimePickerFromDate.Enabled = checkBoxParseDate.Checked;
            dateTimePickerToDate.Enabled = checkBoxParseDate.Checked;
            m_bOptionsModified = true;
		}
		#endregion

        #region Connected Events
        /// <summary>
        /// Shared CheckedChanged handler for the plain option checkboxes; it only marks the options
        /// as modified.
        /// </summary>
        private void TabPageCheckBox_CheckedChanged(object sender, System.EventArgs e)
        { m_bOptionsModified = true; }

        /// <summary>
        /// Shared handler for the exclude and associated text boxes; each keystroke marks the
        /// options as modified.
        /// </summary>
        private void TabPageTextBox_TextChanged(object sender, System.EventArgs e)
        { m_bOptionsModified = true; }

        /// <summary>
        /// Fires for the format-style combo box, including the SelectedIndex assignment made during
        /// loading.
        /// </summary>
        private void TabPageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        { m_bOptionsModified = true; }

        /// <summary>
        /// Shared by both date pickers; a value change marks the options as modified even while the
        /// pickers are disabled.
        /// </summary>
        private void TabPageDateTimePicker_ValueChanged(object sender, System.EventArgs e)
        { m_bOptionsModified = true; }
        #endregion
	}
}
