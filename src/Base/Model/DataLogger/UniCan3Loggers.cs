using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.DataLogger
{
    /// <summary>Article 1270404.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1270404 : UniCan3Logger
    {
    }

    /// <summary>Article 1271001.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271001 : UniCan3Logger
    {
    }

    /// <summary>Article 1271002.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271002 : UniCan3Logger
    {
    }

    /// <summary>Article 1271003.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271003 : UniCan3Logger
    {
    }

    /// <summary>Article 1271004.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271004 : UniCan3Logger
    {
    }

    /// <summary>Article 1271005.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271005 : UniCan3Logger
    {
    }

    /// <summary>Article 1271006.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271006 : UniCan3Logger
    {
    }

    /// <summary>Article 1271104.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271104 : UniCan3Logger
    {
    }

    /// <summary>Article 1271201.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271201 : UniCan3Logger
    {
    }

    /// <summary>Article 1271202.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271202 : UniCan3Logger
    {
    }

    /// <summary>Article 1271203.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271203 : UniCan3Logger
    {
    }

    /// <summary>Article 1271204.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271204 : UniCan3Logger
    {
    }

    /// <summary>Article 1271205.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271205 : UniCan3Logger
    {
    }

    /// <summary>Article 1271206.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271206 : UniCan3Logger
    {
    }

    /// <summary>Article 1271301.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271301 : UniCan3Logger
    {
    }

    /// <summary>Article 1271302.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271302 : UniCan3Logger
    {
    }

    /// <summary>Article 1271303.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271303 : UniCan3Logger
    {
    }

    /// <summary>Article 1271304.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271304 : UniCan3Logger
    {
    }

    /// <summary>Article 1271305.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271305 : UniCan3Logger
    {
    }

    /// <summary>Article 1271306.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1271306 : UniCan3Logger
    {
    }

    /// <summary>Article 1273004.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1273004 : UniCan3Logger
    {
    }

    /// <summary>Article 1273204.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1273204 : UniCan3Logger
    {
    }

    /// <summary>Article 1273300.</summary>
    [DataContract(IsReference = true)]
    public class UC3L1273300 : UniCan3Logger
    {
    }
}
