/*
 * Bit flags for storage classes, one bit each from 0x0001 to 0x0020; None is 0.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    [Flags]
    public enum eStorageClasses
    {
        None = 0,
        ChannelGroup = 0x0001,
        MessageGroup = 0x0002,
        Histogram = 0x0004,
        Audio = 0x0008,
        Video = 0x0010,
        BlockRead = 0x0020

    }
}
