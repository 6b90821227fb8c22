/*
 * Totals a logged feedback value over a time range by reading daily tables from the database.
 * Query splits the range into slices. GetDataSetList runs one query per existing daily table
 * within each slice. GetData integrates the rows by multiplying each positive reading by the
 * seconds until the next row. CheckTableExists checks pg_tables before each read, so missing days
 * are skipped.
 */
using Torrozo.Core.RT.DBCore;
using Sicentury.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation
{
    public class MfcSqlHelp
    {
        public static double Query(string module, string name, DateTime start, DateTime end)
        {
            // 按天且进行切片
            var daySlices = DateRangeHelper.SplitInToHours(new DateRangeHelper(start, end), 12);

            // The column name is quoted for SQL, with embedded double quotes doubled and a leading
            // comma so it follows the time column. property is the unquoted name used to read the
            // DataSet column.
            string propertyCmd = ",\"" + (module + "." + name + ".FeedBack").Replace("\"", "\"\"") + "\"";
            string property = module + "." + name + ".FeedBack";
            var tableName = module;

            // 合并数据
            return GetData(GetDataSetList(daySlices, tableName, propertyCmd, property), property);
        }

        /// <summary>
        /// 按照日期切片获取数据，比如每一天为一个DataSet
        /// </summary>
        private static List<DataSet> GetDataSetList(IEnumerable<DateRangeHelper> daySlices, string tableName, string propertyCmd, string property)
        {
            var retList = new List<DataSet>();
            foreach (var slice in daySlices)
            {
                var daySpan = slice.Diff;
                // Counts the calendar days the slice touches, inclusive, so a slice that crosses
                // midnight reads two tables.
                for (int i = 0; i <= (slice.End.Date - slice.Start.Date).Days; i++)
                {
                    // 查询的表名
                    var checkTableName = slice.Start.AddDays(i).ToString("yyyyMMdd") + "." + tableName;

                    var query = new StringBuilder();
                    if (CheckTableExists(checkTableName))
                    {
                        query.Append("select time AS InternalTimeStamp");
                        query.Append(propertyCmd); // 查询的属性
                        query.Append(", \"time\"");
                        query.Append(" from \"" + checkTableName.Replace("\"", "\"\"") + "\"");
                        if (i < daySpan.Days) query.Append(" UNION ");
                        // Time is compared in DateTime ticks, the same unit that GetData parses
                        // back from the time column.
                        query.Append($" where time between {slice.Start.Ticks} and {slice.End.Ticks} and '{property.Replace("'", "''")}' is not NULL  order by InternalTimeStamp asc");

                        try
                        {
                            var result = DB.ExecuteDataset(query.ToString());

                            // Only non-empty results are kept; a query that throws adds nothing.
                            if (result != null && result.Tables[0].Rows.Count > 0)
                                retList.Add(result);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
            }
            return retList;
        }

        private static double GetData(List<DataSet> dataSetList, string property)
        {
            double totalVolumes = 0;
            foreach (var dataSet in dataSetList)
            {
                // time resets for each DataSet, so no interval spans two tables.
                double time = 0;
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    var dataStr = dataSet.Tables[0].Rows[i][property].ToString();
                    // Empty cells are skipped, and DBNull values become empty strings through
                    // ToString.
                    if (dataStr != null && dataStr.Length == 0)
                        continue;
                    var flowValue = double.Parse(dataSet.Tables[0].Rows[i][property].ToString());
                    // Zero or negative readings add nothing and leave time unchanged.
                    if (flowValue > 0)
                    {
                        // The last row has no successor, so it reuses the previous gap. Example:
                        // rows at 0, 10 and 20 seconds with values 2, 3 and 4 add 20 + 30 + 40 =
                        // 90, while a lone row adds 0.
                        if (i != dataSet.Tables[0].Rows.Count - 1)
                        {
                            DateTime dt1 = new DateTime(long.Parse(dataSet.Tables[0].Rows[i]["time"].ToString())); // 获取当前时间
                            DateTime dt2 = new DateTime(long.Parse(dataSet.Tables[0].Rows[i + 1]["time"].ToString()));
                            time = (dt2 - dt1).TotalSeconds;
                        }
                        totalVolumes += flowValue * time;
                    }
                }
            }

            return totalVolumes;
        }

        // 按表名查询数据是否存在
        private static bool CheckTableExists(string tableName)
        {
            var query = $"SELECT EXISTS ( SELECT FROM pg_tables WHERE schemaname = 'public' AND tablename = '{tableName.Replace("'", "''")}' )";
            var result = DB.ExecuteDataset(query);
            if (result == null)
                return false;
            if (result.Tables[0].Rows.Count <= 0)
                return false;
            var exists = result.Tables[0].Rows[0]["exists"].ToString();
            // The comparison ignores case, so True and true both count; anything else, including
            // no rows, means the table is absent.
            if (exists.ToLower() == "true")
                return true;
            return false;
        }
    }
}
