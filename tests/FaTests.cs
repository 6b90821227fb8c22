using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FabConnect.SecsGemInterface.Application;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.FA.Core.FAControl;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// Factory automation as the start joins it, the factory host played through the SECS/GEM
    /// driver stand-in. One class, so the tests share the GEM states one at a time.
    /// </summary>
    [Collection("Scheduler")]
    public class FaTests
    {
        private readonly EquipmentController _host;
        private readonly FAJobController _fa = Singleton<FAJobController>.Instance;

        public FaTests()
        {
            Rt.Started();
            _host = EquipmentController.Current;
            Send(1, 13, b => b.AddList());
            Send(1, 17, b => { });
            OP.DoOperation("FACommand", "FARemote");
        }

        [Fact]
        public void RemoteCommandsReachTheSchedulerWithTheirParameters()
        {
            var s2f42 = Send(2, 41, b => Command(b, "create-job", ("JobId", "FA-J1"), ("Module", "LP1")));
            var s2f50 = Send(2, 49, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                b[0].Add("OBJSPEC", "", SECsFormat.ASCII);
                b[0].Add("RCMD", "START", SECsFormat.ASCII);
                b[0].Add(Parameters(("JobId", "FA-J1")));
            });

            Assert.Equal(0, s2f42.DataItem[0][0][0].ToInt());
            Assert.Equal(0, s2f50.DataItem[0][0].ToInt());
            Assert.Equal("Started", ((Dictionary<string, string>)DATA.Poll("Scheduler.Jobs"))["FA-J1"]);
        }

        [Fact]
        public void RemoteCommandRefusalsCarryTheirCode()
        {
            Assert.Equal(1, Send(2, 41, b => Command(b, "FLY")).DataItem[0][0][0].ToInt());
            Assert.Equal(3, Send(2, 41, b => Command(b, "START")).DataItem[0][0][0].ToInt());
            Assert.Equal(2, Send(2, 41, b => Command(b, "START", ("JobId", "NoSuchJob"))).DataItem[0][0][0].ToInt());
        }

        [Fact]
        public void EquipmentConstantsAreReadAndWrittenThroughTheSettings()
        {
            int before = SC.GetValue<int>("FA.MaxPRJobSpace");
            var s2f16 = Send(2, 15, b => SetConstant(b, 101, (uint)before + 1));
            var s2f14 = Send(2, 13, b => { b.AddList(); b[0].Add("ECID", 101u, SECsFormat.UInt4); b[0].Add("ECID", 5u, SECsFormat.UInt4); });

            Assert.Equal(0, s2f16.DataItem[0].ToInt());
            Assert.Equal(before + 1, SC.GetValue<int>("FA.MaxPRJobSpace"));
            Assert.Equal((before + 1).ToString(), s2f14.DataItem[0][0].ToString());
            Assert.Equal("false", s2f14.DataItem[0][1].ToString());
            Send(2, 15, b => SetConstant(b, 101, (uint)before));
        }

        [Fact]
        public void EquipmentConstantRefusalsCarryTheirCode()
        {
            Assert.Equal(1, Send(2, 15, b => SetConstant(b, 999, 1u)).DataItem[0].ToInt());
            Assert.Equal(3, Send(2, 15, b => SetConstant(b, 101, "many")).DataItem[0].ToInt());
        }

        [Fact]
        public void LoopbackEchoesTheData()
        {
            var s2f26 = Send(2, 25, b => b.Add("ABS", new byte[] { 1, 2, 3 }, SECsFormat.Byte));

            Assert.Equal(26, s2f26.Function);
            Assert.Equal("1 2 3", s2f26.DataItem[0].ToString());
        }

        [Fact]
        public void TerminalMessagesComeInAndGoOut()
        {
            var s10f4 = Send(10, 3, b =>
            {
                b.Add(new SECsDataItem(SECsFormat.List) { Name = "Ln" });
                b["Ln"].Add("TID", (byte)0, SECsFormat.Byte);
                b["Ln"].Add("TEXT", "Lot L1 on hold", SECsFormat.ASCII);
            });
            Assert.Equal(0, s10f4.DataItem[0].ToInt());
            Assert.Equal("Lot L1 on hold", DATA.Poll("System.RecvMsgFromHost"));

            var s10f6 = Send(10, 5, b =>
            {
                b.AddList();
                b[0].Add("TID", (byte)0, SECsFormat.Byte);
                b[0].AddList();
                b[0][1].Add("TEXT", "line 1", SECsFormat.ASCII);
                b[0][1].Add("TEXT", "line 2", SECsFormat.ASCII);
            });
            Assert.Equal(0, s10f6.DataItem[0].ToInt());
            Assert.Equal("line 1" + Environment.NewLine + "line 2", DATA.Poll("System.RecvMsgFromHost"));

            int mark = _host.HostInbox().Length;
            Assert.True(OP.DoOperation("FACommand", "FASendTerminalMessage", "Door open"));
            Assert.Equal("Door open", Await(mark, m => m.Stream == 10 && m.Function == 1).DataItem[0]["TEXT"].Value);
        }

        [Fact]
        public void RecipesAreListedAndSent()
        {
            const string demo = "Furnace\\Process\\Demo";
            var s7f20 = Send(7, 19, b => { });
            var s7f6 = Send(7, 5, b => b.Add("PPID", demo, SECsFormat.ASCII));
            var s7f2 = Send(7, 1, b => { b.AddList(); b[0].Add("PPID", demo, SECsFormat.ASCII); b[0].Add("LENGTH", 100u, SECsFormat.UInt4); });
            var s7f26 = Send(7, 25, b => b.Add("PPID", demo, SECsFormat.ASCII));

            Assert.Contains(demo, Enumerable.Range(0, s7f20.DataItem[0].Count).Select(i => s7f20.DataItem[0][i].ToString()));
            Assert.Contains("Name=\"Heat\"", s7f6.DataItem[0]["PPBODY"].ToString());
            Assert.Equal("1", s7f2.DataItem[0]["PPGNT"].ToString());
            Assert.Equal("Torrozo", s7f26.DataItem[0]["MDLN"].ToString());
            Assert.Equal("1001", s7f26.DataItem[0][3][1][0].ToString());
            Assert.Equal("Purge", s7f26.DataItem[0][3][1][1][1].ToString());
            Assert.Equal(0, Send(7, 5, b => b.Add("PPID", "NoSuchRecipe", SECsFormat.ASCII)).Function);
        }

        [Fact]
        public void EnabledEventIsReportedWithItsData()
        {
            int mark = _host.HostInbox().Length;
            _fa.NotifyEvent("PROC_START", new Dictionary<string, object> { { "PRJobID", "PJ-7" } });

            var s6f11 = Await(mark, m => IsEvent(m, 6));
            Assert.Equal("PJ-7", s6f11.DataItem[0][2][0][1][2].Value);
        }

        [Fact]
        public void EventIsDroppedWhenDisabledOrLocal()
        {
            Assert.Equal(0, Send(2, 37, b => EnableEvent(b, false)).DataItem[0].ToInt());
            int mark = _host.HostInbox().Length;
            _fa.NotifyEvent("PROC_START", null);
            Send(2, 37, b => EnableEvent(b, true));
            OP.DoOperation("FACommand", "FALocal");
            _fa.NotifyEvent("PROC_START", null);
            OP.DoOperation("FACommand", "FARemote");

            Thread.Sleep(600);
            Assert.DoesNotContain(_host.HostInbox().Skip(mark), m => IsEvent(m, 6));
        }

        [Fact]
        public void AlarmIsSetAndCleared()
        {
            int mark = _host.HostInbox().Length;
            _fa.NotifyAlarm("LoadRecipeError", null);
            var set = Await(mark, m => m.Stream == 5);
            mark = _host.HostInbox().Length;
            _fa.ClearAlarm("LoadRecipeError");
            var cleared = Await(mark, m => m.Stream == 5);

            Assert.Equal(128, set.DataItem[0]["ALCD"].ToInt());
            Assert.Equal(1, set.DataItem[0]["ALID"].ToInt());
            Assert.Equal(0, cleared.DataItem[0]["ALCD"].ToInt());
        }

        [Fact]
        public void ControlStateGoesLocalOfflineAndBackOnline()
        {
            OP.DoOperation("FACommand", "FALocal");
            Assert.Equal("Local", DATA.Poll("System.ControlStatus"));
            Assert.Equal(2, Send(2, 41, b => Command(b, "STOP")).DataItem[0][0].ToInt());

            int mark = _host.HostInbox().Length;
            OP.DoOperation("FACommand", "FAOffline");
            Assert.Equal("Offline", DATA.Poll("System.ControlStatus"));
            Await(mark, m => IsEvent(m, 4));
            Assert.Equal(0, Send(1, 1, b => { }).Function);

            Assert.Equal(0, Send(1, 17, b => { }).DataItem[0].ToInt());
            Assert.Equal("Local", DATA.Poll("System.ControlStatus"));
            OP.DoOperation("FACommand", "FARemote");
            Assert.Equal("Remote", DATA.Poll("System.ControlStatus"));
        }

        /// <summary>
        /// The host sends the message with the body built by body; the equipment's reply.
        /// </summary>
        private SECsMessage Send(int stream, int function, Action<SECsDataItem> body)
        {
            var primary = new SECsMessage(stream, function, true);
            body(primary.DataItem);
            return _host.HostSend(primary);
        }

        /// <summary>
        /// The first message the equipment sent after the first mark ones that matches.
        /// </summary>
        private SECsMessage Await(int mark, Func<SECsMessage, bool> match)
        {
            for (int i = 0; i < 50; i++)
            {
                var found = _host.HostInbox().Skip(mark).FirstOrDefault(match);
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No such message from the equipment");
        }

        private static bool IsEvent(SECsMessage message, int ceid)
        {
            return message.Stream == 6 && message.Function == 11 && message.DataItem[0]["CEID"].ToInt() == ceid;
        }

        /// <summary>
        /// S2F41: the command and its parameters.
        /// </summary>
        private static void Command(SECsDataItem body, string command, params (string name, object value)[] parameters)
        {
            body.AddList();
            body[0].Add("RCMD", command, SECsFormat.ASCII);
            body[0].Add(Parameters(parameters));
        }

        private static SECsDataItem Parameters(params (string name, object value)[] parameters)
        {
            var list = new SECsDataItem(SECsFormat.List);
            foreach (var (name, value) in parameters)
            {
                var parameter = new SECsDataItem(SECsFormat.List);
                parameter.Add("CPNAME", name, SECsFormat.ASCII);
                parameter.Add("CPVAL", value);
                list.Add(parameter);
            }
            return list;
        }

        private static void SetConstant(SECsDataItem body, uint ecid, object value)
        {
            body.AddList();
            body[0].AddList();
            body[0][0].Add("ECID", ecid, SECsFormat.UInt4);
            body[0][0].Add("ECV", value);
        }

        private static void EnableEvent(SECsDataItem body, bool enable)
        {
            body.AddList();
            body[0].Add("CEED", enable, SECsFormat.Boolean);
            body[0].AddList();
            body[0][1].Add("CEID", 6u, SECsFormat.UInt4);
        }
    }
}
