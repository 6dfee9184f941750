using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Behaviors.Common;

namespace ElvoLix
{
    partial class WizardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.wizExtract = new DevExpress.XtraWizard.WizardControl();
            this.wizWelcomePage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.wizSelectionPage = new DevExpress.XtraWizard.WizardPage();
            this.btnAdvanced = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.btnSaveAs = new DevExpress.XtraEditors.DropDownButton();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtSQLInstance = new DevExpress.XtraEditors.TextEdit();
            this.txtOOSupportCode = new DevExpress.XtraEditors.TextEdit();
            this.chkComboPredefinedList = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblSelectedCount = new DevExpress.XtraEditors.LabelControl();
            this.btnFetchSupportCode = new DevExpress.XtraEditors.SimpleButton();
            this.lbxTables = new DevExpress.XtraEditors.ListBoxControl();
            this.wizExtractPage = new DevExpress.XtraWizard.WizardPage();
            this.chkS3Upload = new DevExpress.XtraEditors.CheckEdit();
            this.chkIdentity = new DevExpress.XtraEditors.CheckEdit();
            this.chkFTPFile = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtZipName = new DevExpress.XtraEditors.TextEdit();
            this.btnEditOutputFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.lblTableProgress = new DevExpress.XtraEditors.LabelControl();
            this.progBarTable = new DevExpress.XtraEditors.ProgressBarControl();
            this.btnExtract = new DevExpress.XtraEditors.SimpleButton();
            this.progBarOverall = new DevExpress.XtraEditors.ProgressBarControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveAsPredefinedListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToS3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.svgImageCollection = new DevExpress.Utils.SvgImageCollection(this.components);
            this.lblErrorMsg = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizExtract)).BeginInit();
            this.wizExtract.SuspendLayout();
            this.wizWelcomePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.wizSelectionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLInstance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOOSupportCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkComboPredefinedList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbxTables)).BeginInit();
            this.wizExtractPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkS3Upload.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIdentity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFTPFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZipName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditOutputFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progBarTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progBarOverall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // wizExtract
            // 
            this.wizExtract.Appearance.AeroWizardTitle.BackColor = System.Drawing.Color.Transparent;
            this.wizExtract.Appearance.AeroWizardTitle.Options.UseBackColor = true;
            this.wizExtract.Controls.Add(this.wizWelcomePage);
            this.wizExtract.Controls.Add(this.wizSelectionPage);
            this.wizExtract.Controls.Add(this.wizExtractPage);
            this.wizExtract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizExtract.Image = global::ElvoLix.Properties.Resources.Sidebar_With_Extract_Image;
            this.wizExtract.Name = "wizExtract";
            this.wizExtract.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wizWelcomePage,
            this.wizSelectionPage,
            this.wizExtractPage});
            this.wizExtract.Size = new System.Drawing.Size(783, 534);
            this.wizExtract.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.WizardControl_SelectedPageChanged);
            this.wizExtract.CancelClick += new System.ComponentModel.CancelEventHandler(this.WizardControl_CancelClick);
            this.wizExtract.FinishClick += new System.ComponentModel.CancelEventHandler(this.WizExtract_FinishClick);
            // 
            // wizWelcomePage
            // 
            this.wizWelcomePage.AllowBack = false;
            this.wizWelcomePage.AllowFinish = false;
            this.wizWelcomePage.Controls.Add(this.pictureEdit1);
            this.wizWelcomePage.IntroductionText = "This utility allows you to backup all or select tables from an existing DNAFusion " +
    "database table.";
            this.wizWelcomePage.Name = "wizWelcomePage";
            this.wizWelcomePage.Size = new System.Drawing.Size(566, 402);
            this.wizWelcomePage.Text = "Examplecorp - Database Backup Utility";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::ElvoLix.Properties.Resources.OOLogo_RGB;
            this.pictureEdit1.Location = new System.Drawing.Point(0, 33);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new System.Drawing.Size(566, 322);
            this.pictureEdit1.TabIndex = 0;
            // 
            // wizSelectionPage
            // 
            this.wizSelectionPage.Controls.Add(this.lblErrorMsg);
            this.wizSelectionPage.Controls.Add(this.btnAdvanced);
            this.wizSelectionPage.Controls.Add(this.labelControl7);
            this.wizSelectionPage.Controls.Add(this.btnSaveAs);
            this.wizSelectionPage.Controls.Add(this.labelControl6);
            this.wizSelectionPage.Controls.Add(this.txtDatabaseName);
            this.wizSelectionPage.Controls.Add(this.labelControl5);
            this.wizSelectionPage.Controls.Add(this.txtSQLInstance);
            this.wizSelectionPage.Controls.Add(this.txtOOSupportCode);
            this.wizSelectionPage.Controls.Add(this.chkComboPredefinedList);
            this.wizSelectionPage.Controls.Add(this.labelControl2);
            this.wizSelectionPage.Controls.Add(this.labelControl1);
            this.wizSelectionPage.Controls.Add(this.lblSelectedCount);
            this.wizSelectionPage.Controls.Add(this.btnFetchSupportCode);
            this.wizSelectionPage.Controls.Add(this.lbxTables);
            this.wizSelectionPage.DescriptionText = "Select from presets, or individually select the tables you are interested in.";
            this.wizSelectionPage.Name = "wizSelectionPage";
            this.wizSelectionPage.Size = new System.Drawing.Size(751, 391);
            this.wizSelectionPage.Text = "Select Tables to Backup";
            this.wizSelectionPage.PageInit += new System.EventHandler(this.WizSelectionPageInit);
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Location = new System.Drawing.Point(369, 356);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(75, 23);
            this.btnAdvanced.TabIndex = 18;
            this.btnAdvanced.Text = "Advanced";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Location = new System.Drawing.Point(371, 10);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(92, 13);
            this.labelControl7.TabIndex = 17;
            this.labelControl7.Text = "Available Tables";
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(20, 121);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(89, 23);
            this.btnSaveAs.TabIndex = 16;
            this.btnSaveAs.Text = "Save As";
            this.btnSaveAs.ShowDropDownControl += new DevExpress.XtraEditors.ShowDropDownControlEventHandler(this.btnSaveAs_ShowDropDownControl);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(20, 225);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(82, 13);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Database name:";
            // 
            // txtDatabaseName
            // 
            this.txtDatabaseName.Location = new System.Drawing.Point(20, 244);
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(327, 20);
            this.txtDatabaseName.TabIndex = 9;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(20, 180);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(68, 13);
            this.labelControl5.TabIndex = 6;
            this.labelControl5.Text = "SQL Instance:";
            // 
            // txtSQLInstance
            // 
            this.txtSQLInstance.Location = new System.Drawing.Point(20, 199);
            this.txtSQLInstance.Name = "txtSQLInstance";
            this.txtSQLInstance.Size = new System.Drawing.Size(327, 20);
            this.txtSQLInstance.TabIndex = 7;
            // 
            // txtOOSupportCode
            // 
            this.txtOOSupportCode.Location = new System.Drawing.Point(20, 95);
            this.txtOOSupportCode.Name = "txtOOSupportCode";
            this.txtOOSupportCode.Properties.NullValuePrompt = "Enter support code if available and press Fetch";
            this.txtOOSupportCode.Size = new System.Drawing.Size(331, 20);
            this.txtOOSupportCode.TabIndex = 3;
            this.txtOOSupportCode.EditValueChanged += new System.EventHandler(this.txtOOSupportCode_EditValueChanged);
            // 
            // chkComboPredefinedList
            // 
            this.chkComboPredefinedList.EditValue = "";
            this.chkComboPredefinedList.Location = new System.Drawing.Point(20, 48);
            this.chkComboPredefinedList.Name = "chkComboPredefinedList";
            this.chkComboPredefinedList.Properties.AllowMultiSelect = true;
            this.chkComboPredefinedList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.chkComboPredefinedList.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Mercury Hardware"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Isonas Hardware"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "ASSA Hardware"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Stentofon Hardware"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Bosch Mode II"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Engage Hardware"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Personnel/Access Related")});
            this.chkComboPredefinedList.Properties.NullValuePrompt = "Select from predefined lists of tables.";
            this.chkComboPredefinedList.Properties.SelectAllItemVisible = false;
            this.chkComboPredefinedList.Size = new System.Drawing.Size(331, 20);
            this.chkComboPredefinedList.TabIndex = 1;
            this.chkComboPredefinedList.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.ChkComboPredefinedList_Closed);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(20, 76);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(96, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "EC Support Code:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(79, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Predefined List:";
            // 
            // lblSelectedCount
            // 
            this.lblSelectedCount.Appearance.Options.UseTextOptions = true;
            this.lblSelectedCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelectedCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSelectedCount.Location = new System.Drawing.Point(600, 358);
            this.lblSelectedCount.Name = "lblSelectedCount";
            this.lblSelectedCount.Size = new System.Drawing.Size(110, 13);
            this.lblSelectedCount.TabIndex = 2;
            this.lblSelectedCount.Text = "Selected Tables";
            // 
            // btnFetchSupportCode
            // 
            this.btnFetchSupportCode.Location = new System.Drawing.Point(276, 121);
            this.btnFetchSupportCode.Name = "btnFetchSupportCode";
            this.btnFetchSupportCode.Size = new System.Drawing.Size(75, 23);
            this.btnFetchSupportCode.TabIndex = 5;
            this.btnFetchSupportCode.Text = "Fetch Data";
            this.btnFetchSupportCode.Click += new System.EventHandler(this.FetchButtonClick);
            // 
            // lbxTables
            // 
            this.lbxTables.IncrementalSearch = true;
            this.lbxTables.Location = new System.Drawing.Point(369, 27);
            this.lbxTables.Name = "lbxTables";
            this.lbxTables.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxTables.Size = new System.Drawing.Size(341, 325);
            this.lbxTables.TabIndex = 0;
            this.lbxTables.SelectedIndexChanged += new System.EventHandler(this.lbxTables_SelectedIndexChanged);
            // 
            // wizExtractPage
            // 
            this.wizExtractPage.AllowNext = false;
            this.wizExtractPage.Controls.Add(this.chkS3Upload);
            this.wizExtractPage.Controls.Add(this.chkIdentity);
            this.wizExtractPage.Controls.Add(this.chkFTPFile);
            this.wizExtractPage.Controls.Add(this.labelControl4);
            this.wizExtractPage.Controls.Add(this.txtZipName);
            this.wizExtractPage.Controls.Add(this.btnEditOutputFolder);
            this.wizExtractPage.Controls.Add(this.labelControl3);
            this.wizExtractPage.Controls.Add(this.labelControl8);
            this.wizExtractPage.Controls.Add(this.lblTableProgress);
            this.wizExtractPage.Controls.Add(this.progBarTable);
            this.wizExtractPage.Controls.Add(this.btnExtract);
            this.wizExtractPage.Controls.Add(this.progBarOverall);
            this.wizExtractPage.DescriptionText = "Extract selected table data and optionally zip and FTP to EC servers";
            this.wizExtractPage.Name = "wizExtractPage";
            this.wizExtractPage.Size = new System.Drawing.Size(751, 391);
            this.wizExtractPage.Text = "Extract Data";
            // 
            // chkS3Upload
            // 
            this.chkS3Upload.Location = new System.Drawing.Point(83, 166);
            this.chkS3Upload.Name = "chkS3Upload";
            this.chkS3Upload.Properties.Caption = "Upload to S3 ";
            this.chkS3Upload.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgToggle1;
            this.chkS3Upload.Size = new System.Drawing.Size(102, 22);
            this.chkS3Upload.TabIndex = 18;
            this.chkS3Upload.CheckedChanged += new System.EventHandler(this.chkS3Upload_CheckedChanged);
            // 
            // chkIdentity
            // 
            this.chkIdentity.EditValue = true;
            this.chkIdentity.Location = new System.Drawing.Point(83, 114);
            this.chkIdentity.Name = "chkIdentity";
            this.chkIdentity.Properties.Caption = "Include Identity Columns";
            this.chkIdentity.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgToggle1;
            this.chkIdentity.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.chkIdentity.Size = new System.Drawing.Size(173, 22);
            this.chkIdentity.TabIndex = 16;
            // 
            // chkFTPFile
            // 
            this.chkFTPFile.EditValue = true;
            this.chkFTPFile.Location = new System.Drawing.Point(83, 139);
            this.chkFTPFile.Name = "chkFTPFile";
            this.chkFTPFile.Properties.Caption = "FTP Zip to Examplecorp";
            this.chkFTPFile.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgToggle1;
            this.chkFTPFile.Size = new System.Drawing.Size(185, 22);
            this.chkFTPFile.TabIndex = 17;
            this.chkFTPFile.CheckedChanged += new System.EventHandler(this.chkFTPFile_CheckedChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(83, 63);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(51, 13);
            this.labelControl4.TabIndex = 14;
            this.labelControl4.Text = "Zip Name:";
            // 
            // txtZipName
            // 
            this.txtZipName.EditValue = "";
            this.txtZipName.Location = new System.Drawing.Point(83, 82);
            this.txtZipName.Name = "txtZipName";
            this.txtZipName.Properties.NullValuePrompt = "If blank the program will name the Zip file";
            this.txtZipName.Size = new System.Drawing.Size(269, 20);
            this.txtZipName.TabIndex = 15;
            // 
            // btnEditOutputFolder
            // 
            this.behaviorManager1.SetBehaviors(this.btnEditOutputFolder, new DevExpress.Utils.Behaviors.Behavior[] {
            OpenFolderBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.OpenFolderBehaviorSourceForButtonEdit), true, DevExpress.Utils.Behaviors.Common.FileIconSize.Size16, null, null, DevExpress.Utils.Behaviors.Common.CompletionMode.Immediate, null, DevExpress.Utils.CommonDialogs.FolderBrowserStyle.Classic)});
            this.btnEditOutputFolder.Location = new System.Drawing.Point(83, 37);
            this.btnEditOutputFolder.Name = "btnEditOutputFolder";
            this.btnEditOutputFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnEditOutputFolder.Size = new System.Drawing.Size(579, 20);
            this.btnEditOutputFolder.TabIndex = 13;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(83, 18);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(77, 13);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "Output Folder:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(83, 265);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(83, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "Overall Progress";
            // 
            // lblTableProgress
            // 
            this.lblTableProgress.Location = new System.Drawing.Point(83, 206);
            this.lblTableProgress.Name = "lblTableProgress";
            this.lblTableProgress.Size = new System.Drawing.Size(75, 13);
            this.lblTableProgress.TabIndex = 3;
            this.lblTableProgress.Text = "Table Progress";
            // 
            // progBarTable
            // 
            this.progBarTable.Location = new System.Drawing.Point(83, 224);
            this.progBarTable.Name = "progBarTable";
            this.progBarTable.Size = new System.Drawing.Size(579, 24);
            this.progBarTable.TabIndex = 2;
            // 
            // btnExtract
            // 
            this.btnExtract.Location = new System.Drawing.Point(317, 333);
            this.btnExtract.Name = "btnExtract";
            this.btnExtract.Size = new System.Drawing.Size(115, 23);
            this.btnExtract.TabIndex = 1;
            this.btnExtract.Text = "Extract";
            this.btnExtract.Click += new System.EventHandler(this.BtnExtract_Click);
            // 
            // progBarOverall
            // 
            this.progBarOverall.Location = new System.Drawing.Point(83, 284);
            this.progBarOverall.Name = "progBarOverall";
            this.progBarOverall.Size = new System.Drawing.Size(579, 24);
            this.progBarOverall.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsPredefinedListToolStripMenuItem,
            this.saveToS3ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(194, 48);
            // 
            // saveAsPredefinedListToolStripMenuItem
            // 
            this.saveAsPredefinedListToolStripMenuItem.Name = "saveAsPredefinedListToolStripMenuItem";
            this.saveAsPredefinedListToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.saveAsPredefinedListToolStripMenuItem.Text = "Save as Predefined List";
            // 
            // saveToS3ToolStripMenuItem
            // 
            this.saveToS3ToolStripMenuItem.Name = "saveToS3ToolStripMenuItem";
            this.saveToS3ToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.saveToS3ToolStripMenuItem.Text = "Save to S3";
            // 
            // svgImageCollection
            // 
            this.svgImageCollection.Add("export", "image://svgimages/export/export.svg");
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Appearance.Options.UseForeColor = true;
            this.lblErrorMsg.Location = new System.Drawing.Point(3, 375);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(0, 13);
            this.lblErrorMsg.TabIndex = 20;
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 534);
            this.Controls.Add(this.wizExtract);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("WizardForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EC Data Extraction Utility";
            this.Load += new System.EventHandler(this.WizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizExtract)).EndInit();
            this.wizExtract.ResumeLayout(false);
            this.wizWelcomePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.wizSelectionPage.ResumeLayout(false);
            this.wizSelectionPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQLInstance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOOSupportCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkComboPredefinedList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbxTables)).EndInit();
            this.wizExtractPage.ResumeLayout(false);
            this.wizExtractPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkS3Upload.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIdentity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFTPFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZipName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditOutputFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progBarTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progBarOverall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizExtract;
        private DevExpress.XtraWizard.WelcomeWizardPage wizWelcomePage;
        private DevExpress.XtraWizard.WizardPage wizSelectionPage;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.ListBoxControl lbxTables;
        private BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.SimpleButton btnFetchSupportCode;
        private DevExpress.XtraEditors.LabelControl lblSelectedCount;
        private DevExpress.XtraEditors.TextEdit txtOOSupportCode;
        private DevExpress.XtraEditors.CheckedComboBoxEdit chkComboPredefinedList;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraWizard.WizardPage wizExtractPage;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtDatabaseName;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtSQLInstance;
        private DevExpress.XtraEditors.ProgressBarControl progBarOverall;
        private DevExpress.XtraEditors.SimpleButton btnExtract;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl lblTableProgress;
        private DevExpress.XtraEditors.ProgressBarControl progBarTable;
        private DevExpress.XtraEditors.DropDownButton btnSaveAs;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveAsPredefinedListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToS3ToolStripMenuItem;
        private DevExpress.Utils.SvgImageCollection svgImageCollection;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtZipName;
        private DevExpress.XtraEditors.ButtonEdit btnEditOutputFolder;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit chkIdentity;
        private DevExpress.XtraEditors.CheckEdit chkFTPFile;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.CheckEdit chkS3Upload;
        private DevExpress.XtraEditors.SimpleButton btnAdvanced;
        private DevExpress.XtraEditors.LabelControl lblErrorMsg;
    }
}
