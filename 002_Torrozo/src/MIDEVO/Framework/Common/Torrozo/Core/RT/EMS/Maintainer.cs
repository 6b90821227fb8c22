/*
 * Base class for maintenance plans. It holds the shared monitoring state (start date, trigger
 * time, value, remaining and excess value, timeout flag and time past the deadline) that
 * subclasses update in their Monitor overrides, plus the item collection whose maintained counts
 * decide when a plan may reset. Subclass Monitor methods set _isTimeOut and then call
 * base.Monitor, which samples the processing flag and posts the deadline message through the
 * timeout trigger. UpdateInfo copies the state into one MaintainerInfo object, which GetInfo hands
 * out by reference. Reset raises OnSave, and sorting, enabling or removing items stamps
 * ReShapeItemHandShake so that MaintainerInfo.Update knows to replace its item list.
 */
using System;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;
using System.Collections.Generic;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    public class Maintainer : IMaintainer
    {
        public delegate bool Save();

        /// <summary>
        /// Raised by Reset after a subclass has started a new cycle; the bool returned by handlers
        /// is ignored.
        /// </summary>
        public event Save OnSave;

        /// <summary>
        /// Both counts are read live from the item collection, so they reflect the last
        /// CheckAllItemMaintained call.
        /// </summary>
        protected int _unMaintainedCount => _itemCollection.UnMaintainCount;
        protected int _totalCount => _itemCollection.Count;

        /// <summary>
        /// Starts false, so deadline messages post as info until the setting callback changes it.
        /// </summary>
        protected bool _isWarning = false;

        /// <summary>
        /// By default every plan reports processing; CoatingMaintainer and ProcessMaintainer
        /// replace this only for PM1 and PM2.
        /// </summary>
        protected Func<bool> _getProcessing = () => true;

        protected MaintainerInfo _info = new MaintainerInfo();
        protected DateTime _startDate = DateTime.Now;

        /// <summary>
        /// The time the plan crossed its limit, or for time-based plans the computed deadline; null
        /// until set.
        /// </summary>
        protected DateTime? _trigDate = null;
        protected double _value = 0;
        protected double _valueElapsed = 0;
        protected double _valueExceed = 0;
        protected bool _isTimeOut = false;
        /// <summary>
        /// Seconds past the deadline; UpdateInfo converts this to the display unit.
        /// </summary>
        protected double _timeExceed = 0;

        /// <summary>
        /// Monitor feeds _isTimeOut into CLK and posts a deadline message whenever Q is true.
        /// </summary>
        protected readonly R_TRIG _trigTimeOut = new R_TRIG();

        /// <summary>
        /// Overwritten by both parameterised constructors, so this value only applies to a plan
        /// built with the parameterless one.
        /// </summary>
        protected double _threshold = 1000000;

        protected MaintainerItemCollection _itemCollection = new MaintainerItemCollection();

        /// <summary>
        /// Indicates whether the PM is processing
        /// </summary>
        protected bool _isProcessing = false;

        public Maintainer()
        {
            // Reparsed on every change; an unparsable value makes TryParse write false. When true,
            // deadline messages go out as info, otherwise as warnings.
            SC.RegisterValueChangedCallback("System.IgnoreMaintainTimeOutWarning",
                newValue => { bool.TryParse(newValue.ToString(), out _isWarning); _isWarning = !_isWarning; });
            _itemCollection = new MaintainerItemCollection();
        }

        public Maintainer(
            MaintainerItemCollection item,
            string name,
            string module,
            int index,
            string description,
            bool enabled,
            DateTime startdate,
            double threshold,
            TimeUnit timedisplayunit)
        {
            // Same setting callback as the parameterless constructor; each instance registers its
            // own.
            SC.RegisterValueChangedCallback("System.IgnoreMaintainTimeOutWarning",
                newValue => { bool.TryParse(newValue.ToString(), out _isWarning); _isWarning = !_isWarning; });
            _itemCollection = item;
            _threshold = threshold;
            _startDate = startdate;
            // The info takes its item list from the collection, and its Type stays unset for the
            // subclass to fill.
            _info = new MaintainerInfo(_itemCollection.GetAllItemInfos(), name,
                module, index, description, enabled, startdate, threshold, timedisplayunit);
        }

        public Maintainer(MaintainerItemCollection item, MaintainerInfo info, DateTime startdate, double threshold)
        {
            SC.RegisterValueChangedCallback("System.IgnoreMaintainTimeOutWarning",
                newValue => { bool.TryParse(newValue.ToString(), out _isWarning); _isWarning = !_isWarning; });
            _itemCollection = item;
            _threshold = threshold;
            _startDate = startdate;
            // Settings come from the stored info; Type is left for the subclass constructor to
            // set.
            _info = new MaintainerInfo(_itemCollection.GetAllItemInfos(), info, startdate, threshold);
        }


        /// <summary>
        /// Subclasses call this last, after starting a new cycle, so OnSave handlers see the reset
        /// state.
        /// </summary>
        public virtual bool Reset()
        {
            OnSave?.Invoke();
            return true;
        }

        /// <summary>
        /// Validation only: the base never stores the threshold, so overrides assign _threshold
        /// after this returns true.
        /// </summary>
        public virtual bool SetThreshold(double threshold, params object[] args)
        {
            if (threshold <= 0)
            {
                EV.PostWarningLog("Maintenance",
                    $"threshold must be greater than zero");
                return false;
            }

            return true;
        }

        public virtual void Monitor()
        {
            // A null delegate counts as not processing.
            _isProcessing = _getProcessing?.Invoke() ?? false;
            _trigTimeOut.CLK = _isTimeOut;
            if (_trigTimeOut.Q)
            {
                if (_isWarning)
                    EV.PostWarningLog("Maintenance",
                        $"Plan {_info.Name} reach the deadline, please check as soon as possible.");
                else
                    EV.PostInfoLog("Maintenance",
                        $"Plan {_info.Name} reach the deadline, please check as soon as possible.");
            }
        }

        public virtual void UpdateInfo()
        {
            _info.StartDate = _startDate;
            _info.IsTrigger = _isTimeOut;
            _info.IsProcessing = _isProcessing;
            _info.TrigDate = _trigDate;
            _info.UnMaintainedCount = _unMaintainedCount;
            _info.TotalCount = _totalCount;
            // _timeExceed is held in seconds and is converted here to the plan's display unit.
            _info.TimeExceed = DateTimeHelper.SecondsTransform(_timeExceed, _info.TimeDisplayUnit);
        }

        /// <summary>
        /// Stamping the handshake tells MaintainerInfo.Update on a receiving copy to take the
        /// reordered item list whole instead of matching items by UID.
        /// </summary>
        public void SortItemInfo()
        {
            _itemCollection.SortInfo();
            _info.ReShapeItemHandShake = DateTime.Now;
        }


        public virtual bool SetStartDate(DateTime t)
        {
            return true;
        }

        /// <summary>
        /// Reset is allowed only when no item is unmaintained, so a plan with no items also passes.
        /// </summary>
        public virtual bool CanReset()
        {
            return (_unMaintainedCount == 0);
        }

        public List<MaintainerItem> GetAllMaintainerItems()
        {
            return _itemCollection.GetAllItems();
        }

        /// <summary>
        /// Records a maintained date for one item and returns the collection's result; the item
        /// list keeps its shape, so no handshake stamp is made.
        /// </summary>
        public bool SetMaintain(string itemuid, DateTime date)
        {
            if (_itemCollection.SetMaintain(itemuid, date))
            {
                return true;
            }

            return false;
        }

        public bool SetMaintainerItemEnable(string itemuid, bool enable)
        {
            if (_itemCollection.SetMaintainerItemEnable(itemuid, enable))
            {
                // Enabling or disabling an item counts as a list change, so receivers replace
                // their item list.
                _info.ReShapeItemHandShake = DateTime.Now;
                return true;
            }

            return false;
        }

        public void AddMaintainerItem(MaintainerItem item)
        {
            _itemCollection.AddMaintainerItem(item);
        }

        /// <summary>
        /// Only a successful removal stamps the handshake.
        /// </summary>
        public void RemoveMaintainerItem(string uid)
        {
            if (_itemCollection.RemoveMaintainerItem(uid))
            {
                _info.ReShapeItemHandShake = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns the live instance, not a copy, so callers see every later UpdateInfo.
        /// </summary>
        public MaintainerInfo GetInfo()
        {
            return _info;
        }

        /// <summary>
        /// Compares the type as well as the name and module.
        /// </summary>
        public bool EqualsNameModule(string type, string name, string module)
        {
            return _info.EqualsTypeNameModule(type, name, module);
        }
    }
}
