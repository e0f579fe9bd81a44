/*
 * Remembers the index of the property tab that was last open.
 */
namespace DE.Velmerix.UniConf.Gui
{
    public interface IPropertyTabStore
    {
        int LastTabOpen { get; set; }
    }
}
