/*
 * Kinds of change by scope: local, siblings, parent, children, or none.
 */
namespace DE.Velmerix.UniConf.Gui.Controller
{
    public enum EventKind
    {
        LocalChange,
        SiblingsChange,
        ParentChange,
        ChildrenChange,
        NoChange
    }
}
