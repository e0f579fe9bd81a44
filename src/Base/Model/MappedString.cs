using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A string kept in the model as its own object (a device password); converts explicitly to
    /// and from string, null to null.
    /// </summary>
    [DataContract(IsReference = true)]
    public class MappedString
    {
        [DataMember]
        private string value;

        public static explicit operator string(MappedString s)
        {
            return s?.value;
        }

        public static explicit operator MappedString(string s)
        {
            return s == null ? null : new MappedString { value = s };
        }
    }
}
