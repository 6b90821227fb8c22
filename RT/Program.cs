using System;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.FA.Core.FAControl;
using Mono.Unix;
using Mono.Unix.Native;
using Torrozo.Common.Util;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using ToolStandIn;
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

            // Factory automation: the scheduler and load-port stand-in, then FA on the two load
            // ports with its equipment side, enabled as the settings say.
            Scheduler.Start();
            Singleton<FAJobController>.Instance.Initialize(SC.GetStringValue("FA.EquipmentName"), cfgDir + SC.GetStringValue("FA.ModelFile"),
                new[] { (int)ModuleName.LP1, (int)ModuleName.LP2 }, new FAEquipment());
            if (SC.GetValue<bool>("FA.Enable"))
                Singleton<FAJobController>.Instance.Enable();

            LOG.Write("RT started");
        }

        public static void Stop()
        {
            Singleton<FAJobController>.Instance.Terminate();
            LOG.Write("RT stopped");
        }
    }
}
