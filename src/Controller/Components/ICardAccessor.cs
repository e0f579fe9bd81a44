/*
 * Internal, disposable contract for reading a logger's storage card. It exposes capacity and usage
 * figures and the serial number, selects a card by URI, and copies everything to a target
 * directory through overloads that add more options in turn. Callers must dispose it when done.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    internal interface ICardAccessor
        : IDisposable
    {
        long AvailableContainer { get; }
        long Capacity { get; }
        long CapacityContainer { get; }

        string LoggerSerNo { get; }

        long Used { get; }

        bool Select(Uri uri);

        void WriteAll(Uri targetDir, bool includeConfigs);

        void WriteAll(Uri targetDir, bool includeConfigs, bool repositoryOnly);

        void WriteAll(Uri targetDir, bool includeConfigs, bool repositoryOnly, bool useSA, bool secOrder, bool eraseAfterRead);
    }
}
