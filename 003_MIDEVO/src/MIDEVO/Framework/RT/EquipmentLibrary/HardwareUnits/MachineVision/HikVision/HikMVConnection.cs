/*
 * Turns the vision controller's text replies into HikMessage objects for HikMVHandler.
 * HikMVConnection sends through the TCP base unchanged and implements ParseResponse. An OK reply
 * becomes an array of numbers, while an NG or unrecognized reply is marked as failed.
 */
using MIDEVO.Framework.Common.Communications;
using Newtonsoft.Json;
using Torrozo.Core.RT.Log;
using System;
using System.Globalization;
using System.Linq;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision
{
    public class HikMessage: MessageBase
    {           
        /// <summary>
        /// 原始的接收报文信息
        /// </summary>
        public string RawMessage { get; set; } = "";

        /// <summary>
        /// 是否回传为OK，true:OK, false:NG
        /// </summary>
        public bool Result { get; set; } = false;

        /// <summary>
        /// Values after the colon of an OK reply; null for NG, unknown and empty replies.
        /// </summary>
        public double[] paras;
    }

    public class HikMVConnection : TCPPortConnectionBase
    {
        public HikMVConnection(string address, string newline = "\r", bool isAsciiMode = true) : base(address, newline, isAsciiMode)
        { 

        }

        public override bool SendMessage(string message)
        {
            return base.SendMessage(message);
        }

        /// <summary>
        /// 解析回复报文数据
        /// OK_1:-20.946668, 50.564167
        /// OK_1:129/OK_1:12.632
        /// </summary>
        /// <param name="rawText"></param>
        /// <returns></returns>
        protected override MessageBase ParseResponse(string rawText)
        {
            HikMessage msg = new HikMessage();
            msg.RawMessage = rawText;
            //格式不对，解析格式错误
            if (msg.RawMessage.Length == 0)
            {
                LOG.Error($"empty response");
                msg.IsFormatError = true;
                // An empty reply returns without IsResponse or IsAck set, so the handler does not
                // finish on it.
                return msg;
            }

            // Trace: "OK_1:-20.946668, 50.564167" splits on ':' to "-20.946668, 50.564167", then
            // on ',' into two strings. These parse with the invariant culture, leading space
            // allowed, to paras {-20.946668, 50.564167}. Only the text between the first and
            // second colon is read.
            if (msg.RawMessage.StartsWith("OK") && msg.RawMessage.Contains(":"))
            {
                try
                {
                    var parts = msg.RawMessage.Split(new[] { ':' });
                    var strVale = parts[1].Split(new[] { ',' });
                    msg.paras = new double[strVale.Length];
                    for (int i = 0; i < strVale.Length; ++i)
                    {
                        msg.paras[i] = Convert.ToDouble(strVale[i], CultureInfo.InvariantCulture);
                    }
                    // Result turns true only after every value parses; a bad number leaves Result
                    // false and paras partly filled.
                    msg.Result = true;
                }
                catch (Exception ex)
                {
                    LOG.Error("Convert Response Failed From Camera" + this.Address + "(" + msg.RawMessage + ")");
                    msg.RawMessage = "Convert Response Failed From Camera" + this.Address + "(" + msg.RawMessage + ")";
                }
            }
            else if (msg.RawMessage.StartsWith("NG"))
            {
                LOG.Error("NG Response From Camera" + this.Address);
            }
            else
            {
                LOG.Error("Unknown Response From Camera" + this.Address + "(" + msg.RawMessage + ")");
                msg.RawMessage = "Unknown Response From Camera" + this.Address + "(" + msg.RawMessage + ")";
            }

            // Every non-empty reply, OK or not, is marked as the acknowledged response so the
            // waiting handler completes; Result tells success from failure.
            msg.IsResponse = true;
            msg.IsAck = true;

            return msg;
        }
    }
}
