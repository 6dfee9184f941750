/*
 * Tests cover the extraction of chosen tables into a zip of SQL insert scripts. They do it either
 * through the wizard, which the Ui helpers run on their own message-loop thread, or by building a
 * DataExtractor directly and awaiting StartExtracting into a fresh temp folder. Results are read
 * back by opening the folder's single zip and comparing its scripts by file name, or through
 * ErrorMessage and the texts passed to onProgress. The upload tests read server locations and
 * credentials from the app settings and download the uploaded zip to compare its bytes with the
 * local copy.
 */
namespace ElvoLix.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using DevExpress.XtraEditors;
    using dnaFusion;
    using Xunit;

    public class ExtractTests
    {
        [Fact]
        public void WizardExtractsTheChosenTablesIntoATimestampedZip()
        {
            // A fresh folder per test, so that Scripts, which asserts the folder holds exactly one
            // file, sees only this run's zip.
            var folder = Ui.NewFolder();
            // A culture that writes decimals with a comma and times with dots: the script stays plain SQL.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("fi-FI");
            // The finally sets the default culture back to null so that later tests in the same
            // process are not formatted as Finnish.
            try
            {
                // Ui.Run blocks until the script ends, rethrows its failures and gives up after
                // two minutes.
                Ui.Run(async form =>
                {
                    (await form.ToSelection()).Select("alarms", "AllTypes");
                    form.Press("btnNext");
                    // Finish stays disabled on the output page until an extraction has run.
                    Assert.False(form.Find<System.Windows.Forms.Button>("btnFinish").Enabled);
                    form.Find<ButtonEdit>("btnEditOutputFolder").Text = folder;
                    var ftp = form.Find<CheckEdit>("chkFTPFile");
                    var s3 = form.Find<CheckEdit>("chkS3Upload");
                    // FTP upload is checked by default, and checking S3 unchecks it, so the two
                    // upload choices exclude each other; S3 is then cleared so the run stays
                    // local.
                    Assert.True(ftp.Checked);
                    s3.Checked = true;
                    Assert.False(ftp.Checked);
                    s3.Checked = false;

                    form.Press("btnExtract");
                    // The current page's AllowFinish marks the end of the extraction; Until polls
                    // every 50 ms for up to 300 tries, about fifteen seconds.
                    await Ui.Until(() => form.Page().AllowFinish, "the extraction");
                    Assert.Equal(100, form.Find<ProgressBarControl>("progBarOverall").Position);
                    // The final progress message names the output folder, which shows the zip has
                    // been written before Finish is pressed.
                    await Ui.Until(() => form.Find<LabelControl>("lblTableProgress").Text.StartsWith("Successfully saved " + folder), "the last progress message");
                    form.Press("btnFinish");
                    await Ui.Until(() => form.IsDisposed, "the wizard to close");
                });
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
            }

            // Scripts also checks that the zip's name is ELVOLIX followed by fourteen digits, the
            // timestamp the test's name refers to.
            var scripts = Ui.Scripts(folder);
            Assert.Equal(new[] { "alarms.sql", "AllTypes.sql" }, scripts.Keys.OrderBy(k => k));
            // Text values are written as N'...' Unicode literals.
            Assert.Contains("N'Door forced open'", scripts["alarms.sql"]);
            // The alarms row that the table's default seven-day filter excludes must not reach the
            // script.
            Assert.DoesNotContain("Old alarm", scripts["alarms.sql"]);
            const string columns = "INSERT INTO [dbo].[AllTypes] ([Id], [Quantity], [SmallValue], [TinyValue], [Name], [Code], [Notes], [Created], [Changed], [Started], [Label], [Flag], [Memo], [Active], [Amount], [Big], [RowGuid], [Data], [Ratio], [Weight], [Price], [Rate], [Due], [Opens])";
            // With identities included, the rows sit between IDENTITY_INSERT ON and OFF. The quote
            // in O'Brien is doubled, binary is written as a 0x literal, and every null column
            // becomes Null. Under fi-FI the decimals still use dots and the times use colons, so
            // the formatting ignores the thread culture.
            Assert.Equal(
                "SET IDENTITY_INSERT [dbo].[AllTypes] ON;\r\n\r\n" +
                columns + Environment.NewLine +
                " VALUES(1, 42, 7, 200, N'O''Brien', N'AB12', N'long note', '2024-03-01 10:20:30', '2024-03-02 11:00:00', '2024-03-03 12:00:00', 'plain', 'Y', 'memo text', 1, 1234.50, 9000000000, N'0f8fad5b-d9cb-469f-a165-70867728950e', 0xDEADBEEF, 2.5, 1.25, 12.5000, 3.1416, '2024-03-04 00:00:00', '08:30:15.5000000');\r\n \r\n" +
                columns + Environment.NewLine +
                " VALUES(2, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null, Null);\r\n \r\n" +
                "SET IDENTITY_INSERT [dbo].[AllTypes] OFF;\r\n\r\n", scripts["AllTypes.sql"]);
        }

        [Fact]
        public void AnExtractionErrorShowsInAMessageBox()
        {
            // An output folder that does not exist makes the save fail. FTP is unchecked so that
            // no upload is attempted after it.
            Ui.Run(async form =>
            {
                (await form.ToSelection()).Select("AllTypes");
                form.Press("btnNext");
                form.Find<ButtonEdit>("btnEditOutputFolder").Text = Path.Combine(Ui.NewFolder(), "missing");
                form.Find<CheckEdit>("chkFTPFile").Checked = false;
                form.Press("btnExtract");
                // The error reaches the user in a message box titled Extraction Error, and the
                // page still allows Finish afterwards.
                Assert.StartsWith("Error occured: ", await Ui.Message("Extraction Error"));
                Assert.True(form.Page().AllowFinish);
            });
        }

        [Fact]
        public async Task AQueryErrorEndsTheExtractionWithAnErrorAndNoZip()
        {
            var folder = Ui.NewFolder();
            // A filter on a column the table lacks makes the query itself fail.
            var extractor = Extractor(new ElvoLixTableInfo { TableName = "alarms", WhereClause = "WHERE NoSuchColumn = 1" });
            // StartExtracting returns normally on a failed query; the failure is reported only
            // through ErrorMessage.
            await extractor.StartExtracting(folder);

            Assert.StartsWith("Error occured: ", extractor.ErrorMessage);
            // A failed extraction leaves no zip behind.
            Assert.Empty(Directory.GetFiles(folder, "*.zip"));
        }

        [Fact]
        public async Task WithoutIdentityTheIdentityColumnIsLeftOutAndATableWithNoRowsGetsNoScript()
        {
            var folder = Ui.NewFolder();
            // The alarms filter asks for future rows, so that table matches nothing and gets no
            // script, leaving AllTypes as the only entry.
            var extractor = Extractor(new ElvoLixTableInfo { TableName = "AllTypes" }, new ElvoLixTableInfo { TableName = "alarms", WhereClause = "WHERE DBDateTime > GETDATE()" });
            // With IncludeIdent off, the Id identity column is dropped from both the column list
            // and the values, so the first value becomes 42 instead of 1.
            extractor.IncludeIdent = false;
            await extractor.StartExtracting(folder);

            Assert.Null(extractor.ErrorMessage);
            var script = Assert.Single(Ui.Scripts(folder)).Value;
            Assert.DoesNotContain("IDENTITY_INSERT", script);
            Assert.StartsWith("INSERT INTO [dbo].[AllTypes] ([Quantity], [SmallValue],", script);
            Assert.Contains(" VALUES(42, 7, 200, N'O''Brien',", script);
        }

        [Fact]
        public async Task FtpUploadPutsTheZipOnTheFtpSite()
        {
            // Checks the upload message and then fetches the file from the FTP URL with the
            // configured user, expecting the same bytes as the zip left in the folder.
            var (zip, message) = await ExtractAndUpload(ftp: true);
            Assert.StartsWith(Path.GetFileName(zip) + " successfully uploaded to FTP site", message);
            var client = new WebClient { Credentials = new NetworkCredential(ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]) };
            Assert.Equal(File.ReadAllBytes(zip), client.DownloadData(ConfigurationManager.AppSettings["FtpUrl"] + Path.GetFileName(zip)));
        }

        [Fact]
        public async Task S3UploadPutsTheZipInTheBucket()
        {
            // The S3 copy is read back without credentials from the configured bucket URL plus the
            // uploads path.
            var (zip, message) = await ExtractAndUpload(ftp: false);
            Assert.Equal(Path.GetFileName(zip) + " successfully uploaded to DRATERIA S3 site.", message);
            var bucket = ConfigurationManager.AppSettings["SupportCodeUrl"];
            Assert.Equal(File.ReadAllBytes(zip), new WebClient().DownloadData(bucket + "Tools/ELVOLIX/Uploads/" + Path.GetFileName(zip)));
        }

        /// <summary>Extracts AllTypes into a uniquely named zip with FTP or S3 upload on; gives the zip and the last progress message.</summary>
        private static async Task<(string Zip, string Message)> ExtractAndUpload(bool ftp)
        {
            var folder = Ui.NewFolder();
            // A unique zip name keeps uploads from separate runs from overwriting each other.
            var name = Guid.NewGuid().ToString("N") + ".zip";
            var messages = new List<string>();
            var extractor = Extractor(new ElvoLixTableInfo { TableName = "AllTypes" });
            extractor.FtpUpload = ftp;
            extractor.S3Upload = !ftp;
            extractor.ZipName = name;
            // Collects every progress text; the last one is the upload's result message.
            extractor.onProgress = (text, table, overall) => { messages.Add(text); return Task.CompletedTask; };
            await extractor.StartExtracting(folder);
            return (Path.Combine(folder, name), messages.Last());
        }

        /// <summary>A DataExtractor set up as BtnExtract_Click sets it up, with FTP and S3 off and a blank zip name.</summary>
        private static DataExtractor Extractor(params ElvoLixTableInfo[] tables)
        {
            // Connects with the instance and database names dbHelper returns for NPowerDNAH, as
            // the elvolix user; TableNames receives a list copy of the params array.
            return new DataExtractor(dbHelper.DNASqlInstanceName("NPowerDNAH"), dbHelper.DNASqlDatabaseName("NPowerDNAH"), null, "elvolix", "elvolix")
            {
                FtpUpload = false,
                S3Upload = false,
                IncludeIdent = true,
                TableNames = tables.ToList(),
                ZipName = "",
            };
        }
    }
}
