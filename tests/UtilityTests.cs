/*
 * Checks that a ReleaseVersion survives an XML round trip and a CloneUtil copy still equal to the
 * original, that its comparison operators order and null-compare as expected, and that CloneUtil
 * copies an ArrayList's mixed items.
 */
using System;
using System.Collections;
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
            ReleaseVersion none = null;
            Assert.True(none == null);
            Assert.Equal(new ReleaseVersion(), new ReleaseVersion().Clone());
            // WithList exists only to give CloneUtil an ArrayList property holding both an int and
            // a string.
            var listClone = (WithList)CloneUtil.CloneObject(new WithList { Items = new ArrayList { 1, "a" } });
            Assert.Equal(new object[] { 1, "a" }, listClone.Items.ToArray());
        }

        public class WithList
        {
            public ArrayList Items { get; set; }
        }
    }
}
