using MIDEVO.Framework.FA.Core.E40FA;
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.FAInterface
{
    /// <summary>
    /// 主機與FA通訊定義
    /// </summary>
    public interface IFAHost
    {
        /// <summary>
        /// 獲取FA的連接狀態
        /// </summary>
        string FaCommunicationState { get; }

        /// <summary>
        /// 獲取FA的工作狀態
        /// </summary>
        string FaControlState { get; }
        /// <summary>
        /// Sub-state that refines FaControlState. Like the other FA state properties it is exposed
        /// as a string, so callers compare text rather than enum values.
        /// </summary>
        string FaControlSubState { get; }

        /// <summary>
        ///真实状态，FA连接状态
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// FA Spooling状态
        /// </summary>
        int SpoolingState { get; }
        /// <summary>
        /// Spooling counters and times are exposed as strings and are meant to be read together
        /// with SpoolingState, which is the only numeric spooling indicator here.
        /// </summary>
        string SpoolingActual { get; }
        string SpoolingTotal { get; }
        string SpoolingFullTime { get; }
        string SpoolingStartTime { get; }
        /// <summary>
        /// Whether spooling is enabled at all. When it is false, the spooling counters above carry
        /// no meaningful progress.
        /// </summary>
        bool IsSpoolingEnable { get; }

        /// <summary>
        /// 初始化FA
        /// </summary>
        /// <param name="modelFile">E30-E157的配置檔案地址</param>
        /// <param name="paras">以名值對方式傳入的參數</param>
        void Initialize(string modelFile, Dictionary<string, object> paras);

        /// <summary>
        /// 關閉FA
        /// </summary>
        void Terminate();

        /// <summary>
        ///E30-E157的状态机操作，使Host和FA可以通讯
        /// </summary>
        void Enable();

        /// <summary>
        ///E30-E157的状态机操作，使Host和FA断开
        /// </summary>
        void Disable();

        /// <summary>
        /// 切本地
        /// </summary>
        void SetLocalControl();

        /// <summary>
        /// 切遠端
        /// </summary>
        void SetRemoteControl();

        /// <summary>
        /// 上传E30-E157事件
        /// </summary>
        /// <param name="eventName">事件ID</param>
        /// <param name="objDvid">要上传的dvid的名值對</param>
        void NotifyEvent(string eventName, Dictionary<string, object> objDvid);

        /// <summary>
        /// 上传E30-E157警告
        /// </summary>
        /// <param name="alarmName">报警事件名</param>
        /// <param name="objDvid">要上传的dvid的名值對</param>
        void NotifyAlarm(string alarmName, Dictionary<string, object> objDvid = null);
    }
}
