using System;
using System.Collections.Generic;
using System.Xml;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Hardware;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;

namespace Torrozo.Core.RT.Device.Devices
{
    /// <summary>
    /// The heater's temperature controller: one IoTCHeaterLoop per aoTargetSP1, aoTargetSP2, ... of
    /// its node with the aoTempFromSensorToTC of the same number. Module.Name.L1.Ramp (target[, ms])
    /// ramps a loop's set point (DATA Module.Name.L1.TargetSP) from its last value in Monitor, which
    /// also passes each channel of the temperature sensor named by tempSensor to the loop of that
    /// number.
    /// </summary>
    public class IoTCHeater : BaseDevice, IDevice
    {
        private readonly List<IoTCHeaterLoop> _loops = new List<IoTCHeaterLoop>();
        private readonly string _tempSensor;

        public IoTCHeater(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
            for (int id = 1; node.HasAttribute($"aoTargetSP{id}"); id++)
                _loops.Add(new IoTCHeaterLoop(id, ParseAoNode($"aoTargetSP{id}", node, ioModule), ParseAoNode($"aoTempFromSensorToTC{id}", node, ioModule)));
            _tempSensor = node.GetAttribute("tempSensor");
        }

        public bool Initialize()
        {
            foreach (var loop in _loops)
            {
                DATA.Subscribe($"{UniqueName}.{loop.Name}.TargetSP", () => loop.AOTargetSP.FloatValue);
                OP.Subscribe($"{UniqueName}.{loop.Name}.Ramp", (out string reason, int time, object[] param) =>
                {
                    loop.RampInitTemp = loop.AOTargetSP.FloatValue;
                    loop.RampTargetTemp = Convert.ToSingle(param[0]);
                    loop.StartRamp(param.Length > 1 ? Convert.ToInt32(param[1]) : 0);
                    reason = $"{Display} {loop.Name} ramp to {loop.RampTargetTemp} in {loop.RampDurationMs} ms";
                    return true;
                });
            }
            return true;
        }

        protected override void HandleMonitor()
        {
            var sensor = DEVICE.GetDevice<ITempSensor>($"{Module}.{_tempSensor}");
            for (int i = 0; i < _loops.Count; i++)
            {
                var loop = _loops[i];
                if (!loop.RampTimer.IsIdle())
                {
                    // A zero duration applies the target on the next Monitor cycle.
                    if (loop.RampTimer.IsTimeout() || loop.RampDurationMs == 0)
                    {
                        loop.StopRamp();
                        loop.AOTargetSP.FloatValue = loop.RampTargetTemp;
                    }
                    else
                    {
                        loop.AOTargetSP.FloatValue = (float)(loop.RampInitTemp + (loop.RampTargetTemp - loop.RampInitTemp) * loop.RampTimer.GetElapseTime() / loop.RampDurationMs);
                    }
                }
                if (sensor != null && i < sensor.Temp.Length)
                    loop.AOTempFromSensorTC.FloatValue = (float)sensor.Temp[i];
            }
        }

        public void Terminate()
        {
        }

        public void Reset()
        {
        }
    }
}
