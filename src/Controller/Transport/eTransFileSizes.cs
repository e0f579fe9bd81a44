/*
 * File size choices where the named size is 16k shifted left by the value, e.g. Fs256k is 4: 16 <<
 * 4 = 256.
 */
using SmartAssembly.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    [DoNotObfuscateType]
    public enum eTransFileSizes
    {
        Fs16k   = 0,
        Fs32k   = 1,
        Fs64k   = 2,
        Fs128k  = 3,
        Fs256k  = 4,
        Fs512k  = 5,
        Fs1024k = 6,
        Fs2048k = 7,
        Fs4096k = 8
    }
}
