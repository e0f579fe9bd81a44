using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.Controls;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// An element of the explorer tree: its tree node, its child elements, its context menu with
    /// the shared items (Copy, Properties) and the key, mouse and drag actions of the node. The
    /// property grid shows the selected element.
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    public class TreeElement : IDisposable
    {
        #region Fields

        /// <summary>
        /// The node of the element in the tree; its Tag is the element.
        /// </summary>
        protected TreeNodeEx tNode;
        /// <summary>
        /// The child elements, in the order of their nodes.
        /// </summary>
        protected List<TreeElement> nodes = new List<TreeElement>();
        /// <summary>
        /// The parent element; null for a root.
        /// </summary>
        protected TreeElement parent;
        protected ContextMenuStrip contextMenu;
        protected ToolStripMenuItem miCopy;
        protected ToolStripMenuItem miProperties;
        protected ToolStripSeparator miSeparator;
        /// <summary>
        /// The pane the tree sits in; a root gets it from the pane, a child from its parent.
        /// </summary>
        protected internal ExplorerPane ownerWindow;
        protected internal Font nodeFontBold;
        protected internal Font nodeFontSl;
        /// <summary>
        /// The name is not shown in the property grid / shown but not editable.
        /// </summary>
        protected bool nameHidden;
        protected bool nameReadonly;
        /// <summary>
        /// The texts of the element's type, then of its base types.
        /// </summary>
        protected RecursiveResourceManager res;

        private string name;

        #endregion

        /// <summary>
        /// Creates the element and hangs its node under the parent's node.
        /// </summary>
        /// <param name="parent">parent element; null for a root</param>
        public TreeElement(TreeElement parent)
        {
            this.parent = parent;
            res = new RecursiveResourceManager(GetType());
            tNode = new TreeNodeEx(string.Empty) { Tag = this };
            if (parent != null)
            {
                ownerWindow = parent.ownerWindow;
                Control = parent.Control;
                nodeFontBold = parent.nodeFontBold;
                nodeFontSl = parent.nodeFontSl;
                parent.tNode.Nodes.Add(tNode);
            }
        }

        #region Properties

        [Browsable(false)]
        public TreeNodeEx TNode => tNode;

        [Browsable(false)]
        public List<TreeElement> Nodes => nodes;

        [Browsable(false)]
        public CompleteControl Control { get; set; }

        [Category("Common")]
        [DisplayName("Name")]
        [PropertyOrder(1)]
        [PropertyAttributesProvider("NameAttributes")]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        [PropertyAttributesProvider("NameAttributes")]
        public void NameAttributes(PropertyAttributes attr)
        {
            attr.IsBrowsable = !nameHidden;
            attr.IsReadOnly |= nameReadonly;
        }

        /// <summary>
        /// The font of the default item of a context menu.
        /// </summary>
        protected Font BoldContextMenuFont => new Font(contextMenu?.Font ?? SystemFonts.MenuFont, FontStyle.Bold);

        #endregion

        #region Tree

        /// <summary>
        /// Shows the element's current state in its node.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// Refreshes the element and its children.
        /// </summary>
        public virtual void Refresh()
        {
            foreach (TreeElement child in nodes)
                child.Refresh();
        }

        /// <summary>
        /// Deletes a child element; the element decides whether it may.
        /// </summary>
        public virtual void DeleteSubNode(TreeElement node)
        {
        }

        #endregion

        #region Context menu

        /// <summary>
        /// Creates the context menu and the shared items; the element adds the items it shows.
        /// </summary>
        protected void InitCMenu()
        {
            contextMenu = new ContextMenuStrip();
            miCopy = new ToolStripMenuItem(res.GetString("miCopy"));
            miProperties = new ToolStripMenuItem(res.GetString("miProperties"));
            miSeparator = new ToolStripSeparator();
            miCopy.Click += miCopy_Click;
            miProperties.Click += miProperties_Click;
            contextMenu.Opening += contextMenu_Opening;
            tNode.ContextMenuStrip = contextMenu;
        }

        protected virtual void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (tNode.TreeView != null)
                tNode.TreeView.SelectedNode = tNode;
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(tNode.Text);
        }

        private void miProperties_Click(object sender, EventArgs e)
        {
            ownerWindow?.ShowProperties(this);
        }

        #endregion

        #region Keys, mouse, drag and drop

        public virtual void InsertKey(object sender, KeyEventArgs e)
        {
        }

        public virtual void DeleteKey(object sender, KeyEventArgs e)
        {
        }

        public virtual void EnterKey(object sender, KeyEventArgs e)
        {
        }

        public virtual void DoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// A drag over the node; nothing is accepted unless the element says so.
        /// </summary>
        public virtual void TreeElementDragOver(DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        public virtual void TreeElementDragDrop(DragEventArgs e)
        {
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (TreeElement child in nodes)
                    child.Dispose();
                nodes.Clear();
                contextMenu?.Dispose();
            }
        }

        #endregion
    }
}
