using System;
using Mono.Unix;
using Mono.Unix.Native;
using MIDEVO.Framework.Common.Alarms;
using MIDEVO.Framework.Common.OperationCenter;
using Torrozo.Common.Util;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.ParameterCenter;
using Torrozo.Core.RT.SCCore;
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

            WcfServiceManager.Instance.Initialize(typeof(InvokeService));
            ParameterFileManager.Instance.Initialize(new DefaultParameterFileContext(), true);
            AlarmDefineFileManager.Instance.Initialize();

            LOG.Write("RT started");
        }

        public static void Stop()
        {
            WcfServiceManager.Instance.Terminate();
            LOG.Write("RT stopped");
        }
    }
}
