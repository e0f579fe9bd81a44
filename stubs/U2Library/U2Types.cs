// Stand-in for the logger maker's device library (U2Library): result codes, status and event arguments.
using System;

namespace DE.Velmerix.Library.U2Library
{
    /// <summary>
    /// Result of a device call.
    /// </summary>
    public enum U2Result
    {
        RES_NO_ERROR = 0,
        RES_ERR_NO_DEVICE,
        RES_ERR_NOT_CONNECTED,
        RES_ERR_FILE_OPEN,
        RES_ERR_FILE_FORMAT,
        RES_ERR_WRONG_DEVICE,
        RES_ERR_RECORDING_ALREADY_STOPPED,
        RES_ERR_SECURE_KEY_ALREADY_SET,
        RES_ERR_ACCESS_DENIED,
        RES_ERR_ABORTED
    }

    /// <summary>
    /// Access state of a connected device: protected when it holds an AES key, denied when the
    /// key given at connection was not that key.
    /// </summary>
    public class U2DeviceStatus : IDisposable
    {
        public bool AccessProtected { get; internal set; }
        public bool AccessDenied { get; internal set; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Progress of a device operation; clearing <see cref="Continue"/> stops it.
    /// </summary>
    public class U2ProgressEventArgs : EventArgs
    {
        public uint CurrentProgress { get; internal set; }
        public uint MaxProgress { get; internal set; }
        public bool Continue { get; set; } = true;
    }

    /// <summary>
    /// The device asks for the AES key and IV of a protected logger.
    /// </summary>
    public class U3GetAesKeyAndIVEventArgs : EventArgs
    {
        /// <summary>
        /// Serial number of the asking logger.
        /// </summary>
        public string SerialNo { get; internal set; }

        public bool Continue { get; set; } = true;
        public byte[] Key { get; set; }
        public byte[] IV { get; set; }
    }

    /// <summary>
    /// The device asks where to write a file it reads out.
    /// </summary>
    public class U2GenerateOutputFileNameEventArgs : EventArgs
    {
        public string OutputFileName { get; set; }
    }
}
