using System.Collections.Generic;

namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// List of XCP address extension for many XCP services.
    /// The address extension is a field within a XCP command (i.e. XCP_SET_MTA) 
    /// which offers additional information like the identifier number of a DAQ-list.
    /// (unclear why called "extension", but it is)
    /// </summary>
    public enum eAddressExtension
    {
        /// <summary>
        /// Address extension not used.
        /// </summary>
        FREE = 0,

        /// <summary>
        /// The address extension is used for identification of an ODT within a DAQ-list
        /// </summary>
        ODT = 1,

        /// <summary>
        /// The address extension is used for identification of a DAQ-list
        /// </summary>
        DAQ = 3,
    }
}
