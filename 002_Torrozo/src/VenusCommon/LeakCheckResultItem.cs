/*
 * Carries one leak check record as read back from the result XML, marked for both binary and
 * data-contract serialization. Mode and status are plain strings here, not the LeakCheckMode or
 * LeakCheckStatus enums.
 */
using System;
using System.Runtime.Serialization;

namespace VenusCommon
{
    [Serializable, DataContract]
    public class LeakCheckResultItem
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int StartPressure { get; set; }
        [DataMember]
        public int StopPressure { get; set; }
        [DataMember]
        public int LeakCheckTime { get; set; }
        [DataMember]
        public string LeakCheckStatus { get; set; }
        [DataMember]
        public string LeakCheckMode { get; set; }
        [DataMember]
        public double LeakRate { get; set; }
    }
}
