/*
 * Base class for per-module routines. It holds the module and routine name, a RoutineRunner for
 * child routines, and millisecond delay constants. Its logging helpers tag every entry with Module
 * and Name at info, warning or stop level. The constructor and Reset both reset the runner.
 */
using Torrozo.Core.RT.Log;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Routine;
using Venus_Core;

namespace Torrozo.Core.RT.Routine
{
    public class ModuleRoutineBase
    {
        public ModuleName Module { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Always returns true, with no other effect.
        /// </summary>
        public bool NullFun() { return true; }
        /// <summary>
        /// 子routine运行器
        /// </summary>
        protected RoutineRunner Runner = new RoutineRunner();

        /// <summary>
        /// 公共数据
        /// </summary>
        protected readonly int _delay_5ms = 5;
        /// <summary>
        /// All delay and timeout values are in milliseconds; for example, _delay_2m is 2 × 60 ×
        /// 1000 = 120000, and _delay_10d is 10 × 24 × 3600 × 1000 = 864000000.
        /// </summary>
        protected readonly int _delay_50ms = 50;
        protected readonly int _delay_1s = 1000;
        protected readonly int _delay_2s = 2000;
        protected readonly int _delay_3s = 3000;
        protected readonly int _delay_4s = 4000;
        protected readonly int _delay_5s = 5000;
        protected readonly int _delay_10s = 10000;
        protected readonly int _delay_20s = 20000;
        protected readonly int _delay_30s = 30000;
        protected readonly int _delay_60s = 60000;
        protected readonly int _delay_2m = 120000; // 2min
        protected readonly int _delay_3m = 180000;
        protected readonly int _delay_5m = 300000;
        /// <summary>
        /// Wait macro done for 10 days
        /// </summary>
        protected readonly int _delay_10d = 864000000;
        protected readonly int _timeout_20s = 20000;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="module"></param>
        public ModuleRoutineBase(ModuleName module)
        {
            Module = module;
            // Runner is already built by its field initializer before this body runs, so this
            // reset acts on a fresh runner.
            Runner.Reset();
        }

        /// <summary>
        /// Name is not assigned anywhere in this class, so it must be set before these helpers can
        /// log a meaningful routine name.
        /// </summary>
        protected void Notify(string message)
        {
            LOG.Write(eEvent.INFO_ROUTINE, Module, Name, message);
        }

        protected void Warn(string warningMessage)
        {
            LOG.Write(eEvent.WARN_ROUTINE, Module, Name, warningMessage);
        }

        protected void Stop(string failReason)
        {
            LOG.Write(eEvent.STOP_ROUTINE, Module, Name, failReason);
        }

        /// <summary>
        /// 复位函数
        /// </summary>
        public void Reset()
        {
            Runner.Reset();
        }
    }
}
