/*
 * Holds a four-part version number with optional prefix and suffix text, and writes each property
 * through Set with that property's name. Equality compares all four numbers plus prefix and
 * suffix, ignoring case. The ordering operators compare only Major, Minor, Patch and Build, in
 * that order. ToString joins prefix and suffix to the dotted numbers with Hyphen. Clone and Update
 * copy the values into a new instance or onto an existing one.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;

namespace MIDEVO.Framework.Common.Utilities
{
    [Serializable]
    [DataContract]
    public class ReleaseVersion : NotifiableItem, ICloneable, IDeviceData
    {
        public ReleaseVersion()
        {
        }

        public ReleaseVersion(int major, int minor, int patch, int build, string prefix = "", string suffix = "")
        {
            Major = major;
            Minor = minor;
            Patch = patch;
            Build = build;
            // A null prefix or suffix is kept as null. The prefix loses only leading spaces; the
            // suffix loses spaces at both ends.
            Prefix = prefix == null ? null : prefix.TrimStart(' ');
            Suffix = suffix == null ? null : suffix.Trim(' ');
        }

        /// <summary>
        /// Defaults to "-", which instances made by the parameterless constructor or by Clone keep.
        /// It takes no part in equality, hashing or ordering.
        /// </summary>
        private string _hyphen = "-";

        [DataMember]
        public string Hyphen
        {
            get { return _hyphen; }
            set { Set(ref _hyphen, value, "Hyphen"); }
        }

        private int _major;

        [DataMember]
        public int Major { get { return _major; } set { Set(ref _major, value, "Major"); } }

        private int _minor;

        [DataMember]
        public int Minor { get { return _minor; } set { Set(ref _minor, value, "Minor"); } }

        private int _patch;

        [DataMember]
        public int Patch { get { return _patch; } set { Set(ref _patch, value, "Patch"); } }

        private int _build;

        [DataMember]
        public int Build { get { return _build; } set { Set(ref _build, value, "Build"); } }

        private string _prefix;

        [DataMember]
        public string Prefix { get { return _prefix; } set { Set(ref _prefix, value, "Prefix"); } }

        private string _suffix;

        [DataMember]
        public string Suffix { get { return _suffix; } set { Set(ref _suffix, value, "Suffix"); } }

        public static ReleaseVersion operator ++(ReleaseVersion ver)
        {
            if ((object)ver == null)
                throw new NullReferenceException();

            ver.Patch++;
            return ver;
        }

        public static bool operator ==(ReleaseVersion v1, ReleaseVersion v2)
        {
            // The casts to object make these null checks compare references, so they do not call
            // this operator again and recurse.
            if ((object)v1 == null && (object)v2 != null)
                return false;

            if ((object)v1 != null && (object)v2 == null)
                return false;

            if ((object)v1 == null)
                return true;   // Here it is, v1 == null && v2 == null

            // A null prefix and an empty prefix compare unequal here, because string.Compare ranks
            // null below every string. Suffixes behave the same way.
            return
                string.Compare(v1.Prefix, v2.Prefix, StringComparison.OrdinalIgnoreCase) == 0 &&
                string.Compare(v1.Suffix, v2.Suffix, StringComparison.OrdinalIgnoreCase) == 0 &&
                v1.Major == v2.Major &&
                v1.Minor == v2.Minor &&
                v1.Patch == v2.Patch &&
                v1.Build == v2.Build;
        }

        public static bool operator !=(ReleaseVersion v1, ReleaseVersion v2)
        {
            return !(v1 == v2);
        }

        public static bool operator >(ReleaseVersion v1, ReleaseVersion v2)
        {
            if ((object)v1 == null || (object)v2 == null)
                throw new NullReferenceException();

            if (v1.Major != v2.Major)
                return v1.Major > v2.Major;

            if (v1.Minor != v2.Minor)
                return v1.Minor > v2.Minor;

            if (v1.Patch != v2.Patch)
                return v1.Patch > v2.Patch;

            return v1.Build > v2.Build;
        }

        /// <summary>
        /// Follows the same order as the &gt; operator, but lets equal Build values pass.
        /// </summary>
        public static bool operator >=(ReleaseVersion v1, ReleaseVersion v2)
        {
            if ((object)v1 == null || (object)v2 == null)
                throw new NullReferenceException();

            if (v1.Major != v2.Major)
                return v1.Major > v2.Major;

            if (v1.Minor != v2.Minor)
                return v1.Minor > v2.Minor;

            if (v1.Patch != v2.Patch)
                return v1.Patch > v2.Patch;

            return v1.Build >= v2.Build;
        }

        public static bool operator <(ReleaseVersion v1, ReleaseVersion v2)
        {
            if ((object)v1 == null || (object)v2 == null)
                throw new NullReferenceException();

            if (v1.Major != v2.Major)
                return v1.Major < v2.Major;

            if (v1.Minor != v2.Minor)
                return v1.Minor < v2.Minor;

            if (v1.Patch != v2.Patch)
                return v1.Patch < v2.Patch;

            return v1.Build < v2.Build;
        }

        /// <summary>
        /// Returns false when either side is null, whereas the other three ordering operators throw
        /// in that case.
        /// </summary>
        public static bool operator <=(ReleaseVersion v1, ReleaseVersion v2)
        {
            if ((object)v1 == null || (object)v2 == null)
                return false;

            if (v1.Major != v2.Major)
                return v1.Major < v2.Major;

            if (v1.Minor != v2.Minor)
                return v1.Minor < v2.Minor;

            if (v1.Patch != v2.Patch)
                return v1.Patch < v2.Patch;

            return v1.Build <= v2.Build;
        }

        public override string ToString()
        {
            return (string.IsNullOrEmpty(Prefix) ? "" : Prefix + Hyphen) +
                string.Format("{0}.{1}.{2}.{3}", Major, Minor, Patch, Build) +
                (string.IsNullOrEmpty(Suffix) ? "" : Hyphen + Suffix);
        }

        /// <summary>
        /// Goes through the constructor, so the prefix and suffix are trimmed again. Hyphen is not
        /// passed on, so the clone gets "-".
        /// </summary>
        public object Clone()
        {
            return new ReleaseVersion(Major, Minor, Patch, Build, Prefix, Suffix);
        }

        public override bool Equals(object obj)
        {
            // A null argument, or one of any other type, gives false. Otherwise equality falls to
            // the == operator.
            ReleaseVersion other = obj as ReleaseVersion;
            if ((object)other == null)
                return false;

            return this == other;
        }

        public override int GetHashCode()
        {
            // The hash follows the parts used by equality, with prefix and suffix ignoring case.
            return unchecked(((Major * 31 + Minor) * 31 + Patch) * 31 + Build) ^
                StringComparer.OrdinalIgnoreCase.GetHashCode(Prefix ?? "") ^
                StringComparer.OrdinalIgnoreCase.GetHashCode(Suffix ?? "");
        }

        /// <summary>
        /// Does nothing when data is null or not a ReleaseVersion. Unlike Clone, it copies Hyphen
        /// too and applies no trimming, with each value going through its property setter.
        /// </summary>
        public void Update(IDeviceData data)
        {
            ReleaseVersion updatedata = data as ReleaseVersion;
            if ((object)updatedata != null)
            {
                Major = updatedata.Major;
                Minor = updatedata.Minor;
                Patch = updatedata.Patch;
                Build = updatedata.Build;
                Prefix = updatedata.Prefix;
                Suffix = updatedata.Suffix;
                Hyphen = updatedata.Hyphen;
            }
        }
    }
}
