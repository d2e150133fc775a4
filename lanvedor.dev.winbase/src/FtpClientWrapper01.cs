/*
 * Downloads FTP files into local temp files and deletes them on Dispose. Each DownloadFile call
 * builds an ftp URI from the stored host and port plus the remote path. It fetches the file in
 * binary passive mode and copies the response into a fresh temp file, then returns that path.
 * Callers must finish with returned paths before disposing the wrapper.
 */
using System.Net;

namespace lanvedor.dev.winbase
{
    public class FtpClientWrapper01 : IDisposable
    {
        private readonly string host;
        private readonly int port;
        private readonly NetworkCredential credential;
        /// <summary>
        /// Every temp path is recorded before its file is written, so Dispose also removes a file
        /// whose copy failed partway.
        /// </summary>
        private readonly List<string> tempFiles = new List<string>();

        public FtpClientWrapper01(string host, int port, string user, string password)
        {
            this.host = host;
            this.port = port;
            this.credential = new NetworkCredential(user, password);
        }

        public string DownloadFile(string remotePath)
        {
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", host, port, remotePath).Uri);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = credential;
            request.UseBinary = true;
            request.UsePassive = true;
            // KeepAlive false closes the connection after each request, so downloads do not share
            // one session.
            request.KeepAlive = false;

            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                var localPath = Path.GetTempFileName();
                tempFiles.Add(localPath);
                using (var file = File.Create(localPath))
                {
                    stream.CopyTo(file);
                }
                return localPath;
            }
        }

        public void Dispose()
        {
            foreach (var file in tempFiles)
            {
                File.Delete(file);
            }
            // Clearing the list keeps a second Dispose call from deleting the same paths again.
            tempFiles.Clear();
        }
    }
}
