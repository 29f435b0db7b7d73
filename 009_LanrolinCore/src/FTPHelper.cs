/*
 * Sends one local file to an FTP server as a single upload. The whole file is read into memory
 * first, then written to the request stream of a binary, passive FtpWebRequest. The class keeps no
 * state, and each call builds its own request.
 */
using System;
using System.IO;
using System.Net;

namespace Lanrolin.Core
{
    public class FTPHelper
    {
        /// <summary>
        /// Uploads the local file fileName to the FTP URI in address, in binary mode over a passive
        /// connection. Any failure comes back as a LanrolinException that carries only the inner
        /// message.
        /// </summary>
        public static void UploadFtpFile(string address, string fileName, string username, string password)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(address));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.UseBinary = true;
                request.UsePassive = true;
                request.KeepAlive = true;
                request.Credentials = new NetworkCredential(username, password);
                // With KeepAlive set, requests that share this group name can reuse the same
                // pooled control connection.
                request.ConnectionGroupName = "group";
                using (FileStream stream = File.OpenRead(fileName))
                {

                    byte[] buffer = new byte[stream.Length];
                    int offset = 0;
                    // Read may return fewer bytes than asked for, so it loops until the buffer is
                    // full. A zero read means the file ended before its reported Length, which
                    // raises EndOfStreamException and so the wrapped error below.
                    while (offset < buffer.Length)
                    {
                        int read = stream.Read(buffer, offset, buffer.Length - offset);
                        if (read <= 0)
                            throw new EndOfStreamException();
                        offset += read;
                    }
                    stream.Close();
                    // The request stream is opened only after the file has been read completely,
                    // so a local read failure never starts a transfer.
                    Stream reqStream = request.GetRequestStream();
                    reqStream.Write(buffer, 0, buffer.Length);
                    reqStream.Flush();
                    reqStream.Close();
                }
            }
            catch (Exception e)
            {
                throw new LanrolinException("FTP Error: " + e.Message, LogFile.MessageType.System);
            }
        }
    }
}
