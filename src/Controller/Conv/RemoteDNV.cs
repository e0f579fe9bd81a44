/*
 * Starts or stops the conversion on the remote service of the first open project's default
 * conversion, opening a fresh connection for each call. Connect builds the service address from
 * the settings' user and the conversion's host and port, and returns null when there is none. Run
 * reports progress at 50 and 100, sets DnvRunning only on success, and then raises Finished with
 * the same result code it returns.
 */
using System;
using System.Globalization;
using System.Linq;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion;

namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    /// Starts and stops the conversion on the remote conversion service of the open project's
    /// default conversion, as the user of the settings.
    /// </summary>
    public class RemoteDNV : IDnvProcessControl
    {
        /// <summary>
        /// Result codes: NoService when no default conversion with a host is found, Refused when
        /// the service declines or a call throws.
        /// </summary>
        public const int Ok = 0;
        public const int NoService = 1;
        public const int Refused = 2;

        public int CurrentProgress { get; private set; }

        public bool DnvRunning { get; private set; }

        /// <summary>
        /// The service of the default conversion answers.
        /// </summary>
        public bool DnvProcessPresent
        {
            get
            {
                try
                {
                    // Opening and disposing a connection is the whole test, and an exception
                    // counts as no service.
                    using (ServiceAccessor acc = Connect())
                        return acc != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public event EventHandler<DnvProgressEventArgs> Progress;

        public event EventHandler<DnvFinishedEventArgs> Finished;

        public int StartProcessing()
        {
            return Run(true);
        }

        public int StopProcessing()
        {
            return Run(false);
        }

        private int Run(bool start)
        {
            int result;
            // Reset without an event, so listeners see only 50 and 100.
            CurrentProgress = 0;
            try
            {
                using (ServiceAccessor acc = Connect())
                {
                    if (acc == null)
                    {
                        result = NoService;
                    }
                    else
                    {
                        // Reported once connected and before the service answers; a false answer
                        // becomes Refused.
                        ReportProgress(50);
                        result = (start ? acc.StartConversion() : acc.StopConversion()) ? Ok : Refused;
                    }
                }
            }
            catch (Exception)
            {
                result = Refused;
            }
            // A failed stop leaves DnvRunning true, and a failed start leaves it false.
            if (result == Ok)
            {
                DnvRunning = start;
                ReportProgress(100);
            }
            Finished?.Invoke(this, new DnvFinishedEventArgs(result));
            return result;
        }

        private void ReportProgress(int progress)
        {
            CurrentProgress = progress;
            Progress?.Invoke(this, new DnvProgressEventArgs(progress));
        }

        /// <summary>
        /// A connection to the service of the open project's default conversion; null when there
        /// is none.
        /// </summary>
        private static ServiceAccessor Connect()
        {
            // Any null link in the chain gives null, and Dnv is already null when the host is
            // empty.
            var dnv = CompleteControl.GetInstance().Summary?.Projects.Projects.FirstOrDefault()?.Convs.DefaultConv?.Dnv;
            if (dnv == null)
                return null;
            return new ServiceAccessor(new Uri(string.Format(CultureInfo.InvariantCulture, "velmerix.dnv://{0}@{1}:{2}/",
                Program.Settings.Selection.DnvUser, dnv.Host, dnv.Port), UriKind.Absolute));
        }
    }

    public class DnvProgressEventArgs : EventArgs
    {
        public DnvProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; }
    }

    public class DnvFinishedEventArgs : EventArgs
    {
        public DnvFinishedEventArgs(int result)
        {
            Result = result;
        }

        /// <summary>
        /// <see cref="RemoteDNV.Ok"/> or the reason it failed.
        /// </summary>
        public int Result { get; }
    }
}
