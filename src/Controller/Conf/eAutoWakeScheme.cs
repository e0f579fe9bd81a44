/*
 * Auto-wake scheme values; only SelectedDays and Periodical carry VisibleField, while None,
 * EveryDay and Once are marked invisible.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    public enum eAutoWakeScheme
    {
        [InvisibleField]
        None             = 0,
        [InvisibleField]
        EveryDay         = 1,
        [VisibleField]
        SelectedDays     = 2,
        [InvisibleField]
        Once             = 3,
        [VisibleField]
        Periodical       = 4,
    }
}
