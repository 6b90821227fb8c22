/*
 * Names the three leak check outcomes, each marked for data-contract serialization by name.
 */
using System;
using System.Runtime.Serialization;

namespace VenusCommon
{
    [Serializable, DataContract]
    public enum LeakCheckStatus
    {
        [EnumMember]
        Failed,
        [EnumMember]
        Aborted,
        [EnumMember]
        Succeed
    }
}
