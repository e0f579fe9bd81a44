/*
 * Lets a component raise MinimumSizeChanged when its minimum size changes.
 */
using System;
using DE.Velmerix.UniConf.Gui.View.Components;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    public interface IMinimumSizeChanged
    {
        event EventHandler MinimumSizeChanged;
    }
}
