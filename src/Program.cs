using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DE.Velmerix.UniConf.Gui
{
    /// <summary>
    /// Start of the configurator: loads the settings and runs the main window.
    /// </summary>
    static class Program
    {
        #region Return codes of card format and card init

        public const int RC_FRM_OK = 0;
        public const int RC_FRM_ERROR = 1;
        public const int RC_INI_OK = 0;
        public const int RC_INI_ERROR = 2;
        public const int RC_INI_DRIVENR = 3;

        #endregion

        /// <summary>
        /// Registry key (current user) that holds the special options.
        /// </summary>
        private const string RegistryPath = @"Software\Velmerix\SolviTo";

        /// <summary>
        /// The program settings; defaults until <see cref="Main"/> has loaded the user's file.
        /// </summary>
        public static ProgramSettings Settings { get; private set; } = new ProgramSettings();

        [STAThread]
        static void Main()
        {
            Settings = ProgramSettings.Load();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LeanMainForm());
            Settings.Save();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reads an integer value of the program's registry key; the default when it is missing.
        /// </summary>
        public static int ReadRegIntValue(string name, int defValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                return key?.GetValue(name) is int value ? value : defValue;
            }
        }
    }
}
