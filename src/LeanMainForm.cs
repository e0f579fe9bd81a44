using System;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Properties;

namespace DE.Velmerix.UniConf.Gui
{
    /// <summary>
    /// Main window: explorer tree on the left, property grid on the right, incident list below.
    /// </summary>
    public partial class LeanMainForm : Form
    {
        public LeanMainForm()
        {
            InitializeComponent();
            Text = ApplicationResources.ApplicationName;
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
