/*
 * Describes an SFTP upload server as a storage server that reports the scheme sftp and passes 22
 * to its base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// An SFTP server (scheme sftp).
    /// </summary>
    [DataContract(IsReference = true)]
    public class SftpStorage : AbstractStorageServer
    {
        public SftpStorage(Uri uri) : base(uri, 22)
        {
            // Set here because SFTP always runs over SSH; FtpServer leaves this unset.
            IsEncrypted = true;
        }

        protected override string Scheme => "sftp";
    }
}
