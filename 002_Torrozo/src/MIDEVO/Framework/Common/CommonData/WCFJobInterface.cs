/*
 * Data contracts for the job lists published to the UI. Only the [DataMember] properties cross the
 * wire, each under its own property name, so renaming one breaks any client built on the old name.
 */
using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData
{
    /// <summary>
    /// A process job as published to the UI (data key ProcessJobs).
    /// </summary>
    [DataContract]
    public class WCFProcessJobInterface
    {
        [DataMember]
        public string ObjtID { get; set; }
        [DataMember]
        public string ObjType { get; set; }
        [DataMember]
        public string PJstate { get; set; }
        [DataMember]
        public string PRMtlType { get; set; }
        [DataMember]
        public bool PRProcessStart { get; set; }
        [DataMember]
        public string PRRecipeMethod { get; set; }
        [DataMember]
        public string RecID { get; set; }
        [DataMember]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// DateTime is not nullable, so a time that was never set holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime CompleteTime { get; set; }
    }

    /// <summary>
    /// A control job as published to the UI (data key ControlJobs).
    /// </summary>
    [DataContract]
    public class WCFControlJobInterface
    {
        [DataMember]
        public string ObjtID { get; set; }
        [DataMember]
        public string ObjType { get; set; }
        /// <summary>
        /// Serialized as lower-case state, unlike PJstate in the process job; each name is fixed by
        /// the wire, so keep its case.
        /// </summary>
        [DataMember]
        public string state { get; set; }
        [DataMember]
        public string ProcessingOrderMgmt { get; set; }
        [DataMember]
        public bool StartMethod { get; set; }
        [DataMember]
        public DateTime CreateTime { get; set; }
        [DataMember]
        public DateTime CompleteTime { get; set; }
    }
}
