using System;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase.Controls
{
    /// <summary>
    /// What a node hands to a drag that starts on it: no <see cref="Data"/>, no drag.
    /// </summary>
    public class DragStartEventArgs : EventArgs
    {
        public DragDropEffects AllowedEffect { get; set; } = DragDropEffects.None;
        public IDataObject Data { get; set; }
    }

    /// <summary>
    /// A tree node that can be dragged out of its tree and that may carry a prefix and a suffix.
    /// </summary>
    public class TreeNodeEx : TreeNode
    {
        /// <summary>
        /// When set, nodes mark their state in the text instead of the font.
        /// </summary>
        public static bool NoFontChange { get; set; }

        public bool AllowDrag { get; set; }

        public event EventHandler<DragStartEventArgs> StartDrag;
        public event EventHandler<DragEventArgs> FinishDrag;

        public TreeNodeEx(string text) : base(text)
        {
        }

        /// <summary>
        /// Text, prefix and suffix, each left out when null.
        /// </summary>
        public void SetAllText(string text, string prefix, string suffix)
        {
            Text = string.Join(" ", new[] { prefix, text, suffix }).Trim();
        }

        /// <summary>
        /// Drags the node out of its tree: the StartDrag handlers supply the data, FinishDrag
        /// follows once the drop is over.
        /// </summary>
        public DragDropEffects DoDragDrop()
        {
            DragStartEventArgs start = new DragStartEventArgs();
            if (AllowDrag)
                StartDrag?.Invoke(this, start);
            if (start.Data == null)
                return DragDropEffects.None;
            DragDropEffects effect = TreeView.DoDragDrop(start.Data, start.AllowedEffect);
            FinishDrag?.Invoke(this, new DragEventArgs(start.Data, 0, 0, 0, start.AllowedEffect, effect));
            return effect;
        }
    }
}
