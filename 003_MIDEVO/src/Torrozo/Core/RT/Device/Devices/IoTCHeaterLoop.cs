/*
 * Holds one heater control loop: the setpoint and sensor-temperature analog outputs it writes,
 * plus ramp state (start and target temperatures and a timer running for the ramp duration).
 * StartRamp records the duration and starts the timer, and StopRamp sets the duration back to 0
 * and stops it.
 */
using System.Diagnostics;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.Device.Devices
{
    internal class IoTCHeaterLoop
    {
        private readonly DeviceTimer _rampTimer;
        public IoTCHeaterLoop(int id, AOAccessor aoTargetSP, AOAccessor aoTempFromSensorToTC)
        {
            Debug.Assert(aoTargetSP != null);
            Debug.Assert(aoTempFromSensorToTC != null);
            // Loop id 3 gives the name "L3".
            Name = string.Format($"L{id}");
            _rampTimer = new DeviceTimer();
            AOTargetSP = aoTargetSP;
            AOTempFromSensorTC = aoTempFromSensorToTC;
        }
        public string Name { get; }
        public AOAccessor AOTargetSP { get; private set; }
        public AOAccessor AOTempFromSensorTC { get; private set; }
        public DeviceTimer RampTimer => _rampTimer;
        public float RampInitTemp { get; set; }
        public float RampTargetTemp { get; set; }
        public int RampDurationMs { get; private set; }
        public void StartRamp(int duration)
        {
            RampDurationMs = duration;
            _rampTimer.Start(duration);
        }

        public void StopRamp()
        {
            RampDurationMs = 0;
            _rampTimer.Stop();
        }
    }
}
