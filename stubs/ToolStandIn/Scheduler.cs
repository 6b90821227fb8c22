// Stand-in for the tool's scheduler and load-port hardware, which the GEM bridge and the FA
// equipment side call by operation name but which no file of the project holds. It subscribes
// those operations and keeps what their callers' replies need: the jobs (System.CreateJob,
// System.StartJob, System.Abort; published as Scheduler.Jobs) and the RT's state (Rt.Status:
// AutoRunning while a job is started, else AutoIdle), the modules' online state
// (<Module>.SetOnline/SetOffline; <Module>.IsOnline), the wafers and trays of a slot (CreateWafer,
// DeleteWafer, CreateTray, DeleteTray, through WaferManager), and per load port the carrier ID tag
// (LPn.ReadCarrierID, LPn.WriteCarrierID; LPn.CarrierID), the clamp (LPn.ReleaseCarrier), carrier
// out (LPn.CarrierOut) and the robots' slot mapping (WaferRobot.MapWafer, TrayRobot.MapTray;
// <Module>.SlotMap).
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.Util;

namespace ToolStandIn
{
    public static class Scheduler
    {
        private static readonly Dictionary<string, string> _jobs = new Dictionary<string, string>();
        private static readonly Dictionary<string, bool> _online = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> _tags = new Dictionary<string, string>();
        private static readonly Dictionary<string, bool> _clamped = new Dictionary<string, bool>();

        public static void Start()
        {
            DATA.Subscribe("Scheduler.Jobs", () => { lock (_jobs) return new Dictionary<string, string>(_jobs); });
            DATA.Subscribe("Rt.Status", () => { lock (_jobs) return _jobs.ContainsValue("Started") ? "AutoRunning" : "AutoIdle"; });
            OP.Subscribe("System.CreateJob", (string cmd, object[] args) => CreateJob(args.FirstOrDefault() as Dictionary<string, object>));
            OP.Subscribe("System.StartJob", (string cmd, object[] args) => SetJob(Convert.ToString(args.FirstOrDefault()), "Created", "Started"));
            OP.Subscribe("System.Abort", (string cmd, object[] args) => Abort());
            OP.Subscribe("CreateWafer", (string cmd, object[] args) => Wafer(args, true));
            OP.Subscribe("DeleteWafer", (string cmd, object[] args) => Wafer(args, false));
            OP.Subscribe("WaferRobot.MapWafer", (string cmd, object[] args) => MapWafer(Convert.ToString(args.FirstOrDefault())));
            // Trays are kept in their slots as wafers are.
            OP.Subscribe("CreateTray", (string cmd, object[] args) => Wafer(args, true));
            OP.Subscribe("DeleteTray", (string cmd, object[] args) => Wafer(args, false));
            OP.Subscribe("TrayRobot.MapTray", (string cmd, object[] args) => MapWafer(Convert.ToString(args.FirstOrDefault())));

            foreach (string module in Enum.GetNames(typeof(ModuleName)))
            {
                string name = module;
                _online[name] = false;
                DATA.Subscribe(name + ".IsOnline", () => _online[name]);
                OP.Subscribe(name + ".SetOnline", (string cmd, object[] args) => SetOnline(name, true));
                OP.Subscribe(name + ".SetOffline", (string cmd, object[] args) => SetOnline(name, false));
            }

            foreach (string port in new[] { ModuleName.LP1.ToString(), ModuleName.LP2.ToString() })
            {
                string lp = port;
                _tags[lp] = "";
                _clamped[lp] = true;
                DATA.Subscribe(lp + ".CarrierID", () => _tags[lp]);
                // Reading an empty tag fails.
                OP.Subscribe(lp + ".ReadCarrierID", (string cmd, object[] args) => _tags[lp] != "");
                OP.Subscribe(lp + ".WriteCarrierID", (string cmd, object[] args) =>
                {
                    _tags[lp] = Convert.ToString(args.FirstOrDefault() ?? "");
                    return true;
                });
                OP.Subscribe(lp + ".ReleaseCarrier", (string cmd, object[] args) =>
                {
                    _clamped[lp] = false;
                    return true;
                });
                // Only the carrier whose ID the tag holds, once released, can go out.
                OP.Subscribe(lp + ".CarrierOut", (string cmd, object[] args) => !_clamped[lp] && _tags[lp] == Convert.ToString(args.FirstOrDefault()));
            }
            LOG.Write("Scheduler and load-port stand-in started");
        }

        private static bool SetOnline(string module, bool online)
        {
            _online[module] = online;
            LOG.Write($"{module} {(online ? "online" : "offline")}");
            return true;
        }

        /// <summary>
        /// Maps the module's slots from the wafers recorded there and publishes the map as
        /// &lt;Module&gt;.SlotMap, one character per slot: 1 empty, 3 occupied.
        /// </summary>
        private static bool MapWafer(string name)
        {
            if (!Enum.TryParse(name, out ModuleName module))
                return false;
            string map = string.Concat(Singleton<WaferManager>.Instance.GetWafers(module).Select(w => w.IsEmpty ? '1' : '3'));
            DATA.Subscribe(name + ".SlotMap", () => map);
            return true;
        }

        /// <summary>
        /// A job needs an ID not in use.
        /// </summary>
        private static bool CreateJob(Dictionary<string, object> job)
        {
            string id = job != null && job.TryGetValue("JobId", out object value) ? Convert.ToString(value) : "";
            lock (_jobs)
            {
                if (id == "" || _jobs.ContainsKey(id))
                    return false;
                _jobs[id] = "Created";
            }
            LOG.Write($"Scheduler: job {id} created for {(job.TryGetValue("Module", out object module) ? module : "")}");
            return true;
        }

        private static bool SetJob(string id, string from, string to)
        {
            lock (_jobs)
            {
                if (!_jobs.TryGetValue(id, out string state) || state != from)
                    return false;
                _jobs[id] = to;
            }
            LOG.Write($"Scheduler: job {id} {to}");
            return true;
        }

        /// <summary>
        /// Aborts the started jobs.
        /// </summary>
        private static bool Abort()
        {
            lock (_jobs)
            {
                foreach (string id in _jobs.Where(j => j.Value == "Started").Select(j => j.Key).ToList())
                    _jobs[id] = "Aborted";
            }
            LOG.Write("Scheduler: abort");
            return true;
        }

        /// <summary>
        /// args: module name and slot (from 0).
        /// </summary>
        private static bool Wafer(object[] args, bool create)
        {
            if (args.Length < 2 || !Enum.TryParse(Convert.ToString(args[0]), out ModuleName module))
                return false;
            int slot = Convert.ToInt32(args[1]);
            if (create)
                Singleton<WaferManager>.Instance.CreateWafer(module, slot, WaferStatus.Normal);
            else
                Singleton<WaferManager>.Instance.DeleteWafer(module, slot, 1);
            return true;
        }
    }
}
