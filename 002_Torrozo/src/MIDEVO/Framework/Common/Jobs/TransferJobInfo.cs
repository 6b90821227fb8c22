/*
 * Holds the data for a wafer transfer job: TransferJobInfo describes the job as a whole and
 * carries a list of CarrierPara entries, each giving a carrier's stocker, target port, slot map
 * and a set of status flags. Neither class has logic beyond the constructor, so other code sets
 * and reads the flags. Only members marked DataMember take part in data-contract serialization, so
 * CarrierParas is left out of it.
 */
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.Jobs
{
    /// <summary>
    /// 传片载具参数对象类
    /// </summary>
    public class CarrierPara
    {
        public ModuleName Stocker { get; set; }

        public ModuleName TargetPort { get; set; }

        public CarrierType CarrierType { get; set; }

        public string CarrierID { get; set; }

        public int WaferCount { get; set; }

        public string SlotMap { get; set; }
        /// <summary>
        /// 搬运过程，是否比对wafer
        /// </summary>
        public bool IsCompareWithSlotMap { get; set; }

        /// <summary>
        /// 是否已经映射，默认false，需要zone自动调用map函数
        /// </summary>
        public bool IsMapped { get; set; }

        /// <summary>
        /// 是否载入到Load模块
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// 是否从FrontOpenningUnify送出到stocker了
        /// </summary>
        public bool IsUnloaded { get; set; }

        public bool CassetteInPress { get; set; }

        public bool CassetteOutPress { get; set; }

        public bool CassetteInBuzzerOnTrig { get; set; }

        public bool CassetteOutBuzzerOnTrig { get; set; }

        public bool HasTrigEvent { get; set; }
    }

    [Serializable]
    [DataContract]
    public class TransferJobInfo
    {
        [DataMember]
        /// <summary>
        /// 传片任务
        /// </summary>
        public EnumTransferJobType Type { get; set; }



        [DataMember]
        /// <summary>
        /// 传片任务状态
        /// </summary>
        public EnumTransferJobState State { get; set; }

        [DataMember]
        /// <summary>
        /// 传片任务名称
        /// </summary>
        public string Name { get; set; }

        [DataMember]
        /// <summary>
        /// 传送Batch名称
        /// </summary>
        public string BatchName { get; set; }

        /// <summary>
        /// The constructor fills this with a fresh Guid, so each new instance gets its own
        /// identifier, while a deserialized instance takes the stored value.
        /// </summary>
        [DataMember]
        public Guid InnerId { get; set; }

        /// <summary>
        /// 参数对象，传片由外部机台系统或者上位机构造
        /// </summary>
        public List<CarrierPara> CarrierParas { get; set; }

        /// <summary>
        /// This is the job-level carrier type, separate from each CarrierPara.CarrierType, and
        /// nothing here keeps the two in agreement.
        /// </summary>
        [DataMember]
        public CarrierType CarrierType { get; set; }

        [DataMember]
        public DateTime BeginTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Sets the starting state to Created. Data-contract and binary deserialization do not run
        /// this constructor, so State and InnerId on a deserialized job come from the stored
        /// values.
        /// </summary>
        public TransferJobInfo()
        {
            State = EnumTransferJobState.Created;
            InnerId = Guid.NewGuid();
        }
    }
}
