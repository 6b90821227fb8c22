/*
 * Exercises three shared registries after the runtime start. Settings are read, changed, refused
 * and saved to the config folder. Operations are subscribed and then invoked by name. Data getters
 * are polled, and the test checks which of them are kept for database recording. The tests share
 * process-wide singletons, so their own keys carry a "Test." prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Xunit;

namespace Torrozo.Tests
{
    public class FrameworkTests
    {
        public FrameworkTests()
        {
            // xUnit builds a new instance for every test, so the runtime start runs before each
            // one.
            Rt.Started();
        }

        [Fact]
        public void SettingChangedFiresCallbackWithItsTypeAndIsSaved()
        {
            object received = null;
            // Keeps the new value in 1..50 and different from any current value in that range,
            // e.g. 50 becomes 1 and 7 becomes 8, so the change really fires the callback.
            int next = SC.GetValue<int>("System.EquipmentNo") % 50 + 1;
            SC.RegisterValueChangedCallback("System.EquipmentNo", v => received = v);

            Assert.True(SC.SetItemValue("System.EquipmentNo", next));

            Assert.IsType<int>(received);
            Assert.Equal(next, (int)received);
            // The file must hold the new value, which proves the change is written to System.xml
            // and not only kept in memory.
            Assert.Contains($"value=\"{next}\"", File.ReadAllText(PathManager.GetCfgDir() + "System.xml"));
        }

        [Fact]
        public void SettingRefusesUnknownNameAndWrongType()
        {
            int before = SC.GetValue<int>("System.EquipmentNo");

            Assert.False(SC.SetItemValue("System.NoSuchItem", 1));
            // "many" does not parse as an int, so the string setter refuses it, and the next check
            // proves the old value stays.
            Assert.False(SC.SetItemValueFromString("System.EquipmentNo", "many"));
            Assert.Equal(before, SC.GetValue<int>("System.EquipmentNo"));
            // The default argument is what comes back for a name with no setting.
            Assert.Equal(7, SC.GetValue("System.NoSuchItem", 7));
        }

        [Fact]
        public void OperationSubscribedIsInvokedWithItsArguments()
        {
            object[] got = null;
            OP.Subscribe("Test.Echo", (string cmd, object[] args) => { got = args; return true; });

            Assert.True(OP.DoOperation("Test.Echo", "a", 2));
            Assert.Equal(new object[] { "a", 2 }, got);
        }

        [Fact]
        public void OperationUnknownOrRefusedReturnsFalse()
        {
            // This handler takes an out reason and a time, so the test also shows that Subscribe
            // accepts that signature.
            OP.Subscribe("Test.Refuse", (out string reason, int time, object[] param) =>
            {
                reason = "not now";
                return false;
            });

            Assert.False(OP.DoOperation("Test.NoSuchOperation"));
            Assert.False(OP.DoOperation("Test.Refuse"));
        }

        [Fact]
        public void DataPolledGivesCurrentValueAndOnlySaveDbKeysAreRecorded()
        {
            int counter = 1;
            DATA.Subscribe("Test", "Counter", () => counter);
            DATA.Subscribe("Test.Hidden", () => counter, SubscriptionAttribute.FLAG.IgnoreSaving);
            // The counter is changed after subscribing, and the poll must read 5. So the getter
            // runs at poll time and its value is not stored on subscribe.
            counter = 5;

            Assert.Equal(5, DATA.Poll("Test.Counter"));
            Assert.Null(DATA.Poll("Test.NoSuchKey"));
            var recorded = DataManager.Instance.GetDBRecorderList();
            Assert.True(recorded.ContainsKey("Test.Counter"));
            Assert.False(recorded.ContainsKey("Test.Hidden"));
        }
    }
}
