using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.DataLogger
{
    /// <summary>Article 1330101.</summary>
    [DataContract(IsReference = true)]
    public class ART1330101 : LoggerBase
    {
    }

    /// <summary>Article 1130101.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130101 : LoggerBase
    {
    }

    /// <summary>Article 1130201.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130201 : LoggerBase
    {
    }

    /// <summary>Article 1130301.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130301 : LoggerBase
    {
    }

    /// <summary>Article 1130401.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130401 : LoggerBase
    {
    }

    /// <summary>Article 1130402.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130402 : LoggerBase
    {
    }

    /// <summary>Article 1130501.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130501 : LoggerBase
    {
    }

    /// <summary>Article 1130502.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130502 : LoggerBase
    {
    }

    /// <summary>Article 1130601.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130601 : LoggerBase
    {
    }

    /// <summary>Article 1130602.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130602 : LoggerBase
    {
    }

    /// <summary>Article 1130701.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130701 : LoggerBase
    {
    }

    /// <summary>Article 1130801.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130801 : LoggerBase
    {
    }

    /// <summary>Article 1130802.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130802 : LoggerBase
    {
    }

    /// <summary>Article 1130901.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130901 : LoggerBase
    {
    }

    /// <summary>Article 1130911.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1130911 : LoggerBase
    {
    }

    /// <summary>Article 1131401.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1131401 : LoggerBase
    {
    }

    /// <summary>Article 1131601.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1131601 : LoggerBase
    {
    }

    /// <summary>Article 1131701.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1131701 : LoggerBase
    {
    }

    /// <summary>Article 1131801.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1131801 : LoggerBase
    {
    }

    /// <summary>Article 1131901.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1131901 : LoggerBase
    {
    }

    /// <summary>Article 1250601.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1250601 : LoggerBase
    {
    }

    /// <summary>Article 1250602.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1250602 : LoggerBase
    {
    }

    /// <summary>Article 1260601.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1260601 : SslLogger
    {
    }

    /// <summary>Article 1261401.</summary>
    [DataContract(IsReference = true)]
    public class UC2P1261401 : SslLogger
    {
    }

    /// <summary>Article 1210101.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210101 : LoggerBase
    {
    }

    /// <summary>Article 1210201.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210201 : LoggerBase
    {
    }

    /// <summary>Article 1210301.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210301 : LoggerBase
    {
    }

    /// <summary>Article 1210401.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210401 : LoggerBase
    {
    }

    /// <summary>Article 1210701.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210701 : LoggerBase
    {
    }

    /// <summary>Article 1210800.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210800 : LoggerBase
    {
    }

    /// <summary>Article 1210901.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1210901 : LoggerBase
    {
    }

    /// <summary>Article 1211101.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1211101 : LoggerBase
    {
    }

    /// <summary>Article 1211201.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1211201 : LoggerBase
    {
    }

    /// <summary>Article 1351501.</summary>
    [DataContract(IsReference = true)]
    public class UC2S1351501 : SslLogger
    {
    }
}
