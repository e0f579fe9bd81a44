// Stand-in for the logger maker's device library (U2Library): talks to a simulated logger (stubs/SimLogger).
using System;
using System.IO;
using System.Linq;
using SimLogger;

namespace DE.Velmerix.Library.U2Library
{
    /// <summary>
    /// A connection to a data logger on a serial port, here the simulated logger of that port.
    /// Files the logger receives land in its card folder: the measurement configuration as
    /// MEASURE.CFG, the transport configuration as TRANSPORT.CFG, the firmware as FIRMWARE.VFW.
    /// </summary>
    public class U2Device : IDisposable
    {
        public const string MeasurementConfigFile = "MEASURE.CFG";
        public const string TransportConfigFile = "TRANSPORT.CFG";
        public const string FirmwareFile = "FIRMWARE.VFW";

        private SimulatedLogger device;
        private bool keyAccepted;

        public event EventHandler<U2ProgressEventArgs> ProgressEvent;
        public event EventHandler<U3GetAesKeyAndIVEventArgs> GetKeyAndIVEvent;
        public event EventHandler<U2GenerateOutputFileNameEventArgs> ConfigFileNameEvent;

        #region Connection

        /// <summary>
        /// Connects to the logger on the port ("\\.\COM3"). A logger holding an AES key asks for
        /// it through <see cref="GetKeyAndIVEvent"/>.
        /// </summary>
        public U2Result Connect(string port, uint writeTimeout, uint readTimeout)
        {
            device = SimulatedLogger.Open(port);
            if (device == null)
                return U2Result.RES_ERR_NO_DEVICE;
            keyAccepted = device.AesKey == null;
            if (!keyAccepted)
            {
                U3GetAesKeyAndIVEventArgs args = new U3GetAesKeyAndIVEventArgs { SerialNo = device.SerialNo };
                GetKeyAndIVEvent?.Invoke(this, args);
                keyAccepted = args.Continue && args.Key != null && args.IV != null
                    && args.Key.SequenceEqual(device.AesKey) && args.IV.SequenceEqual(device.AesIV);
            }
            return U2Result.RES_NO_ERROR;
        }

        public U2Result SetResponseTime(uint milliseconds)
        {
            return device == null ? U2Result.RES_ERR_NOT_CONNECTED : U2Result.RES_NO_ERROR;
        }

        public U2Result ReadStatus(U2DeviceStatus status)
        {
            if (device == null)
                return U2Result.RES_ERR_NOT_CONNECTED;
            status.AccessProtected = device.AesKey != null;
            status.AccessDenied = !keyAccepted;
            return U2Result.RES_NO_ERROR;
        }

        public void Disconnect(bool reset)
        {
            device = null;
        }

        public void Dispose()
        {
            Disconnect(false);
        }

        #endregion

        #region Operations

        /// <summary>
        /// Installs the AES key; a logger that holds one already refuses.
        /// </summary>
        public U2Result SetAesKey(byte[] key, byte[] iv)
        {
            return Change(d =>
            {
                if (d.AesKey != null)
                    return U2Result.RES_ERR_SECURE_KEY_ALREADY_SET;
                d.AesKey = key;
                d.AesIV = iv;
                return U2Result.RES_NO_ERROR;
            });
        }

        public U2Result StartMeasurement()
        {
            return Change(d =>
            {
                d.Measuring = true;
                return U2Result.RES_NO_ERROR;
            });
        }

        public U2Result StopMeasurement()
        {
            return Change(d =>
            {
                if (!d.Measuring)
                    return U2Result.RES_ERR_RECORDING_ALREADY_STOPPED;
                d.Measuring = false;
                return U2Result.RES_NO_ERROR;
            });
        }

        public U2Result ActivateCommunication()
        {
            return Change(d =>
            {
                d.CommunicationActive = true;
                return U2Result.RES_NO_ERROR;
            });
        }

        public U2Result DeactivateCommunication()
        {
            return Change(d =>
            {
                d.CommunicationActive = false;
                return U2Result.RES_NO_ERROR;
            });
        }

        /// <summary>
        /// Formats the memory card: it is empty afterwards, and the logger starts again, recording
        /// on the fresh card.
        /// </summary>
        public U2Result PrepareMemoryCard(uint size)
        {
            return Change(d =>
            {
                string[] entries = Directory.GetFileSystemEntries(d.CardFolder);
                for (int i = 0; i < entries.Length; i++)
                {
                    if (!Progress((uint)i, (uint)entries.Length))
                        return U2Result.RES_ERR_ABORTED;
                    if (Directory.Exists(entries[i]))
                        Directory.Delete(entries[i], true);
                    else
                        File.Delete(entries[i]);
                }
                if (!Progress((uint)entries.Length, (uint)entries.Length))
                    return U2Result.RES_ERR_ABORTED;
                d.CommunicationActive = d.Measuring = true;
                return U2Result.RES_NO_ERROR;
            });
        }

