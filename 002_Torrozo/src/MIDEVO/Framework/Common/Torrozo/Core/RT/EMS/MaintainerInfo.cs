/*
 * Data contracts that carry a maintenance plan's state and its items between the maintainer
 * objects and their consumers. MaintainerInfo holds a plan's settings and latest monitoring
 * figures along with a list of MaintainerItemInfo entries, and each entry wraps a
 * MaintainerItemConfigInfo holding the item's static settings. Update merges a received copy into
 * an existing instance: scalar fields are overwritten, and ReShapeItemHandShake decides whether
 * the item list is merged by UID or replaced. Members without DataMember, such as ShortType,
 * DisplayName and IsSelected, are not serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    [Serializable, DataContract]
    public class MaintainerInfo : NotifiableItem, ICloneable
    {
        [DataMember]
        public string Type { get; set; } //维护计划类型
        /// <summary>
        /// Strips every occurrence of "Maintainer" from Type, so "CoatingMaintainer" gives
        /// "Coating"; Type must be set first.
        /// </summary>
        public string ShortType => Type.Replace("Maintainer", "");

        [DataMember]
        public string Name { get; set; } //维护名称
        [DataMember]
        public string Module { get; set; } //维护机台
        /// <summary>
        /// For example "Coating:Plan1-PM1"; when Module is empty, the dash and module are dropped.
        /// </summary>
        public string DisplayName => $"{ShortType}:{Name}{(Module == "" ? "" : $"-{Module}")}";

        [DataMember]
        public int Index { get; set; } //Preventive Maintenance Index
        [DataMember]
        public string Description { get; set; } //描述
        [DataMember]
        public bool Enable { get; set; } //使能
        [DataMember]
        public bool IsTrigger { get; set; } //已触发
        [DataMember]
        public bool IsProcessing { get; set; } //是否正在运行工艺(Chamber)
        [DataMember]
        public DateTime StartDate { get; set; } //开始时间
        [DataMember]
        public double Value { get; set; } //当前值
        [DataMember]
        public double Threshold { get; set; } //阈值
        [DataMember]
        public double TimeExceed { get; set; }
        [DataMember]
        public TimeUnit TimeDisplayUnit { get; set; }
        [DataMember]
        public double ValueElapsed { get; set; }
        [DataMember]
        public double ValueExceed { get; set; }
        [DataMember]
        public DateTime? TrigDate { get; set; }
        [DataMember]
        public double UnMaintainedCount { get; set; }
        [DataMember]
        public double TotalCount { get; set; }
        /// <summary>
        /// UI selection state only; it has no DataMember, so it is not serialized.
        /// </summary>
        public bool IsSelected { get; set; } = false;
        [DataMember]
        public List<MaintainerItemInfo> MaintainerItemInfos { get; set; } = new List<MaintainerItemInfo>();
        /// <summary>
        /// Stamped whenever items are reordered, toggled or removed; Update compares stamps to
        /// choose between merging and replacing the item list.
        /// </summary>
        [DataMember]
        public DateTime ReShapeItemHandShake { get; set; } = DateTime.Now;

        public MaintainerInfo()
        {

        }

        /// <summary>
        /// Type is not set here; the maintainer subclass assigns it after construction.
        /// </summary>
        public MaintainerInfo(List<MaintainerItemInfo> items, string name, string module,
            int index, string description, bool enabled, DateTime startdate, double threshold, TimeUnit timedisplayunit)
        {
            Name = name;
            Module = module;
            Index = index;
            Description = description;
            Enable = enabled;
            TimeDisplayUnit = timedisplayunit;
            Threshold = threshold;
            StartDate = startdate;
            // The list is stored by reference, not copied.
            MaintainerItemInfos = items;
        }

        /// <summary>
        /// Copies the settings and the last exceed and elapsed figures from info. Type is set
        /// afterwards by the subclass constructor, and Value, IsTrigger, TrigDate and the counts by
        /// the next UpdateInfo.
        /// </summary>
        public MaintainerInfo(List<MaintainerItemInfo> items, MaintainerInfo info, DateTime startdate, double threshold)
        {
            Name = info.Name;
            Module = info.Module;
            Index = info.Index;
            Description = info.Description;
            Enable = info.Enable;
            TimeDisplayUnit = info.TimeDisplayUnit;
            Threshold = info.Threshold;
            StartDate = info.StartDate;
            MaintainerItemInfos = items;
            TimeExceed = info.TimeExceed;
            ValueExceed = info.ValueExceed;
            ValueElapsed = info.ValueElapsed;
        }

        public bool EqualsTypeNameModule(string type, string name, string module)
        {
            return Type == type && Name == name && Module == module;
        }

        /// <summary>
        /// Merges a received copy into this instance in place and raises a single change
        /// notification at the end.
        /// </summary>
        public void Update(MaintainerInfo newinfo)
        {
            Name = newinfo.Name;
            Type = newinfo.Type;
            Module = newinfo.Module;
            Index = newinfo.Index;
            Description = newinfo.Description;
            Enable = newinfo.Enable;
            StartDate = newinfo.StartDate;
            Threshold = newinfo.Threshold;
            IsTrigger = newinfo.IsTrigger;
            TrigDate = newinfo.TrigDate;
            TimeDisplayUnit = newinfo.TimeDisplayUnit;
            Value = newinfo.Value;
            TimeExceed = newinfo.TimeExceed;
            ValueElapsed = newinfo.ValueElapsed;
            ValueExceed = newinfo.ValueExceed;
            UnMaintainedCount = newinfo.UnMaintainedCount;
            TotalCount = newinfo.TotalCount;
            IsProcessing = newinfo.IsProcessing;

            // Equal stamps mean the item list kept its shape: items are updated in place by UID,
            // items missing from newinfo keep their old values, and items found only in newinfo
            // are not added.
            if (ReShapeItemHandShake == newinfo.ReShapeItemHandShake)
            {
                foreach (var item in MaintainerItemInfos)
                {
                    var newitem = newinfo.MaintainerItemInfos.Find((i) => i.UID == item.UID);

                    if (newitem != null)
                    {
                        item.Update(newitem);
                    }
                }
            }
            else
            {
                // A different stamp means items were reordered, toggled or removed, so the new
                // list is taken by reference along with its stamp.
                ReShapeItemHandShake = newinfo.ReShapeItemHandShake;
                MaintainerItemInfos = newinfo.MaintainerItemInfos;
            }

            InvokePropertyChanged();
        }

        /// <summary>
        /// Copies settings only: Value, the exceed and elapsed figures, the counts, IsTrigger,
        /// IsProcessing and the items are not carried over, and ReShapeItemHandShake takes the
        /// current time from its initializer.
        /// </summary>
        public object Clone()
        {
            return new MaintainerInfo()
            {
                Name = Name,
                Type = Type,
                Module = Module,
                Index = Index,
                Description = Description,
                Enable = Enable,
                StartDate = StartDate,
                Threshold = Threshold,
                TrigDate = TrigDate,
                TimeDisplayUnit = TimeDisplayUnit
            };
        }
    }

    [Serializable, DataContract]
    public class MaintainerItemConfigInfo : NotifiableItem, ICloneable
    {
        public MaintainerItemConfigInfo()
        {
        }

        /// <summary>
        /// FilePath defaults to an empty string when it is omitted.
        /// </summary>
        public MaintainerItemConfigInfo(string parentname, string mname, string uid, int index, string description,
            string defaultrecord, string filepath = "")
        {
            ParentName = parentname;
            Name = mname;
            UID = uid;
            Index = index;
            Description = description;
            DefaultRecord = defaultrecord;
            FilePath = filepath;
        }

        [DataMember]
        public string ParentName { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string UID { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DefaultRecord { get; set; }
        [DataMember]
        public string FilePath { get; set; }

        public object Clone()
        {
            return new MaintainerItemConfigInfo()
            {
                ParentName = ParentName,
                Name = Name,
                UID = UID,
                Index = Index,
                Description = Description,
                DefaultRecord = DefaultRecord,
                FilePath = FilePath
            };
        }
    }

    [Serializable, DataContract]
    public class MaintainerItemInfo : NotifiableItem
    {
      
        /// <summary>
        /// MaintainerItemInfo uid
        /// </summary>
        [DataMember]
        public string UID { get; set; }

        /// <summary>
        /// Enable or not
        /// </summary>
        [DataMember]
        public bool Enable { get; set; }

        [DataMember]
        public DateTime MaintainedDate { get; set; }
        [DataMember]
        public bool IsMaintained { get; set; }
        [DataMember]
        public MaintainerItemConfigInfo Config { get; set; }

        /// <summary>
        /// Writes into the existing Config object rather than replacing it; this item's own UID and
        /// Enable are not changed.
        /// </summary>
        public void Update(MaintainerItemInfo newinfo)
        {
            Config.Name = newinfo.Config.Name;
            Config.UID = newinfo.Config.UID;
            Config.Index = newinfo.Config.Index;
            Config.ParentName = newinfo.Config.ParentName;
            Config.Description = newinfo.Config.Description;
            Config.DefaultRecord = newinfo.Config.DefaultRecord;
            Config.FilePath = newinfo.Config.FilePath;
            MaintainedDate = newinfo.MaintainedDate;
            IsMaintained = newinfo.IsMaintained;
            InvokePropertyChanged();
        }
    }
}
