using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.Common.Equipment;

namespace MIDEVO.Framework.Common.SubstrateTrackings
{
    /// <summary>
    /// The state of a wafer found in a slot.
    /// </summary>
    public enum WaferStatus
    {
        Unknown,
        Normal,
        Crossed,
    }

    /// <summary>
    /// The wafer in one slot of a module; IsEmpty when there is none.
    /// </summary>
    public class WaferInfo
    {
        public bool IsEmpty { get; set; } = true;
        public WaferStatus Status { get; set; }
        public string WaferID { get; set; }
        public string LotID { get; set; }
    }

    /// <summary>
    /// The wafers in the slots of each module (slots counted from 0).
    /// </summary>
    public class WaferManager
    {
        /// <summary>
        /// The slots of a carrier, the fewest GetWafers lists.
        /// </summary>
        private const int CarrierSlots = 25;

        private readonly Dictionary<ModuleName, Dictionary<int, WaferInfo>> _wafers = new Dictionary<ModuleName, Dictionary<int, WaferInfo>>();

        /// <summary>
        /// One entry per slot, empty slots included, up to the highest slot holding a wafer and at
        /// least 25.
        /// </summary>
        public WaferInfo[] GetWafers(ModuleName module)
        {
            lock (_wafers)
            {
                var slots = Slots(module);
                int count = slots.Count == 0 ? CarrierSlots : System.Math.Max(CarrierSlots, slots.Keys.Max() + 1);
                return Enumerable.Range(0, count).Select(i => slots.TryGetValue(i, out WaferInfo wafer) ? wafer : new WaferInfo()).ToArray();
            }
        }

        public void CreateWafer(ModuleName module, int slot, WaferStatus status)
        {
            lock (_wafers)
                Slots(module)[slot] = new WaferInfo { IsEmpty = false, Status = status };
        }

        /// <summary>
        /// Empties count slots from slot on.
        /// </summary>
        public void DeleteWafer(ModuleName module, int slot, int count)
        {
            lock (_wafers)
            {
                for (int i = slot; i < slot + count; i++)
                    Slots(module).Remove(i);
            }
        }

        public void UpdateWaferId(ModuleName module, int slot, string waferId)
        {
            lock (_wafers)
            {
                if (Slots(module).TryGetValue(slot, out WaferInfo wafer))
                    wafer.WaferID = waferId;
            }
        }

        public void UpdateWaferLotId(ModuleName module, int slot, string lotId)
        {
            lock (_wafers)
            {
                if (Slots(module).TryGetValue(slot, out WaferInfo wafer))
                    wafer.LotID = lotId;
            }
        }

        private Dictionary<int, WaferInfo> Slots(ModuleName module)
        {
            if (!_wafers.ContainsKey(module))
                _wafers[module] = new Dictionary<int, WaferInfo>();
            return _wafers[module];
        }
    }

    /// <summary>
    /// Where each carrier is, by carrier ID.
    /// </summary>
    public class CarrierManager
    {
        private readonly Dictionary<string, string> _locations = new Dictionary<string, string>();

        /// <summary>
        /// Records that the carrier with that ID is at the module, replacing what was there.
        /// </summary>
        public void UpdateCarrierId(string module, string carrierId)
        {
            lock (_locations)
            {
                foreach (var key in _locations.Where(p => p.Value == module).Select(p => p.Key).ToList())
                    _locations.Remove(key);
                _locations[carrierId] = module;
            }
        }

        /// <summary>
        /// The module the carrier is at; null for a carrier not known.
        /// </summary>
        public string GetLocationByCarrierId(string carrierId)
        {
            lock (_locations)
                return _locations.TryGetValue(carrierId, out string module) ? module : null;
        }
    }
}