        /// <summary>
        /// Copies the logger's configuration files to the files that
        /// <see cref="ConfigFileNameEvent"/> names; a file the logger does not hold gives
        /// RES_ERR_FILE_OPEN.
        /// </summary>
        public U2Result ReadConfigurationFiles(bool measurement, bool transport)
        {
            return Change(d =>
            {
                foreach (string name in new[] { measurement ? MeasurementConfigFile : null, transport ? TransportConfigFile : null })
                {
                    if (name == null)
                        continue;
                    string source = Path.Combine(d.CardFolder, name);
                    if (!File.Exists(source))
                        return U2Result.RES_ERR_FILE_OPEN;
                    U2GenerateOutputFileNameEventArgs args = new U2GenerateOutputFileNameEventArgs { OutputFileName = name };
                    ConfigFileNameEvent?.Invoke(this, args);
                    File.Copy(source, args.OutputFileName, true);
                }
                return U2Result.RES_NO_ERROR;
            });
        }

        public U2Result UpdateMeasurementConfig(string fileName)
        {
            return Change(d => Store(d, fileName, MeasurementConfigFile));
        }

        public U2Result UpdateTransportConfig(string fileName)
        {
            return Change(d => Store(d, fileName, TransportConfigFile));
        }

        public U2Result UpdateFirmware(string fileName)
        {
            return Change(d => Flash(d, fileName));
        }

        /// <summary>
        /// Firmware update for loggers whose flash routine is version 3 or later.
        /// </summary>
        public U2Result UpdateFirmware3(string fileName)
        {
            return Change(d => Flash(d, fileName));
        }

        #endregion

        #region Simulation

        /// <summary>
        /// Runs an operation on the connected logger and keeps what it changed.
        /// </summary>
        private U2Result Change(Func<SimulatedLogger, U2Result> operation)
        {
            if (device == null)
                return U2Result.RES_ERR_NOT_CONNECTED;
            if (!keyAccepted)
                return U2Result.RES_ERR_ACCESS_DENIED;
            U2Result result = operation(device);
            device.Save();
            return result;
        }

        private bool Progress(uint current, uint max)
        {
            U2ProgressEventArgs args = new U2ProgressEventArgs { CurrentProgress = current, MaxProgress = max };
            ProgressEvent?.Invoke(this, args);
            return args.Continue;
        }

        /// <summary>
        /// Transfers the file to the card in blocks, reporting progress.
        /// </summary>
        private U2Result Store(SimulatedLogger d, string fileName, string target)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                return U2Result.RES_ERR_FILE_OPEN;
            }
            const int block = 4096;
            uint blocks = (uint)((data.Length + block - 1) / block);
            for (uint i = 0; i <= blocks; i++)
            {
                if (!Progress(i, blocks))
                    return U2Result.RES_ERR_ABORTED;
            }
            File.WriteAllBytes(Path.Combine(d.CardFolder, target), data);
            return U2Result.RES_NO_ERROR;
        }

        /// <summary>
        /// Transfers a firmware for the logger's family, then flashes it (a progress report with
        /// MaxProgress 0); the logger then boots the new firmware and reports its version. A
        /// refused file or a cut-off transfer leaves the old firmware. Either way the logger
        /// records again.
        /// </summary>
        private U2Result Flash(SimulatedLogger d, string fileName)
        {
            U2Result result = Install(d, fileName);
            d.CommunicationActive = d.Measuring = true;
            return result;
        }

        private U2Result Install(SimulatedLogger d, string fileName)
        {
            FirmwareFileInfo info = new FirmwareFileInfo();
            U2Result result = info.AnalyzeFirmwareFile(fileName);
            if (result != U2Result.RES_NO_ERROR)
                return result;
            if ((uint)info.DeviceType != d.DeviceType)
                return U2Result.RES_ERR_WRONG_DEVICE;
            result = Store(d, fileName, FirmwareFile);
            if (result != U2Result.RES_NO_ERROR)
                return result;
            Progress(0, 0);
            if (info.HeaderFormat == FwHdFormatVersion.FW_FHV_V2_0)
                d.FwVersion = (uint)(info.Version.Major << 8 | info.Version.Minor);
            return U2Result.RES_NO_ERROR;
        }

        #endregion
    }
}
