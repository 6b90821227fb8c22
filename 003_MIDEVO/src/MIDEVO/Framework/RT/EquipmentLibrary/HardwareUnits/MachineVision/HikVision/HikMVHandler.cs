/*
 * Carries one command to HikMVConnection and copies the parsed reply back into the owning HikMV.
 * An acknowledged, non-error HikMessage finishes the handler and sets Data, RawMessage and
 * IsResponded and clears IsProcessing. An acknowledged error reply leaves the handler in ACKED and
 * reports it unhandled.
 */
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Communications;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision
{
    public class HikMVHandler : HandlerBase
    {
        public HikMV Device { get; }

        public string _command;
        #region CONSTRUCTOR
        public HikMVHandler(HikMV device, string command) : base(command)
        {
            Device = device;
            _command = command;
            this.Name = command;
        }
        #endregion
        #region Overrides
        public override bool HandleMessage(MessageBase msg, out bool handled)
        {
            HikMessage hikMsg = msg as HikMessage;
            this.ResponseMessage = msg;

            if (hikMsg.IsAck)
            {
                SetState(EnumHandlerState.ACKED);

                if (msg.IsError)
                {
                   
                }
                else
                {
                    SetState(EnumHandlerState.FINISHED);

                    //收到回复
                    handled = true;
                    Device.Data = hikMsg.paras;
                    Device.RawMessage = hikMsg.RawMessage;
                    // IsResponded takes Result, so an NG reply still finishes the command and
                    // clears IsProcessing, but leaves IsResponded false.
                    Device.IsResponded = hikMsg.Result;
                    Device.IsProcessing = false;
                    return true;
                }
            }

            handled = false;
            return false;
        }
        #endregion
    }
}
