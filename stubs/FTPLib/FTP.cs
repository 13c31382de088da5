// Stand-in for the FTPLib client the crash report uses: uploads one file to an FTP server in
// steps, through .NET's own FTP client.
using System;
using System.IO;
using System.Net;

namespace FTPLib
{
    public class FTP
    {
        private const int ChunkSize = 8192;

        private string server;
        private NetworkCredential credentials;
        private FileStream source;
        private Stream target;
        private FtpWebRequest request;

        /// <summary>
        /// Bytes sent of the file being uploaded.
        /// </summary>
        public long BytesTotal { get; private set; }

        /// <summary>
        /// Size of the file being uploaded.
        /// </summary>
        public long FileSize { get; private set; }

        public void Connect(string server, string userName, string password)
        {
            this.server = server;
            credentials = new NetworkCredential(userName, password);
        }

        /// <summary>
        /// Starts sending localFile to the server under remoteName.
        /// </summary>
        public void OpenUpload(string localFile, string remoteName)
        {
            if (server == null)
            {
                throw new InvalidOperationException("Not connected.");
            }
            source = File.OpenRead(localFile);
            FileSize = source.Length;
            BytesTotal = 0;
            request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + server + "/" + remoteName));
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = credentials;
            request.ContentLength = FileSize;
            target = request.GetRequestStream();
        }

        /// <summary>
        /// Sends the next part of the file; returns the number of bytes sent, 0 when done.
        /// </summary>
        public long DoUpload()
        {
            if (source == null)
            {
                return 0;
            }
            byte[] buffer = new byte[ChunkSize];
            int read = source.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                Finish();
                return 0;
            }
            target.Write(buffer, 0, read);
            BytesTotal += read;
            return read;
        }

        public void Disconnect()
        {
            Finish();
            server = null;
            credentials = null;
        }

        private void Finish()
        {
            if (target != null)
            {
                target.Close();
                target = null;
                using (request.GetResponse())
                {
                }
            }
            if (source != null)
            {
                source.Close();
                source = null;
            }
        }
    }
}
