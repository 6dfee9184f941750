using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.SqlTypes;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DatabaseSchemaReader;
using DatabaseSchemaReader.DataSchema;
using ICSharpCode.SharpZipLib.Zip;

namespace ElvoLix
{
    public class DataExtractor
    {
        public Func<string,int,int,Task> onProgress;
        public SynchronizationContext SyncContext;

        private readonly string _dbConn;
        private string _outputFileName;
        private string _outputFolder;
        private string _zipName;
        private readonly bool _deleteSQLFiles = true;
        private readonly bool _dateStampFileName;
        private readonly bool _useGoBreak = true;
        private bool _includeIdent = true;
        private bool _ftpUpload;
        private bool _s3Upload;
        private bool _usePassiveFTP = true;
        private string _selectedOutputName = "";
        private int _goCountBreak = 50;
        private List<ElvoLixTableInfo> _tableNames;

        public DataExtractor(string sqlInstance, string dbName, SynchronizationContext synchronizationContext, string userName = "", string passWord = "")
        {
            var bld = new SqlConnectionStringBuilder();
            bld.ConnectTimeout = 300;

            if (!string.IsNullOrEmpty(userName))
            {
                bld.UserID = userName;
                if (!string.IsNullOrEmpty(passWord))
                {
                    bld.Password = passWord;
                }
            }
            else
            {
                bld.IntegratedSecurity = true;
            }
            bld.InitialCatalog = dbName;
            bld.DataSource = sqlInstance;

             _dbConn = bld.ToString();
        }

