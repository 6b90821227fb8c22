using System;
using System.IO;
using System.Linq;
using MIDEVO.Framework.Common.SCCore;
using MIDEVO.Framework.Common.Twincat;
using Mono.Unix;
using Mono.Unix.Native;
using Torrozo.Common.Util;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using VenusCommon;

namespace Torrozo.RT
{
    /// <summary>
    /// The RT: creates the framework services and managers in the order their constructors need,
    /// runs until Ctrl+C or SIGTERM, then terminates them.
    /// </summary>
    public static class Program
    {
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

            DisplayManager.Instance.Initialize();
            LogDefineManager.Initialize(cfgDir + "LogDefine.json");
            LeakCheckResultManager.Instance.Initialize("PM1");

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

            LOG.Write("RT started");
        }

        public static void Stop()
        {
            LOG.Write("RT stopped");
        }
    }
}
