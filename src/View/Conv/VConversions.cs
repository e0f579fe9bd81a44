using System;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Conv;

namespace DE.Velmerix.UniConf.Gui.View.Conv
{
    /// <summary>
    /// Tree node of a project's conversions: one child per conversion, the default in bold;
    /// New conversion.
    /// </summary>
    public class VConversions : TreeElementFixedName
    {
        #region Fields

        private readonly ConversionsCtrl convs;

        private ToolStripMenuItem miNewConv;

        #endregion

        public VConversions(TreeElement parent, ConversionsCtrl convs) : base(parent)
        {
            this.convs = convs;
            Name = "Conv";

            Init(true);
            InitCMenu();
        }

        #region Tree

        /// <summary>
        /// The children are built only when first is true; later calls refresh the caption.
        /// </summary>
        private void Init(bool first)
        {
            if (first)
            {
                foreach (ConversionCtrl conv in convs.Convs)
                {
                    AddConversionNode(conv);
                }
            }

            int count = convs.Convs.Count();
            if (count == 0)
            {
                tNode.NodeFont = nodeFontSl;
                tNode.Text = res.GetString("NodeTextEmpty");
            }
            else
            {
                tNode.NodeFont = null;
                tNode.Text = string.Format(res.GetString("NodeText"), count);
            }
        }

        /// <summary>
        /// Refreshes the caption and the children, whose default mark may have moved.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Init(false);
            foreach (TreeElement child in nodes)
            {
                child.Update();
            }
        }

        private void AddConversionNode(ConversionCtrl conv)
        {
            nodes.Add(new VConversion(this, conv));
        }

        #endregion

        #region Context menu

        protected new void InitCMenu()
        {
            base.InitCMenu();

            miNewConv = new ToolStripMenuItem(res.GetString("miNewConv"));

            contextMenu.SuspendLayout();
            contextMenu.Items.AddRange(new ToolStripItem[] { miNewConv, miSeparator, miProperties });
            contextMenu.ResumeLayout(false);

            miNewConv.Click += miNewConv_Click;
        }

        private void miNewConv_Click(object sender, EventArgs e)
        {
            AddConversionNode(convs.CreateConversion(res.GetString("NewName")));
            Update();
        }

        #endregion
    }
}
