using System;
using System.Runtime.Serialization;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.DataCenter;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// RF Power &amp; RF Match Device Status Data Structure.
    /// </summary>
    [Serializable]
    public enum EnumRfMatchMode
    {
        /// <summary>
        /// Auto is zero, so an unset match mode reads as Auto.
        /// </summary>
        [EnumMember]
        Auto = 0,               // 自动模式
        [EnumMember]
        Manual = 1,             // 手动模式
    }

    [Serializable]
    public enum EnumRfPowerClockMode
    {
        /// <summary>
        /// Undefined is zero, so an unset clock mode reads as Undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,          // 未知模式
        [EnumMember]
        Phase = 1,              // 相位模式
        [EnumMember]
        FreqManual = 2,         // 手动频率模式
        [EnumMember]
        FreqAuto = 3,           // 自动频率模式
    }

    [Serializable]
    public enum EnumRfPowerControlMode
    {
        /// <summary>
        /// Values start at 6, so zero, the default for this enum, matches no named member.
        /// </summary>
        [EnumMember]
        Forward = 6,           // 正向功率模式
        [EnumMember]
        Load = 7,               // 负载模式
        [EnumMember]
        DcBias = 8,             // 自偏压模式
    }
}
