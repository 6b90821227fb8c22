/*
 * Contract for a cycle routine that manages jobs by name. A job is created from a parameter
 * dictionary, then started, paused, resumed, stopped or aborted, each call returning a bool and a
 * reason string. It also exposes job and cycle state, wafer return, and job completion checks.
 */
using MIDEVO.Framework.Common.Jobs;
using System.Collections.Generic;
using Venus_Core;

namespace Torrozo.Core.RT.Routine
{
    public interface ICycle : IRoutine
    {
        SequenceLLInOutPath LLInOutPath { get; }

        bool HasJobRunning { get; }

        RState CycleState { get; }

        bool AbortJob(string jobName, out string reason);

        bool StopJob(string jobName, out string reason);

        bool ResumeJob(string jobName, out string reason);

        bool PauseJob(string jobName, out string reason);

        bool StartJob(string jobName, out string reason);

        bool CreateJob(Dictionary<string, object> param, out string reason);

        void Clear();

        bool ManualReturnWafer(object[] objs);

        RState CheckManualReturnWafer();

        RState ReturnAllWafers();

        bool CheckJobJustDone(out string sJobName);

        bool CheckAllJobDone();
    }
}
