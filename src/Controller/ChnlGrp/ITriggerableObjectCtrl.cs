/*
 * Declares the buffer kinds and the kinds of objects that can be triggered, along with the
 * contract for a controller of such an object. That contract exposes a name and its decorated
 * form, an assignable trigger controller, whether triggering applies, the object's kind and a
 * change event. It also inherits access to the owning configuration.
 */
using System;

using DE.Velmerix.UniConf.Gui.Controller.Cond;
using DE.Velmerix.UniConf.Gui.Controller.Components;

namespace DE.Velmerix.UniConf.Gui.Controller.ChnlGrp
{
    public enum eBufferType
    {
        Linear,
        Circular
    }
    public enum eTriggerableObjectType
    {
        /// <summary>
        /// The values are numbered explicitly from 0 to 10, so each kind keeps its number even if
        /// members are reordered.
        /// </summary>
        UNKNOWN         = 0,
        CHANNEL_GROUP   = 1,
        MESSAGE_GROUP   = 2,
        DIGITAL_OUTPUT  = 3,
        ECU_CONTROL     = 4,
        CAN_SEND        = 5,
        CAN_STIM        = 6,
        HISTOGRAM_GROUP = 7,
        TRIPTABLE_GROUP = 8,
        LOGGER_CONTROL  = 9,
        DIAGNOSE_CLIENT = 10
    }

    public interface ITriggerableObjectCtrl
         : IGetConfigurationCtrl
    {
        string Name { get; set; }
        string DecoratedName { get; }
        TriggerCtrl Trigger { get; set; }
        bool IsTriggerable { get; }
        eTriggerableObjectType TriggerableObjectType { get; }
        event EventHandler<TriggerableObjectChangedEventArgs> TriggerableObjectChanged;
    }
}
