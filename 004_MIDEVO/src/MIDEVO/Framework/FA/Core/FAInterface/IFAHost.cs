/*
 * Declares the contract of the host communication service: read-only properties report
 * communication, control and spooling status, and methods enable or disable it, switch local or
 * remote control and send events and alarms. Initialize receives the IHostCallBack object, the
 * equipment side that the host calls back into, together with a model file string.
 */
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.FAInterface
{
    /// <summary> Interface definition of the host communication service. </summary>
    public interface IFAHost
    {
        string FaCommunicationState
        {
            get;
        }

        string FaControlState
        {
            get;
        }

        string FaControlSubState
        {
            get;
        }

        bool IsConnected
        {
            get;
        }

        /// <summary>
        /// Spooling state is an integer code, while the other spooling values are exposed as
        /// strings.
        /// </summary>
        int SpoolingState
        {
            get;
        }

        string SpoolingActual
        {
            get;
        }

        string SpoolingTotal
        {
            get;
        }

        string SpoolingFullTime
        {
            get;
        }

        string SpoolingStartTime
        {
            get;
        }

        bool IsSpoolingEnable
        {
            get;
        }

        void Initialize(IHostCallBack equipment, string modelFile);

        void Terminate();

        void Enable();

        void Disable();

        void SetLocalControl();

        void SetRemoteControl();

        void NotifyEvent(string eventName, Dictionary<string, string> dvid, Dictionary<string, object> objDvid);

        void NotifyAlarm(string alarmName, Dictionary<string, string> dvid, Dictionary<string, object> objDvid);
    }
}
