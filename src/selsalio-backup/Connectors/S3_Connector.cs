using Amazon.S3;
using Amazon.S3.Model;

namespace lg_backup.Connectors
{
    internal class S3_Connector
    {
        /// <summary>
        /// Lädt die Datei unter dem angegebenen Schlüssel in den Bucket hoch
        /// </summary>
        public async Task UploadFile(string filePath, string keyName)
        {
            Config config = Utility.ConfigurationManager.GetConfig();

            using AmazonS3Client client = CreateClient(config);
            // Sends the body without aws-chunked signing.
            await client.PutObjectAsync(new PutObjectRequest
            {
                BucketName = config.s3BucketName,
                Key = keyName,
                FilePath = filePath,
                UseChunkEncoding = false
            });

            Console.WriteLine($"Datei '{filePath}' wurde nach '{keyName}' hochgeladen.");
        }

        /// <summary>
        /// Liefert alle Objekte unterhalb des Präfix, bei einem Fehler eine leere Liste
        /// </summary>
        public async Task<List<S3Object>> ListDirectory(string prefix)
        {
            Config config = Utility.ConfigurationManager.GetConfig();
            List<S3Object> files = new List<S3Object>();

            // A missing bucket or an unreachable server also ends here, so the caller gets an
            // empty list rather than an exception.
            try
            {
                using AmazonS3Client client = CreateClient(config);
                // The paginator follows continuation tokens, so prefixes with more than one page
                // of keys are listed completely.
                await foreach (S3Object file in client.Paginators.ListObjectsV2(new ListObjectsV2Request { BucketName = config.s3BucketName, Prefix = prefix }).S3Objects)
                    files.Add(file);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Backups konnten nicht gelesen werden: " + ex.Message);
                // Pages read before the failure are dropped, so the result is either the full
                // listing or nothing.
                files.Clear();
            }

            return files;
        }

        // Die Einstellungen werden bei jedem Aufruf gelesen, damit leere Einstellungen den Start nicht verhindern
        private static AmazonS3Client CreateClient(Config config)
        {
            // Path style puts the bucket in the URL path instead of the host name, as needed for a
            // plain address like the local test server.
            return new AmazonS3Client(config.s3AccessKey, config.s3SecretKey, new AmazonS3Config
            {
                ServiceURL = config.s3ServiceUrl,
                ForcePathStyle = true
            });
        }
    }
}
