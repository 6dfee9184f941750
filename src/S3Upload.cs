namespace ElvoLix
{
    using System;
    using System.Configuration;
    using System.Threading.Tasks;
    using Amazon.Runtime;
    using Amazon.S3;
    using Amazon.S3.Model;

    /// <summary>
    /// Uploads a file to the S3 bucket named in appSettings (S3ServiceUrl, S3Bucket, S3AccessKey, S3SecretKey).
    /// </summary>
    public class S3Upload
    {
        public Func<string, int, int, Task> onProgress;

        public string ErrorMessage { get; private set; }

        public async Task<bool> UploadFile(string localFile, string remotePath)
        {
            var settings = ConfigurationManager.AppSettings;
            var config = new AmazonS3Config { ServiceURL = settings["S3ServiceUrl"], ForcePathStyle = true };
            try
            {
                using (var client = new AmazonS3Client(new BasicAWSCredentials(settings["S3AccessKey"], settings["S3SecretKey"]), config))
                {
                    // A plain signed PUT: the body is not sent in signed chunks, which not every S3 endpoint takes.
                    var request = new PutObjectRequest { BucketName = settings["S3Bucket"], Key = remotePath, FilePath = localFile, UseChunkEncoding = false };
                    request.StreamTransferProgress += (s, e) => this.onProgress?.Invoke("", e.PercentDone, -1);
                    await client.PutObjectAsync(request);
                }

                return true;
            }
            catch (Exception ex)
            {
                this.ErrorMessage = "S3 upload failed: " + ex.Message;
                return false;
            }
        }
    }
}
