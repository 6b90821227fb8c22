using System;
using System.Threading;
using MIDEVO.Framework.Common.Utilities;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void VersionSerializedToXmlAndClonedComparesEqual()
        {
            var version = new ReleaseVersion(1, 2, 3, 4, "V", "rc");

            var copy = Serializer.DeserializeObjectFromXmlString<ReleaseVersion>(Serializer.SerializeObjectToXmlString(version));
            var clone = (ReleaseVersion)CloneUtil.CloneObject(version);

            Assert.True(copy == version);
            Assert.True(clone == version);
            Assert.True(new ReleaseVersion(1, 2, 4, 0) > version);
        }

        [Fact]
        public void PeriodicJobRunsUntilItsFunctionReturnsFalse()
        {
            int calls = 0;
            var job = new PeriodicJob(5, () => ++calls < 3, "test", true);

            Thread.Sleep(200);

            Assert.Equal(3, calls);
            job.Stop();
        }

        [Fact]
        public void TriggerGivesOneEdgeAndTimerTimesOut()
        {
            var trig = new R_TRIG();
            trig.CLK = true;
            Assert.True(trig.Q);
            trig.CLK = true;
            Assert.False(trig.Q);

            var timer = new DeviceTimer();
            Assert.True(timer.IsIdle());
            timer.Start(0);
            Thread.Sleep(20);
            Assert.False(timer.IsTimeout());
            timer.Start(10);
            Thread.Sleep(20);
            Assert.True(timer.IsTimeout());
        }
    }
}
