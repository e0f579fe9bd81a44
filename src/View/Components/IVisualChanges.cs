using System;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Handle device changes without update of visibles.
    /// </summary>
    /// <remarks>
    /// Handling of drop-downs, panels and dependencies in a generic way, 
    /// preventing unwished changes in controls, cloning integrity and so on...
    /// 
    /// Temporary suspend GUI updates, to prevent device cloning problems while drop-downs resize and so on.
    /// </remarks>
    public interface IVisualChanges
    {
        /// <summary>
        /// Calls to SuspendVisibleUpdates and ResumeVisibleUpdates should come in pairs, so updates
        /// are not left suspended.
        /// </summary>
        void SuspendVisibleUpdates();
        void ResumeVisibleUpdates();

        /// <summary>
        /// This is false while updates are suspended.
        /// </summary>
        bool VisibleUpdates
        {
            get;
        }

        /// <summary>
        /// Raised when the visible state of the component changes.
        /// </summary>
        event EventHandler<EventArgs> VisualChanged;
    }
}
