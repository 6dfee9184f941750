namespace ElvoLix
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Uploads a file to the FTP site named in appSettings (FtpUrl, FtpUser, FtpPassword).
    /// </summary>
    public class FtpUpload
    {
        public Func<string, int, int, Task> onProgress;

        public string StatusMessage { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Returns false with ErrorMessage set on any failure, or true with StatusMessage set once
        /// the server answers. Neither message is cleared between calls.
        /// </summary>
        public bool UploadToOO(string file, bool passive)
        {
            try
            {
                // Without a trailing slash on FtpUrl, its last segment is replaced: a base ending
                // /in gives /a.txt, while one ending /in/ gives /in/a.txt.
                var request = (FtpWebRequest)WebRequest.Create(new Uri(new Uri(ConfigurationManager.AppSettings["FtpUrl"]), Path.GetFileName(file)));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]);
                request.UsePassive = passive;
                request.UseBinary = true;

                using (var source = File.OpenRead(file))
                using (var target = request.GetRequestStream())
                {
                    var buffer = new byte[32768];
                    long sent = 0;
                    int read;
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        target.Write(buffer, 0, read);
                        sent += read;
                        // The multiplication is done as a long before dividing, so 16384 of 65536
                        // bytes gives 25. Wait makes each callback finish before the next chunk is
                        // sent.
                        this.onProgress?.Invoke("", (int)(sent * 100 / Math.Max(1, source.Length)), -1).Wait();
                    }
                }

                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    this.StatusMessage = Path.GetFileName(file) + " successfully uploaded to FTP site: " + response.StatusDescription;
                }

                return true;
            }
            catch (Exception ex)
            {
                this.ErrorMessage = "FTP upload failed: " + ex.Message;
                return false;
            }
        }
    }
}
