using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace MIDEVO.Framework.Common.FAServices.E94s
{
    /// <summary>
    /// Process Job Data
    /// </summary>
    [Serializable]
    [DataContract]
    public class FAProcessJob : NotifiableItem
    {
        /// <summary>
        /// GUID
        /// </summary>
        [DataMember]
        public string ObjectId { get; set; }

        /// <summary>
        /// Carrier Id
        /// </summary>
        [DataMember]
        public string CarrierId { get; set; }

        /// <summary>
        /// Recipe Name
        /// </summary>
        [DataMember]
        public string RecID { get; set; }

        /// <summary>
        /// Process Job Status
        /// </summary>
        [DataMember]
        public string ProcessState { get; set; }

        /// <summary>
        /// Unset times keep DateTime.MinValue, because DateTime is a value type.
        /// </summary>
        [DataMember]
        public DateTime CreateTime { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public DateTime CompleteTime { get; set; }
    }
}
