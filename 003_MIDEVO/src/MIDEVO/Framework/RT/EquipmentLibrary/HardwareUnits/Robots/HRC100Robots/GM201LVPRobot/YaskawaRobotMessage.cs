/*
 * A data holder on top of AsciiMessage with integer UNo and SeqNo, string fields for Status,
 * Ackcd, Command, ErrorCode and three event values, and a Data string array; it has no behavior of
 * its own.
 */
using MIDEVO.Framework.Common.Communications;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Robots.HRC100Robots.GM201LVPRobot
{
    public class YaskawaRobotMessage : AsciiMessage
    {
        public int UNo { get; set; }
        public int SeqNo { get; set; }
        public string Status { get; set; }
        public string Ackcd { get; set; }
        public string Command { get; set; }
        public string[] Data { get; set; }
        public string ErrorCode { get; set; }
        public string EvNo { get; set; }
        public string EvDate { get; set; }
        public string EvData { get; set; }
    }

}
