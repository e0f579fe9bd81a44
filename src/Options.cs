/*
 * Language choices and optional dialog identifiers; the dialog values are 1 and 2.
 */
namespace DE.Velmerix.UniConf.Gui
{
    public enum eLanguage { Default, English, German }

    public enum eOptionalDialogs
    {
        ProgramStartCanWarning = 1,
        CanSendWarning = 2
    }
}
