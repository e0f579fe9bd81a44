/*
 * Describes an FTP upload server as a serializable storage server that reports the scheme ftp and
 * passes 21 to its base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// An FTP server (scheme ftp).
    /// </summary>
    [DataContract(IsReference = true)]
    public class FtpServer : AbstractStorageServer
    {
        public FtpServer(Uri uri) : base(uri, 21)
        {
        }

        protected override string Scheme => "ftp";
    }
}
