// Stand-in for FabConnect.SecsGemInterface.Application.MessageServices of the FabConnect SECS/GEM
// driver: builders of the messages the equipment sends (custom messages, terminal display,
// equipment constant acknowledge, event reports).
using System.Linq;
using System.Threading;
using FabConnect.SecsGemInterface.Common;

namespace FabConnect.SecsGemInterface.Application.MessageServices
{
    public class MessageServiceManager
    {
        public MessageServiceManager(EquipmentController controller)
        {
            CustomMessage = new CustomMessage();
            TerminalDisplay = new TerminalDisplay();
            ControlDiagnostic = new ControlDiagnostic();
            DataCollection = new DataCollection(controller);
        }

        public CustomMessage CustomMessage { get; }
        public TerminalDisplay TerminalDisplay { get; }
        public ControlDiagnostic ControlDiagnostic { get; }
        public DataCollection DataCollection { get; }
    }

    public class CustomMessage
    {
        /// <summary>
        /// An empty message; primaries (odd functions) expect a reply.
        /// </summary>
        public SECsMessage CreateMessage(int stream, int function)
        {
            return new SECsMessage(stream, function, function % 2 == 1);
        }
    }

    public class TerminalDisplay
    {
        /// <summary>
        /// S10F2 with ACKC10.
        /// </summary>
        public SECsMessage TerminalDisplayAcknowledge(int ack)
        {
            var message = new SECsMessage(10, 2);
            message.DataItem.Add("ACKC10", (byte)ack, SECsFormat.Byte);
            return message;
        }

        /// <summary>
        /// S10F1: terminal 0 and the text.
        /// </summary>
        public SECsMessage TerminalRequest(string text)
        {
            var message = new SECsMessage(10, 1, true);
            message.DataItem.AddList();
            message.DataItem[0].Add("TID", (byte)0, SECsFormat.Byte);
            message.DataItem[0].Add("TEXT", text, SECsFormat.ASCII);
            return message;
        }
    }

    public class ControlDiagnostic
    {
        /// <summary>
        /// S2F16 with EAC.
        /// </summary>
        public SECsMessage NewEquipmentConstantAcknowledge(int eac)
        {
            var message = new SECsMessage(2, 16);
            message.DataItem.Add("EAC", (byte)eac, SECsFormat.Byte);
            return message;
        }
    }

    public class DataCollection
    {
        private readonly EquipmentController _controller;
        private int _dataId;

        public DataCollection(EquipmentController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// S6F11 for the model's event: DATAID, CEID and one report (RPTID = CEID) with the
        /// current values of the event's variables.
        /// </summary>
        public SECsMessage EventReportSend(string eventName)
        {
            var collectionEvent = _controller.EquipmentModel.Events.First(e => e.logicalName == eventName);
            var message = new SECsMessage(6, 11, true);
            message.DataItem.AddList();
            var body = message.DataItem[0];
            body.Add("DATAID", (uint)Interlocked.Increment(ref _dataId), SECsFormat.UInt4);
            body.Add("CEID", (uint)collectionEvent.id, SECsFormat.UInt4);
            var reports = new SECsDataItem(SECsFormat.List);
            if (collectionEvent.report.Count > 0)
            {
                var report = new SECsDataItem(SECsFormat.List);
                report.Add("RPTID", (uint)collectionEvent.id, SECsFormat.UInt4);
                var values = new SECsDataItem(SECsFormat.List);
                foreach (string name in collectionEvent.report)
                    values.Add(_controller.ReportValue(name));
                report.Add(values);
                reports.Add(report);
            }
            body.Add(reports);
            return message;
        }
    }
}
