using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.View.Proj;
using DE.Velmerix.UniConf.GuiBase.Controls;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// The project explorer of the main window: the tree of the open project summary. It hands
    /// keys, double-clicks and drags to the element of the node.
    /// </summary>
    public class SimpleProjectExplorer : ExplorerPane
    {
        /// <summary>
        /// Number of (blank) images in the tree's image list: the highest index the nodes use + 1.
        /// </summary>
        private const int ImageCount = 57;

        private readonly TreeView tree;
#pragma warning disable 618 // the multi-project node is obsolete, but still part of the tree
        private VProjects projectsNode;
#pragma warning restore 618

        public SimpleProjectExplorer()
        {
            ImageList images = new ImageList();
            for (int i = 0; i < ImageCount; i++)
                images.Images.Add(new Bitmap(16, 16));
            tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, AllowDrop = true, ImageList = images };
            tree.AfterSelect += (s, e) => SelectedElementChanged?.Invoke(this, EventArgs.Empty);
            tree.NodeMouseClick += tree_NodeMouseClick;
            tree.NodeMouseDoubleClick += (s, e) => (e.Node.Tag as TreeElement)?.DoubleClick(s, e);
            tree.KeyDown += tree_KeyDown;
            tree.ItemDrag += (s, e) => (e.Item as TreeNodeEx)?.DoDragDrop();
            tree.DragOver += tree_DragOver;
            tree.DragDrop += (s, e) => ElementAt(e)?.TreeElementDragDrop(e);
            Controls.Add(tree);
        }

        /// <summary>
        /// The root of the open project summary.
        /// </summary>
        public ProjectSummaryNode SummaryNode { get; private set; }

        /// <summary>
        /// The element of the selected node.
        /// </summary>
        public TreeElement SelectedElement => tree.SelectedNode?.Tag as TreeElement;

        public event EventHandler SelectedElementChanged;

        /// <summary>
        /// Builds the tree of the control's open summary: the projects node and the summary node.
        /// </summary>
        public void ShowSummary(CompleteControl control)
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            projectsNode?.Dispose();
            SummaryNode?.Dispose();
#pragma warning disable 618
            projectsNode = new VProjects(control.Summary.Projects, control, this);
#pragma warning restore 618
            SummaryNode = new ProjectSummaryNode(control, this);
            tree.Nodes.Add(projectsNode.TNode);
            tree.Nodes.Add(SummaryNode.TNode);
            tree.EndUpdate();
            tree.SelectedNode = SummaryNode.TNode;
            SelectedElementChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the summary node when the open project is not the one it shows, e.g. after a
        /// project was created in the projects node.
        /// </summary>
        public void SyncSummary(CompleteControl control)
        {
            if (SummaryNode != null && SummaryNode.Project != control.Summary?.Projects.Projects.FirstOrDefault())
                ShowSummary(control);
        }

        /// <summary>
        /// Creates a project in the projects node, as its menu does.
        /// </summary>
        public void NewProject()
        {
            projectsNode.NewProject();
        }

        /// <summary>
        /// Refreshes every element, e.g. after the connected devices changed.
        /// </summary>
        public override void Refresh()
        {
            projectsNode?.Refresh();
            SummaryNode?.Refresh();
            base.Refresh();
        }

        public override void ShowProperties(TreeElement element)
        {
            tree.SelectedNode = element.TNode;
            SelectedElementChanged?.Invoke(this, EventArgs.Empty);
        }

        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // the node under a right click is the one the context menu acts on
            if (e.Button == MouseButtons.Right)
                tree.SelectedNode = e.Node;
        }

        private void tree_KeyDown(object sender, KeyEventArgs e)
        {
            TreeElement element = SelectedElement;
            if (element == null)
                return;
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    element.InsertKey(sender, e);
                    break;
                case Keys.Delete:
                    element.DeleteKey(sender, e);
                    break;
                case Keys.Enter:
                    element.EnterKey(sender, e);
                    break;
            }
        }

        /// <summary>
        /// A drag over a node: the element refuses what it cannot take and leaves the copy of
        /// what it takes.
        /// </summary>
        private void tree_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect & DragDropEffects.Copy;
            TreeElement element = ElementAt(e);
            if (element == null)
                e.Effect = DragDropEffects.None;
            else
                element.TreeElementDragOver(e);
        }

        private TreeElement ElementAt(DragEventArgs e)
        {
            Point p = tree.PointToClient(new Point(e.X, e.Y));
            return tree.GetNodeAt(p)?.Tag as TreeElement;
        }
    }
}
