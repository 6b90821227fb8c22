/*
 * Keeps a plan's items and tracks which are maintained, each item wrapping an info record built
 * from its config. Items are found by UID. CheckAllItemMaintained recomputes every item's flag
 * from its date, while SetMaintain marks one item directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    /// <summary>
    /// One item of a plan: done once it was maintained on or after the plan's start date.
    /// </summary>
    public class MaintainerItem
    {
        public MaintainerItem(MaintainerItemConfigInfo config, bool enable = true)
        {
            Info = new MaintainerItemInfo { UID = config.UID, Enable = enable, Config = config };
        }

        public string UID => Info.UID;

        public MaintainerItemInfo Info { get; }
    }

    /// <summary>
    /// The items of a plan.
    /// </summary>
    public class MaintainerItemCollection
    {
        private readonly List<MaintainerItem> _items = new List<MaintainerItem>();

        public int Count => _items.Count;

        /// <summary>
        /// Enabled items not maintained since the start date.
        /// </summary>
        public int UnMaintainCount => _items.Count(x => x.Info.Enable && !x.Info.IsMaintained);

        public List<MaintainerItemInfo> GetAllItemInfos()
        {
            return _items.Select(x => x.Info).ToList();
        }

        public List<MaintainerItem> GetAllItems()
        {
            return _items.ToList();
        }

        public void SortInfo()
        {
            // Orders items by config Index ascending, so indices 3, 1, 2 become 1, 2, 3; List.Sort
            // is not stable, so items with equal Index may swap.
            _items.Sort((a, b) => a.Info.Config.Index.CompareTo(b.Info.Config.Index));
        }

        public void CheckAllItemMaintained(DateTime startDate)
        {
            // Covers every item, enabled or not: one maintained on the 1st, with a start date of
            // the 5th, becomes not maintained.
            _items.ForEach(x => x.Info.IsMaintained = x.Info.MaintainedDate >= startDate);
        }

        public bool SetMaintain(string uid, DateTime date)
        {
            // Find returns the first match, and AddMaintainerItem accepts duplicate UIDs, so only
            // the first of duplicates changes.
            var item = _items.Find(x => x.UID == uid);
            if (item == null)
                return false;
            // Marks the item maintained whatever the date; a later CheckAllItemMaintained may
            // clear it again.
            item.Info.MaintainedDate = date;
            item.Info.IsMaintained = true;
            return true;
        }

        public bool SetMaintainerItemEnable(string uid, bool enable)
        {
            var item = _items.Find(x => x.UID == uid);
            if (item == null)
                return false;
            item.Info.Enable = enable;
            return true;
        }

        public void AddMaintainerItem(MaintainerItem item)
        {
            _items.Add(item);
        }

        public bool RemoveMaintainerItem(string uid)
        {
            // Removes every item with the UID and returns true when at least one was removed.
            return _items.RemoveAll(x => x.UID == uid) > 0;
        }
    }
}
