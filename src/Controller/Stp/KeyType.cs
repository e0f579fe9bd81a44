/*
 * Internal kinds of key material: root certificate, server certificate, private key, numbered 0 to
 * 2.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    internal enum KeyType
    {
        RootCertificate = 0,
        ServerCertificate = 1,
        PrivateKey = 2
    }
}
