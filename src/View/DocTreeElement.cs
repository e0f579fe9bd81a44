using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// A tree element that opens a document window with its details on double-click or Enter.
    /// </summary>
    public class DocTreeElement : TreeElement
    {
        /// <summary>
        /// Set while the selection moves from one document window to another.
        /// </summary>
        public static bool ChangePane;

        private DetailsForm details;

        public DocTreeElement(TreeElement parent) : base(parent)
        {
        }

        public void ActivateDocumentWindow()
        {
            ActivateDocumentWindow(null);
        }

        /// <summary>
        /// Brings the element's document window to the front, opening it first if needed.
        /// </summary>
        public virtual void ActivateDocumentWindow(object preselection)
        {
            if (details == null)
            {
                details = GetNewDocumentWindow();
                if (details == null)
                    return;
                details.FormClosed += details_FormClosed;
                details.Show(ownerWindow?.MainAppWindow);
            }
            details.Activate();
        }

        protected virtual DetailsForm GetNewDocumentWindow()
        {
            return null;
        }

        protected virtual void details_FormClosed(object sender, FormClosedEventArgs e)
        {
            details.FormClosed -= details_FormClosed;
            details = null;
        }

        public override void DoubleClick(object sender, MouseEventArgs e)
        {
            ActivateDocumentWindow();
        }

        public override void EnterKey(object sender, KeyEventArgs e)
        {
            ActivateDocumentWindow();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                details?.Close();
            base.Dispose(disposing);
        }
    }
}
