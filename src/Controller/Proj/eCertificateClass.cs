using DE.Velmerix.UniConf.Base.Model.Transport;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    //
    // Summary:
    //     Specifies identifiers for classes of certificates
    // 
    public enum eCertificateClass
    {
        //
        // Summary:
        //     Certificate for data upload
        DataUpload, 
        //
        // Summary:
        //     Certificate for MQTT broker
        MqttBroker  
    }
}
