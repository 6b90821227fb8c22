using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;
using Talrolor.Core.Collections;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace MIDEVO.Framework.RT.Core.Managers.PDS
{
    /// <summary>
    /// This class provide a ProcessRunData based facility history monitor.
    /// For every run, it will create a ProcessRunData instance, the ProcessRunData will aggregate all facility history data for this run.
    /// The ProcessRunData will be saved when the run finish, or abort.
    /// </summary>
    public class ProcessDataStatManager
    {
        private const int DISPLAYED_ROWS_MAX = 10;
        private readonly PeriodicJob _tStatistic;
        private readonly object _syncObject = new object();

        /// <summary>
        /// Create the ProcessRunData based facility history monitor.
        /// </summary>
        /// <param name="module">The module name, such as PM1. All facility history data belongs to this module.</param>
        public ProcessDataStatManager(string module)
        {
            Debug.Assert(!string.IsNullOrEmpty(module), "the module is not assigned");
            Module = module;

            // The queue holds at most DISPLAYED_ROWS_MAX runs for display, loaded history and live
            // runs alike.
            GasFlowCountCollection = new ObservableQueue<ProcessDataStatPerRun>(DISPLAYED_ROWS_MAX);
            // The handler is attached before the history load so that every loaded row gets a
            // display index.
            GasFlowCountCollection.CollectionChanged += GasFlowCountCollectionOnCollectionChanged;
            // History is enqueued oldest first, and the Add handler renumbers by start time, so the
            // order of loading does not decide the indexes.
            ReadLastFlowCounts(DISPLAYED_ROWS_MAX);

            // The UI reads the list through this subscription, so it sees the live totals of an
            // ongoing run.
            DATA.Subscribe(Module + ".ProcessDataStat.RealtimeList", () => ProcessRunDataList);

            // The job is built but not started; Begin starts it and End pauses it.
            _tStatistic = new PeriodicJob(1000, OnTimer,
                "MonitorProcDataStatPerRun", false);
        }

        public string Module { get; private set; }

        public ObservableQueue<ProcessDataStatPerRun> GasFlowCountCollection { get; }

        /// <summary>
        /// The ProcessRunData created by VTM feature. 
        /// </summary>
        public ProcessDataStatPerRun CurrentDataStat { get; private set; }

        /// <summary>
        /// ProcessRunData list for UI screen render.
        /// </summary>
        public List<Torrozo.Core.Common.DeviceData.IoDevice.AITProcessRunData> ProcessRunDataList
        {
            get
            {
                List<Torrozo.Core.Common.DeviceData.IoDevice.AITProcessRunData> datalist = new List<Torrozo.Core.Common.DeviceData.IoDevice.AITProcessRunData>();
                // The lock keeps Begin, End and Monitor from changing the runs while they are
                // copied.
                lock (_syncObject)
                {
                    datalist.AddRange(GasFlowCountCollection.OrderBy(x => x.Index).ToList().Select(item => new Torrozo.Core.Common.DeviceData.IoDevice.AITProcessRunData()
                    {
                        Uid = item.StatisticsUid,
                        Index = item.Index,
                        Module = item.Module,
                        RecipeName = item.RecipeName.Replace("Sic\\Process\\", ""),
                        WaferId = item.WaferId,
                        ProcessBegin = item.StatisticsStart,
                        ProcessEnd = item.StatisticsEnd,
                        H2 = item.H2.Total,
                        Ar = item.Ar.Total,
                        PN2 = item.PN2.Total,
                        HCL = item.HCL.Total,
                        SiH4 = item.SiH4.Total,
                        C2H4 = item.C2H4.Total,
                        TCS = item.TCS.Total,
                        TMA = item.TMA.Total,
                        HeaterPowerConsumption = item.HeaterPowerConsumption.Total
                    }).ToList());
                }
                return datalist;
            }
        }

        /// <summary>
        /// Returning true keeps the periodic job running.
        /// </summary>
        private bool OnTimer()
        {
            Monitor();
            return true;
        }

        private void GasFlowCountCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Indexes are reassigned only on Add, from 1 for the oldest start time in the queue.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                int sn = 1;
                GasFlowCountCollection.ToList().OrderBy(x=>x.StatisticsStart).ToList().ForEach(x => {
                    x.Index = sn;
                    sn++;
                });
            }
        }

        /// <summary>
        /// Save the active ProcessRunData items to DB, so facility history can read it back after system cold start.
        /// </summary>
        private void SaveFlowCount(ProcessDataStatPerRun runData)
        {
            try
            {
                Debug.Print("save process data,module name:" + Module + " run uid: " + runData.StatisticsUid);

                // Quotes in text values are doubled to keep them inside SQL string literals; the
                // numbers and times are written with the invariant culture's formats.
                string sqlCommand =
                    "INSERT INTO process_data_stat_per_run (process_guid, module_name, recipe_name, wafer_guid, process_begin_time, process_end_time, h2, ar, pn2, hcl, sih4, c2h4, tcs, tma, heater_power_consumption) VALUES " +
                    string.Format("('{0:D}', '{1}', '{2}', '{3:D}', ", runData.StatisticsUid, Module?.Replace("'", "''"), runData.RecipeName?.Replace("'", "''"), runData.WaferId?.Replace("'", "''")) +
                    string.Format(CultureInfo.InvariantCulture, "'{0:yyyy/MM/dd HH:mm:ss.fff}', '{1:yyyy/MM/dd HH:mm:ss.fff}', ", runData.StatisticsStart, runData.StatisticsEnd) +
                    string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8})", runData.H2.Total, runData.Ar.Total, runData.PN2.Total, runData.HCL.Total, 
                    runData.SiH4.Total, runData.C2H4.Total, runData.TCS.Total, runData.TMA.Total, runData.HeaterPowerConsumption.Total);

                DB.ExecuteNonQuery(sqlCommand, true);
            }
            catch (Exception ex)
            {
                // A failed save is only logged, so that run is absent from the history after a
                // restart.
                LOG.Error("Unable to save total gas flow to database, " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Load the previously cached ProcessRunData items from DB after system cold start up, so they can create ProcessRunData items as their past.
        /// </summary>
        private void ReadLastFlowCounts(int limit = DISPLAYED_ROWS_MAX)
        {
            try
            {
                // Only the newest rows of this module are read, newest first, up to the limit.
                string sqlCommand = "SELECT * FROM process_data_stat_per_run where module_name = '" + Module?.Replace("'", "''") + "' " +
                    string.Format(" ORDER BY process_begin_time DESC LIMIT {0}", limit);
                DataTable dt = DB.ExecuteDataTable(sqlCommand);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        // A bad row is logged and skipped so the remaining rows still load.
                        try
                        {
                            DataRow dr = dt.Rows[i];

                            Guid processUid = Guid.Parse(dr["process_guid"].ToString());
                            string reciptName = dr["recipe_name"].ToString();
                            string waferGuid = dr["wafer_guid"].ToString();
                            DateTime processBegin = DateTime.Parse(dr["process_begin_time"].ToString());
                            DateTime processEnd = DateTime.Parse(dr["process_end_time"].ToString());
                            double h2 = double.Parse(dr["h2"].ToString());
                            double ar = double.Parse(dr["ar"].ToString());
                            double pn2 = double.Parse(dr["pn2"].ToString());
                            double hcl = double.Parse(dr["hcl"].ToString());
                            double sih4 = double.Parse(dr["sih4"].ToString());
                            double cxhx = double.Parse(dr["c2h4"].ToString());
                            double tcs = double.Parse(dr["tcs"].ToString());
                            double tma = double.Parse(dr["tma"].ToString());
                            double heaterPowerConsumption = double.Parse(dr["heater_power_consumption"].ToString());
                            // i + 1 is only the first index; the Add handler renumbers all rows by
                            // start time straight after.
                            ProcessDataStatPerRun perRun = new ProcessDataStatPerRun(i + 1, processUid, Module, reciptName, waferGuid, processBegin, processEnd,
                                h2, ar, pn2, hcl, sih4, cxhx, tcs, tma, heaterPowerConsumption);
                            GasFlowCountCollection.Enqueue(perRun);
                        }
                        catch (Exception ex0)
                        {
                            LOG.Error(string.Format("Unable to load process data statistic history at row {0}, {1}", i, ex0.Message), ex0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Unable to load process data statistic history, " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Carry out statistics monitor to process data. It shall be trigger by a timer.
        /// </summary>
        public void Monitor()
        {
            lock (_syncObject)
            {
                // Counting happens only while a run is open; an ended run gets no more totals even
                // if a tick is still pending.
                if (CurrentDataStat != null && CurrentDataStat.StatisticsEnd == null)
                {
                    CurrentDataStat.Accumulate();
                }
            }
        }

        /// <summary>
        /// Create a ProcessRunData instance with recipe name.
        /// </summary>
        /// <param name="recipeName">The recipe name of new process created.</param>
        public void Begin(string recipeName)
        {
            lock (_syncObject)
            {
                // Begin replaces the current run without saving it, so a run that was not ended is
                // never written to the database.
                CurrentDataStat = new ProcessDataStatPerRun(Module);
                CurrentDataStat.RecipeName = recipeName;
                // Adding to a full queue may push out the oldest run from the display.
                GasFlowCountCollection.Enqueue(CurrentDataStat);
                _tStatistic.Start();
            }
        }

        /// <summary>
        /// End current process, and save it to DB.
        /// </summary>
        public void End()
        {
            lock (_syncObject)
            {
                // The timer is paused before the end time is set so no further totals are added
                // after it.
                _tStatistic.Pause();
                if (CurrentDataStat != null)
                {
                    // The end time is set before the save, since the insert writes it.
                    CurrentDataStat.StatisticsEnd = DateTime.Now;
                    SaveFlowCount(CurrentDataStat);
                    // Clearing the current run makes a second End do nothing but pause the timer.
                    CurrentDataStat = null;
                }
            }
        }
    }
}