        public string ZipName
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _zipName = "ELVOLIX";
                    var oolic = new OOLogs.OOLicenseInfo("");
                    if (oolic.IsValid)
                    {
                        if (!string.IsNullOrEmpty(oolic.USID))
                        {
                            _zipName += "_" + oolic.USID + "_";
                        }
                        else
                        {
                            _zipName += "_" + oolic.SoftKey + "_";
                        }
                    }
                    _zipName += $"{DateTime.Now:yyyyMMddHHmmss}.zip";
                }
                else
                {
                    if (!Path.HasExtension(value))
                        _zipName = Path.ChangeExtension(value, ".zip");
                    else
                    {
                        _zipName = value;
                    }
                }
            }
        }

        public bool IncludeIdent { set { _includeIdent = value; } }

        public bool FtpUpload { set
        {
            _ftpUpload = value;
        } }

        public bool S3Upload { set
        {
            _s3Upload = value;
        } }

        public List<ElvoLixTableInfo> TableNames { set => _tableNames = value; }

        public string ErrorMessage { get; set; }

        public async Task StartExtracting(string outputFolder = "")
        {
            try
            {
                var sw = new Stopwatch();
                sw.Start();
                int fileCount = 0;
                _outputFolder = outputFolder;
                foreach (var tableName in _tableNames)
                {
                        int goCnt;
                        var columns = ReadColumns(tableName.TableName);
                        var selStmt = SelectStmt(columns, tableName.WhereClause);
                        var sqlInsert = InsertStmt(columns);
             
                        
                        if (string.IsNullOrEmpty(_selectedOutputName))
                        {
                            if (_dateStampFileName)
                            {
                                _outputFileName = $"{tableName}_{DateTime.Now:YYYYMMdd_hhmmss}.sql";
                            }
                            else
                            {
                                _outputFileName = $"{tableName}.sql";
                            }
                        }
                        else
                        {
                            _outputFileName = _selectedOutputName;
                            if (!Path.HasExtension(_outputFileName))
                            {
                                _outputFileName = Path.ChangeExtension(_outputFileName, ".sql");
                            }
                        }

                        if (!string.IsNullOrEmpty(outputFolder))
                        {
                            _outputFileName = Path.Combine(outputFolder, _outputFileName);
                        }

                        int exportCnt = 0;

                        using (StreamWriter fs = System.IO.File.Exists(_outputFileName) ? System.IO.File.AppendText(_outputFileName) : System.IO.File.CreateText(_outputFileName))
                        {
                            goCnt = 1;
                            if (!string.IsNullOrEmpty(_selectedOutputName))
                            {
                                if (fileCount > 0)
                                {
                                    fs.Write("-- ======================================================\r\n");
                                    fs.Write($"-- Data for Table {tableName}\r\n");
                                    fs.Write("-- ======================================================\r\n");
                                }
                            }
                            if (_includeIdent)
                            {
                                if (HasIdentityColumn(columns))
                                {
                                    if (columns.Any())
                                    {
                                        var c = columns.First();
                                        fs.Write($"SET IDENTITY_INSERT [{c.Value.SchemaOwner}].[{c.Value.TableName}] ON;\r\n\r\n");
                                    }
                                }
                            }

                            if (onProgress != null)
                            {
                                var percent = (int)(((double)fileCount / _tableNames.Count) * 100L);
                                await onProgress(tableName.TableName, 0, percent);
                            }

                            await ExtractData(tableName.TableName, columns, selStmt, (s) =>
                            {
                                fs.Write(sqlInsert + " VALUES(" + s + ");\r\n" + ((goCnt > 0 && goCnt % _goCountBreak == 0 && _useGoBreak) ? "GO" : "") + " \r\n");
                                goCnt++;
                                exportCnt++;
                            });
                            if (_includeIdent)
                            {
                                if (HasIdentityColumn(columns))
                                {
                                    if (columns.Any())
                                    {
                                        var c = columns.First();
                                        fs.Write($"SET IDENTITY_INSERT [{c.Value.SchemaOwner}].[{c.Value.TableName}] OFF;\r\n\r\n");
                                    }
                                }
                            }

                            fs.Close();
                            fileCount++;
                            if (onProgress != null)
                            {
                                var percent = (int)(((double)fileCount / _tableNames.Count) * 100L);
                                await onProgress(tableName.TableName, 100, percent);
                            }
                        }

                        if (!string.IsNullOrEmpty(_zipName) )
                        {
                            if (exportCnt > 0 )
                            {
                                if (onProgress != null)
                                {
                                    await onProgress($"Adding {tableName} to zip", -1, -1);
                                }

                                var fqZipName = Path.Combine(outputFolder, _zipName);
                                CompressFile(fqZipName, _outputFileName);
                            }
                        }

                        if (string.IsNullOrEmpty(_selectedOutputName))
                        {
                            if (_deleteSQLFiles || exportCnt == 0)
                            {
                                System.IO.File.Delete(_outputFileName);
                            }
                        }
                }

                var fullZipName = Path.Combine(outputFolder, _zipName);
                if (!string.IsNullOrEmpty(_zipName))
                {
                    if (System.IO.File.Exists(fullZipName)) 
                    {
                        if (_ftpUpload)
                        {
                            if (onProgress != null)
                            {
                                await onProgress("Uploading " + _zipName + " to DRATERIA FTP Site...", 0, -1);
                            }
                            var ftpUp = new FtpUpload();
                            ftpUp.onProgress = onProgress;

                            var sm = "";
                            if (ftpUp.UploadToOO(fullZipName, _usePassiveFTP))
                            {
                                sm = ftpUp.StatusMessage;
                            }
                            else
                            {
                                sm = ftpUp.ErrorMessage;
                            }
                            if (onProgress != null)
                            {
                                await onProgress(sm, 100, -1);
                            }

                            ftpUp.onProgress = null;
                        }

                        if (_s3Upload)
                        {
                            if (onProgress != null)
                            {
                                await onProgress("Uploading " + _zipName + " to DRATERIA S3 Site...", 0, -1);
                            }

                            var s3uploader = new S3Upload();
                            s3uploader.onProgress = onProgress;

                            var msg = "";
                            var s3Path = "Tools/ELVOLIX/Uploads/" + Path.GetFileName(_zipName);
                            if (await s3uploader.UploadFile(fullZipName, s3Path))
                            {
                                msg = Path.GetFileName(_zipName) + " successfully uploaded to DRATERIA S3 site.";
                            }
                            else
                            {
                                msg = s3uploader.ErrorMessage;
                            }

                            if (onProgress != null)
                            {
                                await onProgress(msg, 100, -1);
                            }

                        }
                    }
                }

                if (!_s3Upload && !_ftpUpload)
                {
                    if (onProgress != null)
                    {
                        await onProgress("Successfully saved " + fullZipName, 100, -1);
                    }
                }

                sw.Stop();
                Console.WriteLine(String.Format("Elapsed: {0}", sw.Elapsed));
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error occured: " + ex.Message;
                Console.WriteLine(ErrorMessage);
            }
        }

        private string FormatFileName(string fileName)
        {
            var fn = fileName;

            var curPos = fn.IndexOf("%", StringComparison.Ordinal); 
            if (curPos > 0)
            {
                var endPos = fn.IndexOf("%", curPos + 1, StringComparison.Ordinal);

                fn = string.Format("{0}{1:" + fn.Substring(curPos + 1, endPos - curPos - 1) + "}" + "{2}", fn.Substring(0, curPos), DateTime.Now, fn.Substring(endPos + 1));
            }

            return fn;
        }

        
        private bool HasIdentityColumn( Dictionary<string, DatabaseColumn> cols)
        {
            return (cols.Values.Count(c => c.IsAutoNumber) > 0);
        }

        private string InsertStmt(Dictionary<string, DatabaseColumn> cols, bool expand = false)
        {
            var sb = new StringBuilder();

            if (cols != null && cols.Count > 0)
            {
                var ndx = 0;
                foreach (var column in cols)
                {
                    if (column.Value.IsAutoNumber && _includeIdent == false)
                    {
                        // skip
                    }
                    else
                    {
                        if (ndx++ > 0)
                            sb.Append(", ");
                        else
                            {
                                sb.AppendFormat("INSERT INTO [{0}].[{1}] (", column.Value.SchemaOwner, column.Value.TableName);
                            }

                        sb.Append("[" + column.Value.Name + "]");
                    }
                }

                sb.AppendLine(")");
            }

            return sb.ToString();
        }

        private async Task ExtractData(string TableName, Dictionary<string, DatabaseColumn> cols, string SelectStmt, Action<string> processStmt = null)
        {
            var sb = new StringBuilder();

            using (var connection = new SqlConnection(_dbConn))
            {
                connection.Open();
                try
                {
                    var countStmt = $"SELECT COUNT(*) FROM [{cols.First().Value.SchemaOwner}].[{TableName?.Replace("]", "]]")}]";
                    var RecordCnt = 0;
                    using (var cmd = new SqlCommand(countStmt, connection))
                    {
                        RecordCnt = (int)cmd.ExecuteScalar();
                    }

                    using (var cmd = new SqlCommand(SelectStmt, connection))
                    {
                        using (var cmdr = cmd.ExecuteReader())
                        {
                            var rowNdx = 0;
                            while (await cmdr.ReadAsync())
                            {
                                var ndx = 0;
                                foreach (var c in cols)
                                {
                                    if (c.Value.IsAutoNumber && _includeIdent == false )
                                    {
                                        // skip
                                    }
                                    else
                                    {
                                        var field = "";
                                        var o = cmdr.GetOrdinal(c.Value.Name);

                                        var isDBNULL = cmdr.IsDBNull(o);

                                        switch (c.Value.DbDataType)
                                        {
                                            case "smallint":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetInt16(o).ToString();
                                                }
                                                break;

                                            case "int":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetInt32(o).ToString();
                                                }
                                                break;

                                            case "tinyint":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetByte(o).ToString();
                                                }
                                                break;

                                            case "nvarchar":
                                            case "nchar":
                                            case "ntext":
                                                {
                                                    field = isDBNULL ? "Null" : $"N'{EscapeString(cmdr.GetString(o))}'";
                                                }
                                                break;

                                            case "date":
                                            case "datetime":
                                            case "datetime2":
                                            case "smalldatetime":
                                                {
                                                    field = isDBNULL ? "Null" : $"'{cmdr.GetDateTime(o).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)}'";
                                                }
                                                break;

                                            case "time":
                                                {
                                                    field = isDBNULL ? "Null" : $"'{cmdr.GetTimeSpan(o)}'";
                                                }
                                                break;

                                            case "varchar":
                                            case "char":
                                            case "text":
                                                {
                                                    field = isDBNULL ? "Null" : $"'{EscapeString(cmdr.GetString(o))}'";
                                                }
                                                break;

                                            case "bit":
                                                {
                                                    if (isDBNULL)
                                                    {
                                                        field = "Null";
                                                    }
                                                    else
                                                    {
                                                        field = cmdr.GetBoolean(o) ? "1" : "0";
                                                    }
                                                }
                                                break;

                                            case "numeric":
                                            case "decimal":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetSqlDecimal(o).ToString();
                                                }
                                                break;

                                            case "money":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetDecimal(o).ToString(CultureInfo.InvariantCulture);
                                                }
                                                break;

                                            case "bigint":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetInt64(o).ToString();
                                                }
                                                break;

                                            case "uniqueidentifier":
                                                {
                                                    field = isDBNULL ? "Null" : $"N'{cmdr.GetGuid(o)}'";
                                                }
                                                break;

                                            case "varbinary":
                                                {
                                                    field = isDBNULL ? "Null" : VarBinaryToHexString(cmdr, o);
                                                }
                                                break;

                                            case "float":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetDouble(o).ToString(CultureInfo.InvariantCulture);
                                                }
                                                break;

                                            case "real":
                                                {
                                                    field = isDBNULL ? "Null" : cmdr.GetSqlSingle(o).Value.ToString(CultureInfo.InvariantCulture);
                                                }
                                                break;
                                        }

                                        if (ndx++ > 0)
                                        {
                                            sb.Append(", ");
                                        }

                                        sb.Append(field);
                                    }
                                }

                                if (processStmt != null)
                                {
                                    processStmt(sb.ToString());
                                }
                                sb.Clear();
                                rowNdx++;
                                if (onProgress != null)
                                {
                                    var percent = (int)(((double)rowNdx / RecordCnt) * 100L);
                                    await onProgress("", percent, -1);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: {0}", ex.Message);
                    throw;
                }
            }

        }

        private static string VarBinaryToHexString(SqlDataReader reader, int ordinal)
        {
            var sb = new StringBuilder("0x");
            var blobSize = reader.GetBytes(ordinal, 0, null, 0, Int32.MaxValue);
            if (blobSize > 0)
            {
                var blob = new byte[blobSize];
                reader.GetBytes(ordinal, 0, blob, 0, (int)blobSize);
                sb.Append(BitConverter.ToString(blob).Replace("-", ""));
            }
            return sb.ToString();
        }

        private string EscapeString(string s)
        {
            return s.Replace("\'", "\'\'");
        }

        private string SelectStmt(Dictionary<string, DatabaseColumn> cols, string WhereStmt, bool expand = false)
        {
            var sb = new StringBuilder();

            if (cols != null && cols.Count > 0)
            {
                var owner = "";
                var table = "";

                sb.Append("SELECT ");
                var ndx = 0;
                foreach (var column in cols)
                {
                    if (column.Value.IsAutoNumber && _includeIdent == false)
                    {
                        // skip
                    }
                    else
                    {
                        if (ndx++ > 0)
                            sb.Append(", ");
                        else
                        {
                            owner = column.Value.SchemaOwner;
                            table = column.Value.TableName;
                        }

                        sb.AppendFormat("[" + column.Value.Name + "]");
                    }
                }
                sb.AppendFormat("\r\nFROM [{0}].[{1}]\r\n", owner, table);
                if (!string.IsNullOrEmpty(WhereStmt))
                {
                    var wh = WhereStmt.TrimStart().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase) ? "" : "WHERE";
                    sb.Append(" " + wh + " " + WhereStmt + "\r\n");
                }
            }
            return sb.ToString();
        }

        private Dictionary<string, DatabaseColumn> ReadColumns(string tableName)
        {
            var dbReader = new DatabaseReader(_dbConn, "System.Data.SqlClient");

            var table = dbReader.Table(tableName);
            var result = new Dictionary<string, DatabaseColumn>();

            table.Columns.ForEach(c =>
            {
                result.Add(c.Name, c);

            });

            return result;
        }

        private void CompressFile(string zipFileName, string fileName)
        {
            ZipFile zipFile = System.IO.File.Exists(zipFileName)
                ? new ZipFile(zipFileName)
                : ZipFile.Create(zipFileName);

            zipFile.BeginUpdate();

            zipFile.Add(fileName, Path.GetFileName(fileName));

            zipFile.CommitUpdate();
            zipFile.Close();
        }
    }
}
