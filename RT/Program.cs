using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MIDEVO.Framework.Common.Alarms;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Gem;
using MIDEVO.Framework.Common.OperationCenter;
using MIDEVO.Framework.Common.RecipeCenter;
using MIDEVO.Framework.Common.SCCore;
using MIDEVO.Framework.Common.Torrozo.Core.RT.EMS;
using MIDEVO.Framework.Common.Twincat;
using MIDEVO.Framework.FA.Core.E90FA;
using MIDEVO.Framework.FA.Core.FAControl;
using MIDEVO.Framework.RT.Core.Managers.PDS;
using Mono.Unix;
using Mono.Unix.Native;
using ToolStandIn;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.ParameterCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;
using VenusCommon;

namespace Torrozo.RT
{
    /// <summary>
    /// The RT: creates the framework services and managers in the order their constructors need,
    /// runs until Ctrl+C or SIGTERM, then terminates them.
    /// </summary>
    public static class Program
    {
        private static PeriodicJob _maintainerJob;
        private static PeriodicJob _deviceJob;

        /// <summary>
        /// Per-run gas and energy statistics of each installed PM.
        /// </summary>
        public static Dictionary<string, ProcessDataStatManager> ProcessDataStats { get; } = new Dictionary<string, ProcessDataStatManager>();

        /// <summary>
        /// The coating, preset and process maintenance plans of each installed PM.
        /// </summary>
        public static List<IMaintainer> Maintainers { get; } = new List<IMaintainer>();

        public static int Main(string[] args)
        {
            Start();
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            Stop();
            return 0;
        }

        /// <summary>
        /// Everything the RT runs, from its settings under the Config folder.
        /// </summary>
        public static void Start()
        {
            string cfgDir = PathManager.GetCfgDir();
            LOG.Write("RT starting in " + PathManager.GetAppDir());
            SystemConfigManager.Instance.Initialize(cfgDir + "System.xml");

            DB.Initialize(cfgDir + "Schema.sql");
            DataRecorder.Instance.Initialize(SC.GetValue<int>("System.DB.RecordInterval"));

            // IO and the PLC link: one ADS manager per module of the Twincat settings; the IO map's
            // inputs and outputs and the module's config map are subscribed on it before it
            // connects; then every setting is pushed to the PLC, and again whenever it changes.
            var plcModules = SystemConfigManager.Instance.GetAllConfigs()
                .Where(c => c.PathName.StartsWith("Twincat.") && c.Name == "Address")
                .Select(c => c.PathName.Split('.')[1]).ToList();
            foreach (string module in plcModules)
            {
                var ado = new TwincatAdoManager();
                ado.Initialize(SC.GetStringValue($"Twincat.{module}.Address"), SC.GetValue<int>($"Twincat.{module}.Port"));
                TwincatAdoObjectManager.Instance.InitializeModuleAdoManager(module, ado);
            }
            IO.Initialize(cfgDir + "IoMap.xml");
            foreach (string module in plcModules)
            {
                TwincatConfigManager.Instance.SetConfigMap(Path.Combine(cfgDir, "Twincat", module + ".xml"), module);
                TwincatAdoObjectManager.Instance.GetModuleAdoManager(module).Start();
            }
            TwincatConfigManager.Instance.Initialize();
            foreach (var item in SystemConfigManager.Instance.GetAllConfigs())
                SC.RegisterValueChangedCallback(item.PathName, value => TwincatConfigManager.Instance.SetValue(item.PathName, value, item.Type));

            // The devices of the device file, monitored every 100 ms.
            DeviceLoader.Load(cfgDir + "Devices.xml");
            _deviceJob = new PeriodicJob(100, () => { DeviceLoader.Monitor(); return true; }, "DeviceMonitor", true);

            DisplayManager.Instance.Initialize();
            LogDefineManager.Initialize(cfgDir + "LogDefine.json");
            LeakCheckResultManager.Instance.Initialize("PM1");
            RecipeEditManager.Instance.Initialize();

            foreach (string pm in new[] { "PM1", "PM2" }.Where(m => SC.GetValue<bool>($"System.SetUp.Is{m}Installed")))
            {
                ProcessDataStats[pm] = new ProcessDataStatManager(pm);
                CreateMaintainers(pm);
            }
            _maintainerJob = new PeriodicJob(1000, () => { Maintainers.ForEach(m => m.Monitor()); return true; }, "Maintainers", true);

            WcfServiceManager.Instance.Initialize(typeof(InvokeService));
            ParameterFileManager.Instance.Initialize(new DefaultParameterFileContext(), true);
            AlarmDefineFileManager.Instance.Initialize();

            // Factory automation: the scheduler and load-port stand-in, then FA on the two load
            // ports with its equipment side, enabled as the settings say.
            Scheduler.Start();
            Singleton<FAJobController>.Instance.Initialize(SC.GetStringValue("FA.EquipmentName"), cfgDir + SC.GetStringValue("FA.ModelFile"),
                new[] { (int)ModuleName.LP1, (int)ModuleName.LP2 }, new FAEquipment());
            if (SC.GetValue<bool>("FA.Enable"))
                Singleton<FAJobController>.Instance.Enable();
            // E90: one substrate location per module the substrates pass through.
            foreach (ModuleName module in Enum.GetValues(typeof(ModuleName)))
            {
                if (module != ModuleName.System)
                    SubstrateLocationManager.Instance.SubsribeSubstLoc(module.ToString());
            }

            // GEM bridge (GemManager over the Kxware driver): acts when the setting Gem.Enable is on.
            GemManager.Instance.Initialize();

            LOG.Write("RT started");
        }

        /// <summary>
        /// One plan of each kind for the module, with one item, thresholds from PM.Maintenance.
        /// </summary>
        private static void CreateMaintainers(string module)
        {
            foreach (string type in new[] { "Coating", "Preset", "Process" })
            {
                var items = new MaintainerItemCollection();
                items.AddMaintainerItem(new MaintainerItem(new MaintainerItemConfigInfo(type, "Maintain", $"{module}.{type}", 1, $"{type} maintenance of {module}", "")));
                double threshold = SC.GetValue<double>($"{module}.Maintenance.{type}Threshold");
                DateTime start = DateTime.Now;
                switch (type)
                {
                    case "Coating":
                        Maintainers.Add(new CoatingMaintainer(items, type, module, 1, $"Coating of {module}", true, start, threshold, TimeUnit.Hours));
                        break;
                    case "Preset":
                        Maintainers.Add(new PresetMaintainer(items, type, module, 2, $"Calendar maintenance of {module}", true, start, threshold, TimeUnit.Hours));
                        break;
                    default:
                        Maintainers.Add(new ProcessMaintainer(items, type, module, 3, $"Process time of {module}", true, start, threshold, TimeUnit.Hours));
                        break;
                }
            }
        }

        public static void Stop()
        {
            GemManager.Instance.Terminate();
            Singleton<FAJobController>.Instance.Terminate();
            WcfServiceManager.Instance.Terminate();
            _deviceJob?.Stop();
            DeviceLoader.Terminate();
            _maintainerJob?.Stop();
            DataRecorder.Instance.Terminate();
            LOG.Write("RT stopped");
        }
    }
}
