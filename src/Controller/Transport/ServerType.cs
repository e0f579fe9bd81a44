/*
 * Upload server kinds: FTP, SFTP, FTPS, Medap or Azure, numbered 0 to 4.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    public enum ServerType
    {
        ServerFtp,
        ServerSftp,
        ServerFtps,
        ServerMedap,
        ServerAzure
    }
}
