namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// String keys under which status values are published and read. Renaming a value breaks every
    /// place that looks the value up by that text.
    /// </summary>
    public class DataName
    {
        /// <summary>
        /// 系统处于Auto Mode.
        /// </summary>
        public const string System_IsAutoMode = "System.IsAutoMode";

        /// <summary>
        /// 系统处于RT状态
        /// </summary>
        public const string System_RtStatus = "System.RtStatus";

        public const string Efem_IsOnline = "Efem.IsOnline";
        /// <summary>
        /// CommunicationStatus
        /// </summary>
        public const string CommunicationStatus = "CommunicationStatus";
        /// <summary>
        /// ControlStatus
        /// </summary>
        public const string ControlStatus = "ControlStatus";

        /// <summary>
        /// ControlSubStatus
        /// </summary>
        public const string ControlSubStatus = "ControlSubStatus";

        /// <summary>
        /// Holds the spooling state. It sits beside IsSpoolingEnable, the on/off switch, and is a
        /// separate value from it.
        /// </summary>
        public const string SpoolingState = "SpoolingState";

        /// <summary>
        /// 当前传送片数
        /// </summary>
        public const string SpoolingActual = "SpoolingActual";

        /// <summary>
        /// 设定传送片数
        /// </summary>
        public const string SpoolingTotal = "SpoolingTotal";


        /// <summary>
        /// 将传送的全片数填入（累计满片）
        /// sum of the requested wafers in all Control Jobs
        /// </summary>
        public const string SpoolingFullTime = "SpoolingFullTime";

        /// <summary>
        /// 传送开始时间
        /// </summary>
        public const string SpoolingStartTime = "SpoolingStartTime";

        /// <summary>
        /// With Check
        /// </summary>
        public const string IsSpoolingEnable = "IsSpoolingEnable";
    }

    /// <summary>
    /// Command names, kept in enable/disable, online/offline, local/remote and spooling pairs. Each
    /// member of a pair reverses the other, so add or rename them together.
    /// </summary>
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

}
