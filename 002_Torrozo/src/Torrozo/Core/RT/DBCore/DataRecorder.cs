/*
 * Each run of a periodic job reads every recorder entry and keeps only values that implement
 * IConvertible. It groups them by the text before the first dot of their key. Each group becomes
 * one INSERT into that day's table for the module, with the time in ticks as @p0 and the values as
 * text after it. Tables and columns are created on first use and remembered in memory, so later
 * writes skip those statements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.DBCore
{
    /// <summary>
    /// Writes the DATA keys subscribed for saving into daily tables "yyyyMMdd.&lt;module&gt;": one row
    /// per module and interval, a bigint "time" column (DateTime ticks) and one text column per key
    /// ("&lt;module&gt;.&lt;name&gt;"), created as needed. Only scalar values (numbers, flags, text) are
    /// written.
    /// </summary>
    public class DataRecorder : Singleton<DataRecorder>
    {
        /// <summary>
        /// Columns already ensured in this process, per table name; Record's lock guards it.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _columns = new Dictionary<string, HashSet<string>>();
        private readonly object _locker = new object();
        private PeriodicJob _job;

        public void Initialize(int interval)
        {
            // Each run records with DateTime.Now, so table dates follow local time.
            _job = new PeriodicJob(interval, () => { Record(DateTime.Now); return true; }, "DataRecorder", true);
        }

        public void Terminate()
        {
            _job?.Stop();
        }

        public void Record(DateTime time)
        {
            lock (_locker)
            {
                var values = new Dictionary<string, object>();
                foreach (var item in DataManager.Instance.GetDBRecorderList())
                {
                    // A key without a dot has no module; the grouping below needs the dot.
                    if (!item.Key.Contains("."))
                        continue;
                    object value;
                    try
                    {
                        value = item.Value();
                    }
                    catch (Exception)
                    {
                        // A failing getter drops only that key for this round.
                        continue;
                    }
                    // Other values, such as arrays or objects, are left out. Invariant culture
                    // keeps 1.5 as "1.5" whatever the machine's culture.
                    if (value is IConvertible)
                        values[item.Key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                }

                // The module is the text before the first dot: "PM1.Heater.Temp" goes to module
                // "PM1" and table "yyyyMMdd.PM1".
                foreach (var module in values.GroupBy(x => x.Key.Substring(0, x.Key.IndexOf('.'))))
                {
                    string table = time.ToString("yyyyMMdd") + "." + module.Key;
                    try
                    {
                        EnsureColumns(table, module.Select(x => x.Key));
                        var columns = module.Select(x => Quote(x.Key)).ToList();
                        // Ticks fill @p0, and the values fill @p1 onward in the same order as the
                        // columns.
                        var args = new List<object> { time.Ticks };
                        args.AddRange(module.Select(x => x.Value));
                        string sql = $"INSERT INTO {Quote(table)} (\"time\", {string.Join(", ", columns)}) VALUES (" +
                            string.Join(", ", Enumerable.Range(0, args.Count).Select(i => "@p" + i)) + ")";
                        DB.ExecuteNonQuery(sql, false, args.ToArray());
                    }
                    catch (Exception ex)
                    {
                        // A failure loses only this module's row; the other modules are still
                        // written.
                        LOG.Error($"Unable to record {table}: {ex.Message}", ex);
                    }
                }
            }
        }

        private void EnsureColumns(string table, IEnumerable<string> keys)
        {
            // An unknown table is created with just the time column. The IF NOT EXISTS clauses
            // keep a restart with an empty cache from failing on existing tables and columns.
            if (!_columns.TryGetValue(table, out var known))
            {
                DB.ExecuteNonQuery($"CREATE TABLE IF NOT EXISTS {Quote(table)} (\"time\" bigint NOT NULL)", false);
                known = _columns[table] = new HashSet<string>();
            }
            foreach (var key in keys.Where(k => !known.Contains(k)).ToList())
            {
                DB.ExecuteNonQuery($"ALTER TABLE {Quote(table)} ADD COLUMN IF NOT EXISTS {Quote(key)} text", false);
                known.Add(key);
            }
        }

        private static string Quote(string identifier)
        {
            // Quoting makes "yyyyMMdd.PM1" one identifier containing a dot, not schema and table.
            // Inner quotes are doubled, so a"b becomes "a""b".
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }
    }
}
