using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// This enumeration defines the different encryption strengths
    /// </summary>
    public enum eEncryptionStrength
    {
        /// <summary>
        /// No encryption
        /// </summary>
        [InvisibleField]
        None = 0, 
        /// <summary>
        /// AES-128
        /// </summary>
        Low, 
        /// <summary>
        /// AES-192
        /// </summary>
        Medium, 
        /// <summary>
        /// AES-256
        /// </summary>
        High
    }
}
