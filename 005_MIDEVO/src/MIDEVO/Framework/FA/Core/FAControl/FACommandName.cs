/*
 * Holds string constants only. FACommandName names commands for enabling and disabling, online and
 * offline, local and remote, spooling and terminal messages. DataName names status values for
 * control, communication and spooling.
 */
namespace MIDEVO.Framework.FA.Core.FAControl
{
    public class FACommandName
    {
        public const string FAEnable = "FAEnable";
        public const string FADisable = "FADisable";

        public const string FAOnline = "FAOnline";
        public const string FAOffline = "FAOffline";
        public const string FALocal = "FALocal";
        public const string FARemote = "FARemote";

        public const string FAEnableSpooling = "FAEnableSpooling";
        public const string FADisableSpooling = "FADisableSpooling";
        public const string FASendTerminalMessage = "FASendTerminalMessage";
    }
    public class DataName
    {
        /// <summary>
        /// The dotted names keep the dot inside the string, while the constant name uses an
        /// underscore in its place.
        /// </summary>
        public const string System_IsAutoMode = "System.IsAutoMode";
        public const string System_RtStatus = "System.RtStatus";
        public const string Efem_IsOnline = "Efem.IsOnline";

        public const string CommunicationStatus = "CommunicationStatus";
        public const string ControlStatus = "ControlStatus";
        public const string ControlSubStatus = "ControlSubStatus";
        public const string SpoolingState = "SpoolingState";
        public const string SpoolingActual = "SpoolingActual";
        public const string SpoolingTotal = "SpoolingTotal";
        public const string SpoolingFullTime = "SpoolingFullTime";
        public const string SpoolingStartTime = "SpoolingStartTime";
        public const string IsSpoolingEnable = "IsSpoolingEnable";
    }
}
