/*
 * Runs a three-page wizard that lets a user pick tables from a SQL Server database and extract
 * them to an output folder, with an optional FTP or S3 upload. The constructor starts two
 * background tasks, one that builds the connection string and reads the table list and one that
 * reads preset JSON lists, and WizSelectionPageInit awaits both to fill the preset combo and table
 * list box. The selected ElvoLixTableInfo items, each carrying its own where clause, are handed to
 * DataExtractor in BtnExtract_Click, which posts progress back to the UI thread. In admin mode,
 * set by an environment variable or a command-line word, a Save As menu stores the selection
 * locally or under the support-code path that FetchButtonClick later downloads from.
 */
namespace ElvoLix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Reflection;
    using System.Security.Policy;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DatabaseSchemaReader;
    using DevExpress.Utils;
    using DevExpress.Utils.Extensions;
    using DevExpress.Utils.Menu;
    using DevExpress.Utils.Svg;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraWizard;
    using dnaFusion;
    using ICSharpCode.SharpZipLib.Zip;
    using Newtonsoft.Json;
    using static System.Net.Mime.MediaTypeNames;
    using Application = System.Windows.Forms.Application;
    using CheckState = System.Windows.Forms.CheckState;
    using Path = System.IO.Path;

    public partial class WizardForm : XtraForm
    {
        /// <summary>
        /// Filled in by the table-loading task once the connection string is built, and empty until
        /// that task has run.
        /// </summary>
        public string DbConn = "";

        /// <summary>
        /// Guards WizSelectionPageInit so the preset combo and table list are filled only once per
        /// form.
        /// </summary>
        bool _tblListInit;
        private readonly DXPopupMenu dxPopupMenu = new DXPopupMenu();
        /// <summary>
        /// Both tasks start in the constructor and are awaited in WizSelectionPageInit, which is
        /// where any exception they throw surfaces.
        /// </summary>
        private readonly Task<List<ElvoLixFileList>> _tskLoadFileList;
        private readonly Task<ElvoLixTableInfo[]> _tskLoadTableNames;
        private readonly bool _isAdminMode;
        /// <summary>
        /// Defaults come from dbHelper, and the table-loading task may replace them from the "d"
        /// and "i" command-line switches.
        /// </summary>
        public string dbName = dbHelper.DNASqlDatabaseName("NPowerDNAH");
        public string SQLInstance = dbHelper.DNASqlInstanceName("NPowerDNAH");

        /// <summary>
        /// Together with _wasSelectionPageNextEnabled, this decides whether Next is allowed when
        /// the selection page is entered going forward.
        /// </summary>
        bool _firstTimeOnSelectionPage = true;

        public WizardForm()
        {
            this.InitializeComponent();
            // Next stays off until at least one table is selected, which
            // lbxTables_SelectedIndexChanged checks.
            this.wizSelectionPage.AllowNext = false;
            // Runs on a thread-pool thread, so the dbHelper credentials and this form's dbName,
            // SQLInstance and DbConn are written off the UI thread.
            this._tskLoadTableNames = Task.Run(() =>
            {
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                // ConnectTimeout is in seconds, so the connection may wait up to five minutes.
                csb.ConnectTimeout = 300;
                if (util.HasCmdLineSwitch("u"))
                    dbHelper.userName = util.ExtractCmdLineParam("u");
                if (util.HasCmdLineSwitch("p"))
                    dbHelper.passWord = util.ExtractCmdLineParam("p");
                // A user name, from the "u" switch or already set in dbHelper, selects SQL
                // authentication, and a password is added only if one is also set; with no user
                // name, Windows integrated security is used.
                if (dbHelper.userName != null)
                {
                    csb.UserID = dbHelper.userName;
                    if (dbHelper.passWord != null)
                    {
                        csb.Password = dbHelper.passWord;
                    }
                }
                else
                {
                    csb.IntegratedSecurity = true;
                }

                if (util.HasCmdLineSwitch("d"))
                    dbName = util.ExtractCmdLineParam("d");
                if (util.HasCmdLineSwitch("i"))
                    SQLInstance = util.ExtractCmdLineParam("i");

                csb.InitialCatalog = dbName;
                csb.DataSource = SQLInstance;
                DbConn = csb.ToString();

                // Table names are stripped of brackets, and each gets its WhereClause, so for
                // example "Transactions" gets a seven-day date filter while other tables get an
                // empty string.
                var tables = new DatabaseReader(DbConn, "System.Data.SqlClient").AllTables()
                    .Select(r => new ElvoLixTableInfo() { TableName = r.Name.ExtractBrackets(), WhereClause = this.WhereClause(r.Name.ExtractBrackets()) }).ToArray();

                // Array.Sort orders the items through ElvoLixTableInfo's own comparison, which
                // sets the order of the list box.
                Array.Sort(tables);
                return tables;
            });
            // Preset files are read on a pool thread, and a file that fails to parse faults this
            // task, which WizSelectionPageInit catches.
            this._tskLoadFileList = Task.Run(()=>
            {
                return this.LoadPredefinedLists();
            });

            this.dxPopupMenu.MenuViewType = MenuViewType.Menu;
            // Both items use the "export" image at index 0, and the order matters because
            // btnSaveAs_ShowDropDownControl enables Items[0] as the S3 entry.
            this.dxPopupMenu.Items.Add(new DXMenuItem("Save to S3", this.OnSaveToS3, this.svgImageCollection.GetImage(0)));
            this.dxPopupMenu.Items.Add(new DXMenuItem("Save as predefined item", this.OnSaveAsPredefinedList, this.svgImageCollection.GetImage(0)));
            this.btnSaveAs.DropDownControl = this.dxPopupMenu;
            // The button starts hidden and disabled; visibility follows admin mode below and
            // enabling follows the selection count.
            this.btnSaveAs.Enabled = false;
            this.btnSaveAs.Visible = false;

            // Admin mode is on if the ELVOLIXAdmin variable is non-empty, or if any command-line
            // argument equals "oodeadmin" ignoring case.
            _isAdminMode = !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("ELVOLIXAdmin"));

            if (!_isAdminMode)
            {
                foreach (var arg in Environment.GetCommandLineArgs())
                {
                    if (arg.Equals("oodeadmin", StringComparison.OrdinalIgnoreCase))
                    {
                        _isAdminMode = true;
                        break;
                    }
                }
            }

            this.btnSaveAs.Visible = this._isAdminMode;

            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            this.Text = "EC Data Extraction Utility " + info.FileVersion;
        }

        /// <summary>
        /// Needs a support code, because the code becomes the remote file name. The selected tables
        /// and their where clauses are serialized with a friendly name chosen in a dialog, and
        /// nothing is uploaded if that dialog is cancelled.
        /// </summary>
        private async void OnSaveToS3(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtOOSupportCode.Text))
            {
                XtraMessageBox.Show("No support code entered!", "Error", MessageBoxButtons.OK);
                return;
            }
            ElvoLixFileList item = new ElvoLixFileList
            {
                TableNames = this.lbxTables.SelectedItems.Cast<object>().Select(i => new ElvoLixTableInfo { 
                    TableName = i.ToString(),
                    WhereClause = (i as ElvoLixTableInfo)?.WhereClause
                }).ToList()
            };
            using (frmDataExtractNameSelect frm = new frmDataExtractNameSelect())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;
                item.ListName = frm.FriendlyName;
            }
            // The wait cursor is cleared in the finally block, so it is reset even if writing or
            // uploading throws.
            Application.UseWaitCursor = true;
            try
            {
                // The upload reads from a new temp file each time. The file is deleted after
                // the upload.
                string tempFile = Path.GetTempFileName();
                File.WriteAllText(tempFile, JsonConvert.SerializeObject(item));
                // This is the same relative path FetchButtonClick appends to the SupportCodeUrl
                // setting, so a list uploaded under a code can be fetched back with that code.
                string remotePath = "Tools/ELVOLIX/Tags/" + this.txtOOSupportCode.Text + ".json";
                S3Upload uploader = new S3Upload();
                if (!await uploader.UploadFile(tempFile, remotePath))
                    XtraMessageBox.Show(uploader.ErrorMessage, "S3 Upload", MessageBoxButtons.OK);
                else
                    XtraMessageBox.Show("File successfully saved to S3", "S3 Upload", MessageBoxButtons.OK);
                File.Delete(tempFile);
            }
            finally
            {
                Application.UseWaitCursor = false;
            }
        }


        /// <summary>
        /// Saves the current selection as a preset JSON file named after the chosen friendly name.
        /// Because the preset combo is filled only once, a newly saved list appears there the next
        /// time the form is opened.
        /// </summary>
        private void OnSaveAsPredefinedList(object sender, EventArgs e)
        {
            ElvoLixFileList item = new ElvoLixFileList
            {
                TableNames = this.lbxTables.SelectedItems.Cast<object>().Select(i => new ElvoLixTableInfo { TableName = i.ToString(), WhereClause = (i as ElvoLixTableInfo)?.WhereClause }).ToList()
            };
            using (frmDataExtractNameSelect frm = new frmDataExtractNameSelect())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                item.ListName = frm.FriendlyName;
            }

            // The file goes into the application base directory, where LoadPredefinedLists reads
            // presets by default.
            var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, item.ListName + ".json");
            // An existing file is never overwritten, so a duplicate friendly name is rejected and
            // the user must pick another.
            if (File.Exists(fileName))
            {
                XtraMessageBox.Show("File already exists\r\nPlease select another friendly name", "Save Error", MessageBoxButtons.OK);
                return;
            }
            File.WriteAllText(fileName, JsonConvert.SerializeObject(item));
        }

        private void WizardControl_CancelClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Downloads a table list saved under the typed support code and selects the matching
        /// tables. Only the selection is applied, so each list-box item keeps its own where clause,
        /// unlike SelectFilesFromCheckList. Names not found in the list box are skipped without
        /// notice.
        /// </summary>
        private async void FetchButtonClick(object sender, EventArgs e)
        {
            HttpClient client = new HttpClient();
            Application.UseWaitCursor = true;
            string URL = System.Configuration.ConfigurationManager.AppSettings["SupportCodeUrl"] + "Tools/ELVOLIX/Tags/" + this.txtOOSupportCode.Text + ".json";
            try
            {
                var data = await client.GetAsync(URL);
                // A non-success status, such as a code with no saved file, leaves the current
                // selection untouched.
                if (data.IsSuccessStatusCode)
                {
                    this.lbxTables.UnSelectAll();
                    var item = JsonConvert.DeserializeObject<ElvoLixFileList>(await data.Content.ReadAsStringAsync());
                    foreach (var t in item.TableNames)
                    {
                        var ndx = this.lbxTables.FindStringExact(t.TableName);
                        if (ndx >= 0)
                            this.lbxTables.SetSelected(ndx, true);
                    }
                }
                else
                {
                    XtraMessageBox.Show("Unable to fetch support code.  Ensure you've typed that correctly.", "Fetch Error", MessageBoxButtons.OK);
                }
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show("An error occured trying to fetch table configuration.\r\n" + exception.Message, "Fetch Error",
                    MessageBoxButtons.OK);
            }
            // Every exception is caught above, so this line always runs and resets the cursor.
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Deserializes every *.json file in the folder, which defaults to the application base
        /// directory, into a preset; one unreadable file throws and fails the whole load.
        /// </summary>
        List<ElvoLixFileList> LoadPredefinedLists( string directory ="" )
        {
            List<ElvoLixFileList> res = new List<ElvoLixFileList>();
            
            foreach (var file in Directory.GetFiles(string.IsNullOrEmpty(directory) ? AppDomain.CurrentDomain.BaseDirectory : directory, "*.json"))
            {
                var item = JsonConvert.DeserializeObject<ElvoLixFileList>(File.ReadAllText(file));
                res.Add(item);
            }

            return res;
        }


        private void lbxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the count label and enables Next only when at least one table is selected.
            this.lblSelectedCount.Text = $"Selected Tables: {this.lbxTables.SelectedItems.Count}";
            this.wizSelectionPage.AllowNext = this.lbxTables.SelectedItems.Count > 0;
            // In admin mode, Advanced is enabled when any selected table is alarms, audits or
            // transactions, compared in lower case. These are the same three tables that get date
            // filters in WhereClause.
            if (this._isAdminMode)
            {
                var advancedTables = new List<string>()
                {
                    "alarms",
                    "audits",
                    "transactions",
                };
                this.btnSaveAs.Enabled = this.lbxTables.SelectedItems.Count > 0;
                this.btnAdvanced.Enabled =
                this.lbxTables.SelectedItems.Cast<object>().Any(i => advancedTables.Contains((i as ElvoLixTableInfo).TableName.ToLower()));
            }
        }


        /// <summary>
        /// Rebuilds the selection from scratch each time the dropdown closes, as the union of all
        /// checked presets; for example, presets with tables A, B and B, C leave A, B and C
        /// selected.
        /// </summary>
        private void ChkComboPredefinedList_Closed(object sender, ClosedEventArgs e)
        {
            this.lbxTables.UnSelectAll();
            for (int i = 0; i < this.chkComboPredefinedList.Properties.Items.Count; i++)
            {
                var fileItem = this.chkComboPredefinedList.Properties.Items[i];
                if (fileItem.CheckState == CheckState.Checked)
                {
                    this.SelectFilesFromCheckList(fileItem);
                }
            }
        }

        private void SelectFilesFromCheckList(CheckedListBoxItem item)
        {
            // Items added in WizSelectionPageInit carry their ElvoLixFileList as the value, while
            // the designer's plain string items give null here and select nothing.
            var fileList = (item.Value as ElvoLixFileList)?.TableNames;
            if (fileList != null)
                foreach (var fileItem in fileList)
                {
                    var ndx = this.lbxTables.FindStringExact(fileItem.TableName);
                    if (ndx >= 0)
                    {
                        this.lbxTables.SetSelected(ndx, true);
                        (lbxTables.Items[ndx] as ElvoLixTableInfo).WhereClause = fileItem.WhereClause;
                    }
                }
        }
        private bool _wasSelectionPageNextEnabled;
        /// <summary>
        /// When the user backs out to the welcome page, the selection page's Next state is
        /// remembered and restored when the user returns forward. On the first forward visit, Next
        /// is allowed only if WizSelectionPageInit has already cleared the first-time flag and set
        /// the remembered state by applying the default preset.
        /// </summary>
        private void WizardControl_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == this.wizSelectionPage && e.Direction == Direction.Forward)
            {
                e.Page.AllowNext = !_firstTimeOnSelectionPage && _wasSelectionPageNextEnabled;
                _firstTimeOnSelectionPage = false;
            }

            if (e.Page == this.wizWelcomePage && e.Direction == Direction.Backward)
                _wasSelectionPageNextEnabled = this.wizSelectionPage.AllowNext;
            

            // Finish is turned off on each arrival at the extract page and turned back on only
            // after an extraction completes.
            if (e.Page == this.wizExtractPage)
            {
                e.Page.AllowFinish = false;
            }
        }


        /// <summary>
        /// Locks the extract controls, runs DataExtractor off the UI thread with the chosen options
        /// and selected tables, then unlocks Back and the folder box, allows Finish and shows any
        /// error text. Instance and database come from the read-only text boxes, and credentials
        /// come from dbHelper.
        /// </summary>
        private async void BtnExtract_Click(object sender, EventArgs e)
        {
            string errorMessage = "";

            this.btnExtract.Enabled = false;
            this.wizExtractPage.AllowBack = false;
            this.btnEditOutputFolder.Enabled = false;
            // Captured on the UI thread so that onProgress, called from the extraction's thread,
            // can Post each label and bar update back to it.
            var synchronizationContext = SynchronizationContext.Current;
            var extractor = new DataExtractor(this.txtSQLInstance.Text, this.txtDatabaseName.Text, synchronizationContext, dbHelper.userName, dbHelper.passWord)
            {
                FtpUpload = this.chkFTPFile.Checked,
                S3Upload = this.chkS3Upload.Checked,
                IncludeIdent= this.chkIdentity.Checked,
                TableNames = this.lbxTables.SelectedItems.Cast<object>().Select(i => i as ElvoLixTableInfo).ToList(),
                ZipName = this.txtZipName.Text,
                onProgress = async (string tableName, int tableProg, int overallProg) =>
                {
                    synchronizationContext.Post(o =>
                    {
                        string text = (string)o;
                        if (!string.IsNullOrEmpty(text))
                        {
                            lblTableProgress.Text = text;
                        }
                    }, tableName);
                    // A value of -1 leaves that bar as it is, and a null or empty table name
                    // leaves the label unchanged.
                    if (tableProg > -1)
                    {
                        synchronizationContext.Post(o =>
                        {
                            progBarTable.Position = (int)o;
                        }, tableProg);
                    }
                    if (overallProg > -1)
                    {
                        synchronizationContext.Post(o =>
                        {
                            progBarOverall.Position = (int)o;
                        }, overallProg);
                    }
                }
            };
            // The extraction is awaited inside Task.Run to keep the form responsive; the error
            // text it writes to the captured variable is read after the await returns.
            await Task.Run(async () =>
            {
                await extractor.StartExtracting(this.btnEditOutputFolder.Text);
                errorMessage = extractor.ErrorMessage;
            });

            this.btnEditOutputFolder.Enabled = true;
            this.wizExtractPage.AllowBack = true;

            this.wizExtractPage.AllowFinish = true;
            if (!String.IsNullOrEmpty(errorMessage))
            {
                XtraMessageBox.Show(errorMessage, "Extraction Error");
            }
        }

        private void WizExtract_FinishClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the selection page once: the admin-only Advanced button, the read-only instance
        /// and database boxes, a default output folder under Log Files in the common documents
        /// directory, the preset combo and the table list.
        /// </summary>
        private async void WizSelectionPageInit(object sender, EventArgs e)
        {
            if (this._tblListInit)
                return;



            this.btnAdvanced.Visible = this._isAdminMode;
            this.btnAdvanced.Enabled = false;

            this.txtSQLInstance.Text = SQLInstance;
            this.txtSQLInstance.Enabled = false;

            this.txtDatabaseName.Text = dbName;
            this.txtDatabaseName.Enabled = false;

            this.btnEditOutputFolder.Text =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Examplecorp, Inc", "dnaFusion", "Log Files");

            this.btnFetchSupportCode.Enabled = false;
            List<ElvoLixFileList> fileLists = new List<ElvoLixFileList>();

            try
            {
                // A failed preset load is only written to the console, which leaves the combo
                // empty.
                fileLists = await this._tskLoadFileList;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
            this.chkComboPredefinedList.Properties.Items.Clear();
            this.chkComboPredefinedList.Properties.Items.BeginUpdate();
            int selectedNdx = -1;
            foreach(var item in fileLists)
            {
                var ndx = this.chkComboPredefinedList.Properties.Items.Add(item, CheckState.Unchecked, true);
                // Remembers the preset named "Default Tables", ignoring case; if several share
                // that name, the last one wins.
                if (string.Equals(item?.ListName, "Default Tables", StringComparison.OrdinalIgnoreCase))
                    selectedNdx = ndx;
            }
            this.chkComboPredefinedList.Properties.Items.EndUpdate();

            // BeginUpdate is paired with EndUpdate on both the success and the failure path.
            this.lbxTables.BeginUpdate();
            this.lbxTables.Items.Clear();
            try
            {
                (await this._tskLoadTableNames).ForEach(r => { this.lbxTables.Items.Add(r); });
                this.lbxTables.EndUpdate();
                this.lbxTables.UnSelectAll();

                // The default preset is checked and applied, and the two page flags are set so
                // Next is treated as allowed on arrival.
                if (selectedNdx >= 0 )
                {
                    var item = this.chkComboPredefinedList.Properties.Items[selectedNdx];
                    item.CheckState = CheckState.Checked;
                    this.SelectFilesFromCheckList(item);
                    this._firstTimeOnSelectionPage = false;
                    this._wasSelectionPageNextEnabled = true;
                }
            }
            catch (Exception exception)
            {
                this.lbxTables.EndUpdate();
                // A table-load failure, such as a failed connection, shows in the red error label
                // instead of a dialog.
                this.lblErrorMsg.Text = exception.Message;
            }
            // Set even after a failure, so re-entering the page does not retry the load.
            this._tblListInit = true;
        }

        private void WizardForm_Load(object sender, EventArgs e)
        {
        }

        private void btnSaveAs_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            // Re-evaluated each time the dropdown opens: the S3 entry is enabled only while a
            // support code is typed.
            this.dxPopupMenu.Items[0].Enabled
                = !String.IsNullOrEmpty(this.txtOOSupportCode.Text);
        }

        private void txtOOSupportCode_EditValueChanged(object sender, EventArgs e)
        {
            // Fetch is enabled only while the support code box has text.
            this.btnFetchSupportCode.Enabled = (sender as TextEdit).Text.Length > 0;
        }

        /// <summary>
        /// FTP and S3 uploads exclude each other; checking one clears the other, and the cleared
        /// box's own handler then finds itself unchecked and changes nothing, so the two handlers
        /// do not loop.
        /// </summary>
        private void chkFTPFile_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkS3Upload.Checked && this.chkFTPFile.Checked)
                this.chkS3Upload.Checked = false; 
        }

        private void chkS3Upload_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFTPFile.Checked && this.chkS3Upload.Checked)
                this.chkFTPFile.Checked = false;
        }

        /// <summary>
        /// Returns a SQL date filter for three history tables and an empty string for every other
        /// table, matching the name in lower case. With the default daysToKeep of 7 the text is
        /// DATEADD(day,-7,GETDATE()), which keeps rows newer than one week before the server's
        /// current time.
        /// </summary>
        public string WhereClause( string tableName, int daysToKeep = 7)
        {
            string res = "";
            switch (tableName.ToLower())
            {
                case "transactions":
                    res = $"WHERE EventDateTime > DATEADD(day,{daysToKeep*-1},GETDATE())";
                    break;
                case "alarms":
                    res = $"WHERE DBDateTime > DATEADD(day,{daysToKeep * -1},GETDATE())";
                    break;
                case "audits":
                    res = $"WHERE AuditDateTime > DATEADD(day,{daysToKeep * -1},GETDATE())";
                    break;
            }
            return res;
        }
    }
}
