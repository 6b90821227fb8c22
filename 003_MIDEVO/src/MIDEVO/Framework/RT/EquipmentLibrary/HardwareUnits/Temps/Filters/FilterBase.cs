/*
 * Wraps a filter step so that each raw sample is first recorded in a bounded, timestamped queue
 * and then passed to HandleFilter. If that step throws, the raw sample is returned unchanged and
 * the error is logged through an edge trigger rather than on every failing call. Reset empties the
 * queue and resets the trigger.
 */
using System;
using System.Collections.Generic;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters
{
    public abstract partial class FilterBase:IFilter, IDisposable
    {
        protected readonly string ScBase;
        private readonly R_TRIG _rTrigFilterError = new R_TRIG();
        protected readonly Queue<TempPoint> DataBuffer = new Queue<TempPoint>();

        /// <summary>
        /// Cap on DataBuffer: once 100,000 points are held, each new sample drops the oldest one
        /// first, so the queue never grows past this count.
        /// </summary>
        private const int MAX_BUFFER_SIZE = 100_000;

        public FilterBase(string module,string filterName, string scBasePath)
        {
            Module = module;
            FilterName = filterName;
            ScBase = scBasePath;
        }

        public string Module { get; }

        public string FilterName { get; }

        public virtual bool Initialize(out string reason)
        {
            reason = "";
            return true;
        }

        public virtual double Update(double data)
        {
            if (DataBuffer.Count >= MAX_BUFFER_SIZE)
                DataBuffer.Dequeue();
            DataBuffer.Enqueue(new TempPoint(data));
            try
            {
                double temp = HandleFilter(data);
                _rTrigFilterError.CLK = false;
                return temp;
            }
            catch(Exception ex)
            {
                // Logging is gated on the trigger output so that a filter which keeps failing does
                // not flood the log, and a successful call sets CLK back to false.
                _rTrigFilterError.CLK = true;
                if (_rTrigFilterError.Q)
                    LOG.Error($"{FilterName} Filter error, {ex.Message}", ex);
                return data;
            }
        }

        public virtual void Reset()
        {
            DataBuffer.Clear();
            _rTrigFilterError.RST = true;
        }

        public void Dispose()
        {
            DataBuffer?.Clear();
        }
    }
}
