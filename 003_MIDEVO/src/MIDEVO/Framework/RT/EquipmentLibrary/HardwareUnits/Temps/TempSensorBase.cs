/*
 * Base for temperature sensor devices with a fixed number of channels. The constructor reads
 * MaxChannels and MinimalTemp from the device XML and detects simulator mode. When the device is
 * enabled, Initialize reads poll and log settings, creates TempBasFunction, allocates and
 * publishes the Temp array, runs the subclass's HandleInitialize and starts a periodic job. Each
 * tick of that job obtains one reading per channel, either from HandleReadTemp or from a simulated
 * sine wave, checks the count and copies the values into Temp.
 */
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Communications;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Hardware;
using System;
using System.Diagnostics;
using System.Xml;
using Torrozo.Core.RT.DataCenter;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps
{
    public abstract class TempSensorBase : BaseDevice, IDevice, IConnection, ITempSensor
    {
        // ReSharper disable once InconsistentNaming
        private readonly R_TRIG _rTrigReadTempFailed = new R_TRIG();

        protected readonly bool IsSimMode;
        protected bool IsEnableLog;

        /// <summary>
        /// 通讯地址
        /// </summary>
        public virtual string Address { get; protected set; }

        public virtual bool IsConnected { get; }

        /// <summary>
        /// If returned temp value under this value, we think the temp sensor have some problems.
        /// </summary>
        public double MinimalTemp { get; }

        /// <summary>
        /// MaxChannels of temperature inputs
        /// </summary>
        public int MaxChannels { get; }

        /// <summary>
        /// Read temperature
        /// </summary>
        public double[] Temp { get; private set; }

        protected TempBasFunction TempBasFunction;

        private PeriodicJob _tReadTemp;

        /// <summary>
        /// Period of the simulated wave in seconds. SINE_F is the matching angular frequency, 2π/5
        /// ≈ 1.257 rad/s.
        /// </summary>
        private const double SINE_T = 5;
        private const double SINE_F = 2 * Math.PI / SINE_T;
        private readonly Random _rndTempGen = new Random();
        private readonly Stopwatch _swSimSineWave = new Stopwatch();

        /// <summary>
        /// Each channel follows the same sine wave, shifted by π/3 per channel, scaled by peakPeak
        /// and offset by baseTemp, plus a random jitter in [0, jitter). With the defaults, a
        /// channel ranges from 800 − 200 = 600 up to 800 + 200 + 50 = 1050.
        /// </summary>
        private double[] RandomTemps(double baseTemp = 800, double peakPeak = 200, double jitter = 50)
        {
            double[] tempArray = new double[MaxChannels];

            for (int i = 0; i < MaxChannels; i++)
            {
                double time = _swSimSineWave.Elapsed.TotalSeconds;
                double temp = peakPeak * Math.Sin(SINE_F * time + i * Math.PI / 3);
                temp = baseTemp + temp + _rndTempGen.NextDouble() * jitter;
                tempArray[i] = temp;
            }
            return tempArray;
        }

        protected TempSensorBase(string module, XmlElement node, string ioModule = "")
            : base(module, node, ioModule)
        {
            IsSimMode = SC.SafeGetValue("System.IsSimulatorMode", false);
            RTrigs.Add(_rTrigReadTempFailed);

            string tmpMaxChannels = node.GetAttribute("MaxChannels");
            // A missing or non-integer MaxChannels attribute gives the default of 4. Likewise, a
            // missing or unparsable MinimalTemp falls back to 600.
            if (!string.IsNullOrEmpty(tmpMaxChannels) && int.TryParse(tmpMaxChannels, out int maxChannels))
            {
                MaxChannels = maxChannels;
            }
            else
            {
                MaxChannels = 4;
            }

            string tmpMinTemp = node.GetAttribute("MinimalTemp");
            if (!string.IsNullOrEmpty(tmpMinTemp) && double.TryParse(tmpMinTemp, out double minTemp))
            {
                MinimalTemp = minTemp;
            }
            else
            {
                MinimalTemp = 600;
            }

            if (IsSimMode)
                _swSimSineWave.Start();
        }

        /// <summary>
        /// Read temperature for each sensor and error checking for debug
        /// </summary>
        /// <returns></returns>
        private bool DoTempReadThread()
        {
            double[] tempData = IsSimMode ? RandomTemps() : HandleReadTemp();

            // A read counts as failed when it returns null or a different number of values than
            // MaxChannels, for example 3 values on a 4-channel sensor. Logging is gated by the
            // trigger's Q output so the message is not repeated on every failing poll.
            _rTrigReadTempFailed.CLK = (tempData == null) || (tempData.Length != MaxChannels);
            if (_rTrigReadTempFailed.Q)
            {
                LOG.Error((tempData != null)
                    ? $"{this} {MaxChannels} temperature data wanted but {tempData.Length} points read."
                    : $"{this} None temperature data read from controller.");
            }

            // While the trigger's M output is set, Temp keeps its previous values. The method
            // returns true in both cases.
            if (_rTrigReadTempFailed.M)
                return true;

            for (int i = 0; i < MaxChannels; i++)
            {
                Temp[i] = tempData[i];
            }

            return true;
        }

        private void InitTempDataFilter()
        {
            // Temp is created here with every channel starting at MinimalTemp, so the array exists
            // before the read job started in Initialize first writes into it.
            Temp = new double[MaxChannels];
            for (int i = 0; i < MaxChannels; i++)
            {
                Temp[i] = MinimalTemp;
                // Copying the loop index gives each subscription lambda its own channel. Capturing
                // i directly would make all of them read Temp[MaxChannels] after the loop ends.
                // Subscriptions are named CH1 to CHn.
                var ch = i;
                DATA.Subscribe($"TempSensor.{Name}.CH{ch + 1}", () => Temp[ch]);
            }
        }

        /// <summary>
        /// 读取温度
        /// </summary>
        protected virtual double[] HandleReadTemp()
        {
            return new double[MaxChannels];
        }

        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <returns></returns>
        protected virtual bool HandleInitialize()
        {
            return true;
        }

        #region implements of IDevice
        public bool Initialize()
        {
            bool ret;
            try
            {
                // A disabled device reports success but sets IsEnabled to false and does not start
                // the read job.
                if (!SC.GetValue<bool>($"{ScBasePath}.{Name}.EnableDevice"))
                {
                    IsEnabled = false;
                    return true;
                }

                IsEnableLog = SC.SafeGetValue<bool>("TempSensors.EnableLogMessage");

                int pollInterval = SC.SafeGetValue<int>($"{ScBasePath}.PollInterval", 100);
                SC.RegisterValueChangedCallback($"{ScBasePath}.PollInterval", obj => { _tReadTemp.ChangeInterval((int)obj); });
                SC.RegisterValueChangedCallback("TempSensors.EnableLogMessage", obj =>
                {
                    IsEnableLog = (bool.TryParse(obj.ToString(), out var temp) && temp);
                });

                TempBasFunction = new TempBasFunction(Name, MinimalTemp, MaxChannels);

                TempBasFunction.SetPm1Pm2IoForInterlock(false);
                InitTempDataFilter();
                bool handlecInitialize = HandleInitialize();
                // Any earlier job is stopped before the new one replaces it, so calling Initialize
                // again does not leave two jobs polling.
                _tReadTemp?.Stop();
                _tReadTemp = new PeriodicJob(pollInterval, DoTempReadThread, $"{Name}", true);
                // The result reflects only the subclass's HandleInitialize. Any exception in the
                // steps above is logged and reported as false.
                ret = handlecInitialize;
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
                ret = false;
            }
            return ret;
        }

        public virtual bool Connect() { return true; }

        public virtual bool Disconnect() { return true; }

        public virtual void Terminate()
        {
            _tReadTemp?.Stop();
        }

        public virtual void Reset()
        {
            // Resets every trigger in RTrigs, which includes the read-failure trigger added in the
            // constructor.
            foreach (var trig in RTrigs) trig.RST = true;
        }
        #endregion

        public override string ToString() => $"{Module}.{Name}";
    }
}
