/*
 * Undo, redo, cut, copy, paste, paste special, delete and show properties each get an Activating
 * and an Activated event, sixteen events in all.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    ///  Common interface for all coll sort of events
    /// </summary>
    public interface ISupportsEditEvents
    {
        /// <summary>
        /// The interface fixes no order or pairing between the two events of a command; raising
        /// them is left to the implementer.
        /// </summary>
        event EventHandler UndoActivating;
        event EventHandler UndoActivated;
        event EventHandler RedoActivating;
        event EventHandler RedoActivated;
        event EventHandler CutActivating;
        event EventHandler CutActivated;
        event EventHandler CopyActivating;
        event EventHandler CopyActivated;
        event EventHandler PasteActivating;
        event EventHandler PasteActivated;
        event EventHandler PasteSpecialActivating;
        event EventHandler PasteSpecialActivated;
        event EventHandler DeleteActivating;
        event EventHandler DeleteActivated;
        event EventHandler ShowPropertiesActivating;
        event EventHandler ShowPropertiesActivated;
    }
}
