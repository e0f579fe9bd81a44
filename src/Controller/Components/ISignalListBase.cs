/*
 * Contract for a signal list that supports copy, paste, paste-as-link and delete through
 * SignalCopyPasteInfo. Unlike the row list, its changing operations return a Notification and not
 * a bool. Events announce when the signal table is renewed and when a table update starts and
 * finishes.
 */
using System;

using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    public interface ISignalListBase
    {
        int CheckDataSourceCaps(SignalCopyPasteInfo sdi);
        int CheckDataTargetCaps(SignalCopyPasteInfo sdi);
        bool PasteLinkDataEnabled();
        Notification DelData(SignalCopyPasteInfo info);
        Notification PasteData(SignalCopyPasteInfo info, int row);
        Notification PasteLinkData(SignalCopyPasteInfo info, int row);

        string Name { get; }
        ConfigurationCtrl OwningConfig { get; }

        event EventHandler<SignalTableRenewedEventArgs> SignalTableRenewed;
        event EventHandler TableUpdateStarting;
        event EventHandler TableUpdateFinished;

        SignalTable GetSignals();
        void UpdateSignals();
    }
}
