/*
 * Exports the sensor history recorded during one successful recipe run to a CSV file.
 * ExportRecipeProcessHistory finds the run's process_data row by guid, reads its steps from
 * recipe_step_data in begin-time order, keeps those matching the step filter, and hands them, with
 * the module's polled item list, to ExportRecipe, which works on a background task. For each step
 * the time range is cut into slices, and each slice is read from per-day tables named by date and
 * module. The rows become one value series per item, which SaveCsv writes out. The day-table query
 * sets each item's IsPropertyExists flag, which the series building then reads.
 */
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData;
using Npgsql;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using Sicentury.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IO = System.IO;

namespace ECF.Framework.Common.DBCore
{
    public class ProcessHistoryQuery
    {
        /// <summary> 导出Recipe </summary>
        public static void ExportRecipeProcessHistory(string module, string querType, string guid)
        {
            RecipeProcessHistoryData phData = QueryRecipeProcessHistoryData(guid);
            // A missing or not-Succeed run, or a failed lookup, ends the export with nothing
            // written and no event posted.
            if (phData == null)
                return;
            List<ProcessHistoryData> phhd = QueryProcessHistoryData(phData, querType);
            List<ProcessDeviceItem> pmItemList = (List<ProcessDeviceItem>)DATA.Poll(module + ".ProcessHistoryItemsDefault");
            ExportRecipe(module, phData, phhd, pmItemList);
        }

        /// <summary> 查询recipe运行数据库文件 </summary>
        public static RecipeProcessHistoryData QueryRecipeProcessHistoryData(string guid)
        {
            // Only runs whose process_status is 'Succeed' match; the guid is placed inside a
            // quoted literal after EscapeLiteral.
            string cmd = $"select * from process_data where guid='{EscapeLiteral(guid)}' and process_status='Succeed'";
            return GetPMRecipe(cmd);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit between single quotes in SQL text, e.g.
        /// a'b becomes a''b. Null stays null and then interpolates as an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Doubles each double quote so the value can sit inside a double-quoted identifier, which
        /// the day-table query needs because its table and column names contain dots.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Runs the query, maps only its first row to a RecipeProcessHistoryData, then fills in the
        /// wafer text from wafer_data. Returns null when there are no rows or anything throws; the
        /// exception is written to the log.
        /// </summary>
        private static RecipeProcessHistoryData GetPMRecipe(string cmd)
        {
            try
            {
                DataSet ds = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(cmd);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                    return null;
                // The loop body runs once, for row 0, and returns from inside it, so any further
                // rows are ignored.
                for (int i = 0; i < 1; i++)
                {
                    RecipeProcessHistoryData rphd = new RecipeProcessHistoryData
                    {
                        PmModel = ds.Tables[0].Rows[i]["process_in"].ToString(),
                        XPath = ds.Tables[0].Rows[i]["recipe_name"].ToString(),
                        Status = ds.Tables[0].Rows[i]["process_status"].ToString(),
                        ProcessGuid = ds.Tables[0].Rows[i]["guid"].ToString(),
                        BeginTime = ds.Tables[0].Rows[i]["process_begin_time"].ToString(),
                        EndTime = ds.Tables[0].Rows[i]["process_end_time"].ToString(),
                        WaferDataGuid = ds.Tables[0].Rows[i]["wafer_data_guid"].ToString(),
                    };

                    // This call runs inside the try, so a failure in the wafer lookup also makes
                    // the whole result null.
                    GetWaferInf(rphd);
                    return rphd;
                }
                return null;
            }
            catch (Exception e)
            {
                LOG.Write($"ProcessHistoryQuery: {e}");

                return null;
            }
        }

        /// <summary>
        /// Looks up the wafer_data row whose wafer_id equals the run's WaferDataGuid and builds
        /// station_slot text from create_station and create_slot, e.g. station LP1 and slot 3 give
        /// "LP1_3". WaferInf and TrayInf both receive that same text. With no matching row, both
        /// are left unchanged.
        /// </summary>
        private static void GetWaferInf(RecipeProcessHistoryData recipeProcessHistoryData)
        {
            string cmd = $"select * from wafer_data where wafer_id='{EscapeLiteral(recipeProcessHistoryData.WaferDataGuid)}' ";
            DataSet ds = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(cmd);
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return;
            recipeProcessHistoryData.WaferInf = $"{ds.Tables[0].Rows[0]["create_station"]}_{ds.Tables[0].Rows[0]["create_slot"]}";
            recipeProcessHistoryData.TrayInf = $"{ds.Tables[0].Rows[0]["create_station"]}_{ds.Tables[0].Rows[0]["create_slot"]}";
        }

        /// <summary> 查询recipe运行具体报告 </summary>
        public static List<ProcessHistoryData> QueryProcessHistoryData(RecipeProcessHistoryData recipeProcessHistoryData, string stepModel)
        {
            // Steps are ordered by step_begin_time, which fixes the order of the step blocks in
            // the exported file. The recipe name attached to each step comes from the run's Name
            // property.
            string cmd = $"select * from recipe_step_data where process_data_guid='{EscapeLiteral(recipeProcessHistoryData.ProcessGuid)}' order by step_begin_time asc ";
            return GetProcessHistoryDataList(cmd, recipeProcessHistoryData.Name, stepModel);
        }

        /// <summary>
        /// Builds one ProcessHistoryData per step row and keeps it according to stepModel. Returns
        /// null when the query returns no rows or throws, but returns an empty list when rows exist
        /// and none pass the filter.
        /// </summary>
        private static List<ProcessHistoryData> GetProcessHistoryDataList(string cmd, string recipeName, string stepModel)
        {
            List<ProcessHistoryData> dataList = new List<ProcessHistoryData>();
            try
            {
                DataSet ds = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(cmd);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                    return null;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ProcessHistoryData data = new ProcessHistoryData
                    {
                        StepBeginTime = ds.Tables[0].Rows[i]["step_begin_time"].ToString(),
                        StepEndTime = ds.Tables[0].Rows[i]["step_end_time"].ToString(),
                        RecipeName = recipeName,
                        StepName = ds.Tables[0].Rows[i]["step_name"].ToString(),
                        StepTime = ds.Tables[0].Rows[i]["step_time"].ToString(),
                        StepNumber = ds.Tables[0].Rows[i]["step_number"].ToString()
                    };

                    // "All" keeps every step, "*" keeps only steps whose name contains an
                    // asterisk, and any other value keeps none. The match is exact and
                    // case-sensitive.
                    switch (stepModel)
                    {
                        case "All":
                            dataList.Add(data);
                            break;

                        case "*":
                            if (data.StepName.Contains("*"))
                                dataList.Add(data);
                            break;

                        default:
                            break;
                    }

                }
            }
            catch (Exception)
            {
                return null;
            }

            return dataList;
        }

        /// <summary> recipe运行数据曲线数据commandtext </summary>
        public static List<ProcessHistoryDeviceData> GetProcessHistoryDeviceData(IEnumerable<DateRangeHelper> daySlices, string moduleName, List<ProcessDeviceItem> processHistoryItemList)
        {
            // A slice whose day tables hold no rows gives null and is dropped here, so targetCntDS
            // holds only slices with data, in slice order.
            List<DataSet> targetCntDS = new List<DataSet>();
            foreach (DateRangeHelper item in daySlices)
            {
                DataSet ds = GetProcessHistoryDeviceDataListDaySlices(item, moduleName, processHistoryItemList);
                if (ds != null)
                    targetCntDS.Add(ds);
            }

            List<ProcessHistoryDeviceData> processHistoryDeviceDatas = new List<ProcessHistoryDeviceData>();
            // One series is built per requested item; its values are that column's values
            // concatenated across every slice, in slice and row order.
            foreach (ProcessDeviceItem pi in processHistoryItemList)
            {
                ProcessHistoryDeviceData phdd = new ProcessHistoryDeviceData();
                phdd.DeviceName = pi.Display;
                phdd.DATASubscribeName = pi.Property;
                phdd.Unit = pi.Unit;
                phdd.IsPropertyExists = pi.IsPropertyExists;

                foreach (DataSet ds in targetCntDS)
                {
                    for (int dsInd = 0; dsInd < ds.Tables[0].Rows.Count; dsInd++)
                    {
                        // IsPropertyExists holds the result from the last existing day table
                        // checked across all slices, so it applies to every dataset here, not just
                        // the one it was checked against.
                        if (!pi.IsPropertyExists)
                            continue;

                        string deviceValue = ds.Tables[0].Rows[dsInd][moduleName + "." + pi.Property].ToString();
                        // A DBNull cell converts to an empty string, so samples with no recorded
                        // value are skipped.
                        if (deviceValue?.Length == 0)
                            continue;

                        // The timestamp is added only together with a parsed value, so DeviceValue
                        // and TimeStamp keep the same length and stay index-aligned. The time
                        // column holds ticks as text.
                        if (float.TryParse(deviceValue, out float v))
                        {
                            phdd.DeviceValue.Add(v);
                            phdd.TimeStamp.Add(ds.Tables[0].Rows[dsInd]["time"].ToString());
                        }
                    }
                }

                // Items whose column was absent are left out, so the result can hold fewer series
                // than processHistoryItemList, and its indexes need not match the item list.
                if (phdd.IsPropertyExists)
                {
                    phdd.CalculateData();
                    processHistoryDeviceDatas.Add(phdd);
                }
            }


            return processHistoryDeviceDatas;
        }

        /// <summary>
        /// Gathers one slice's rows across every calendar day it touches. The day count uses dates
        /// only, so a slice from 22:00 on one day to 02:00 the next gives dayDiff.Days of 1 and
        /// queries two tables, each filtered by the same tick range. Days with no table are
        /// skipped, and the method returns null if no day yields rows.
        /// </summary>
        private static DataSet GetProcessHistoryDeviceDataListDaySlices(DateRangeHelper daySlices, string moduleName, List<ProcessDeviceItem> processHistoryItemList)
        {
            DataSet dataSet = null; TimeSpan dayDiff = daySlices.End.Date - daySlices.Start.Date;
            for (int daySlicesIndex = 0; daySlicesIndex <= dayDiff.Days; daySlicesIndex++)
            {
                // Each day table is named with the day's date as yyyyMMdd, then a dot, then the
                // module name.
                string tableName = $"{daySlices.Start.AddDays(daySlicesIndex):yyyyMMdd}.{moduleName}";
                /// 日表是否存在
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (CheckTableExists(tableName))
                {
                    // The time column is selected twice: once aliased InternalTimeStamp for
                    // ordering, and once as "time", which GetProcessHistoryDeviceData reads as the
                    // sample timestamp.
                    sb.Append("select time AS InternalTimeStamp");
                    foreach (ProcessDeviceItem pi in processHistoryItemList)
                    {
                        // Each item column is named module.property. The flag set here is shared
                        // state on the item and is read later when the series are built.
                        if (CheckPropertyExists(tableName, moduleName + "." + pi.Property))
                        {
                            pi.IsPropertyExists = true;
                            sb.Append(",\"" + EscapeIdentifier(moduleName + "." + pi.Property) + "\"");
                        }
                        else
                            pi.IsPropertyExists = false;
                    }
                    sb.Append(", \"time\"");
                    sb.Append(" from \"" + EscapeIdentifier(tableName) + "\"");

                    // time is compared as ticks, and BETWEEN includes both ends of the slice.
                    sb.Append($" where time between {daySlices.Start.Ticks} and {daySlices.End.Ticks}  order by InternalTimeStamp asc");

                    try
                    {
                        DataSet ds = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(sb.ToString());
                        // Rows from each day that returns rows are appended to the result in day
                        // order.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            // The first non-empty day becomes the result, and later days are
                            // merged into its first table. The empty catch swallows query errors,
                            // so one failing day leaves the other days' rows in place.
                            if (dataSet == null)
                                dataSet = ds;
                            else
                                dataSet.Tables[0].Merge(ds.Tables[0]);
                        }
                    }
                    catch (Exception)
                    { }
                }
            }

            return dataSet;
        }


        /// <summary> 检查表是否存在 </summary>
        private static bool CheckTableExists(string tableName)
        {
            // Returns true only if a table with this exact name exists in the public schema. The
            // bool cell converts to "True" or "False", hence the lowercase compare.
            string checkExist = $"SELECT EXISTS ( SELECT FROM pg_tables WHERE schemaname = 'public' AND tablename = '{EscapeLiteral(tableName)}' )";
            DataSet checkExistDS = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(checkExist);
            if (checkExistDS == null)
                return false;
            if (checkExistDS.Tables[0].Rows.Count <= 0)
                return false;
            string tableExists = checkExistDS.Tables[0].Rows[0]["exists"].ToString();
            if (tableExists.ToLower() == "true")
                return true;
            else
                return false;
        }

        /// <summary> 检查属性是否在表里</summary>
        private static bool CheckPropertyExists(string tableName, string property)
        {
            // Counts information_schema.columns rows that match on table and column name only; any
            // count above zero means the column is present.
            string checkExist = $"select count(1) from information_schema.columns WHERE  table_name = '{EscapeLiteral(tableName)}' and column_name = '{EscapeLiteral(property)}'";
            DataSet checkExistDS = Torrozo.Core.RT.DBCore.DB.ExecuteDataSet(checkExist);
            if (checkExistDS == null)
                return false;
            if (checkExistDS.Tables[0].Rows.Count <= 0)
                return false;
            int count = int.Parse(checkExistDS.Tables[0].Rows[0]["count"].ToString());
            if (count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// The export folder sits under the application directory and is created on the first
        /// write.
        /// </summary>
        static string _path = PathManager.GetAppDir() + "\\Export";
        /// <summary>
        /// Recipe按钮导出数据
        /// </summary>
        /// <param name="recipeProcessHistoryData"></param>
        /// <param name="processHistoryDatas"></param>
        public static void ExportRecipe(string module, RecipeProcessHistoryData recipeProcessHistoryData, List<ProcessHistoryData> processHistoryDatas, List<ProcessDeviceItem> pmItemList)
        {
            // The work is started with Task.Run and not awaited, so the caller returns at once.
            // Errors are posted as a warning event, logged, and then rethrown inside the task.
            Task.Run(() =>
            {
                try
                {
                    List<List<ProcessHistoryDeviceData>> phddLists = new List<List<ProcessHistoryDeviceData>>();
                    // Each step is queried over its own time range. Steps that yield no series are
                    // skipped, and the rest keep step order.
                    for (int i = 0; i < processHistoryDatas.Count; i++)
                    {
                        var phdd = QueryExportProcessHistory(processHistoryDatas[i], module, pmItemList);
                        if (phdd == null)
                            continue;
                        foreach (ProcessHistoryDeviceData item in phdd)
                        {
                            // Every series of a step is stamped with that step's number and name,
                            // which SaveCsv reads back from the first series of each block.
                            item.StepNumber = processHistoryDatas[i].StepNumber;
                            item.StepName = processHistoryDatas[i].StepName;
                        }
                        phddLists.Add(phdd);

                    }
                    /// 保存到CSV
                    if (phddLists.Count > 0)
                    {
                        // The file is written and the completion event posted only when at least
                        // one step produced series.
                        SaveCsv(phddLists, recipeProcessHistoryData);

                        EV.PostInfoLog(module, "Export recipe complete");
                    }
                }
                catch (Exception ex)
                {
                    EV.PostWarningLog(module, $"Export recipe error:\r\n{ex}");
                    LOG.Error($"ProcessHistoryQuery:{ex}");
                    throw;
                }
            });
        }

        private static List<ProcessHistoryDeviceData> QueryExportProcessHistory(ProcessHistoryData processHistoryData, string module, List<ProcessDeviceItem> pmItemList)
        {
            string stepBegin = processHistoryData.StepBeginTime;
            string stepEnd = processHistoryData.StepEndTime;
            // Both step times are parsed from their stored text with Convert.ToDateTime, and the
            // range is split with DateRangeHelper.SplitInToHours using 12 before each part is
            // queried.
            var daySlices = DateRangeHelper.SplitInToHours(new DateRangeHelper(Convert.ToDateTime(stepBegin), Convert.ToDateTime(stepEnd)), 12);
            return GetProcessHistoryDeviceData(daySlices, module, pmItemList);
        }


        /// <summary>
        /// Writes a header, then, for each step block, one line per sample of the block's first
        /// series that has values. Each line holds date, time, wafer, step and step name, then
        /// every item value in F3 format, with "0," for items that have fewer samples. Every line,
        /// header included, ends with a trailing comma.
        /// </summary>
        private static void SaveCsv(List<List<ProcessHistoryDeviceData>> phdd, RecipeProcessHistoryData recipeProcessHistoryData)
        {
            using (ExcelPackage excelPackage = new ExcelPackage())
            {
                StringBuilder csv = new StringBuilder();
                csv.Append("Date,Time,Wafer,Step,StepName,");
                // The device columns of the header come from the first step block only.
                for (int i = 0; i < phdd[0].Count; i++)
                {
                    csv.Append(phdd[0][i].DeviceName + "[" + phdd[0][i].Unit + "],");
                }
                csv.AppendLine();
                /// 导出数据
                foreach (List<ProcessHistoryDeviceData> item in phdd)
                {
                    // The row count and timestamps come from this series, so samples in other
                    // series are matched to it by index rather than by time.
                    var r = item.Where(d => d.DeviceValue != null && d.DeviceValue.Count > 0).Select(d => d).FirstOrDefault();
                    if (r == null)
                        continue;
                    for (int j  = 0; j < r.DeviceValue.Count; j++)
                    {
                        // The stored time text is a tick count, rebuilt into a DateTime for the
                        // date and time columns.
                        DateTime time = new DateTime(long.Parse(r.TimeStamp[j]));
                        csv.Append(time.ToString("yyyy-MM-dd") + ",");
                        csv.Append(time.ToString("HH:mm:ss") + ",");
                        csv.Append(recipeProcessHistoryData.WaferInf + ",");
                        csv.Append(item[0].StepNumber + ",");
                        csv.Append(item[0].StepName + ",");
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (j < item[i].DeviceValue.Count)
                                csv.Append(item[i].DeviceValue[j].ToString("F3") + ",");
                            else
                                csv.Append("0,");
                        }
                        csv.AppendLine();
                    }
                }

                if (!Directory.Exists(_path))
                    Directory.CreateDirectory(_path);

                // The file name combines the current local time with the run's Name. WriteAllText
                // overwrites any existing file with the same name.
                string path = $"{_path}\\{DateTime.Now:yyyy-MM-dd HH-mm-ss} - {recipeProcessHistoryData.Name}.csv";
                System.IO.File.WriteAllText(path, csv.ToString());
            }
        }

        /// <summary>
        /// Uses the same layout as SaveCsv but writes into a worksheet named after the run, with
        /// values stored as numbers formatted 0.000 and no padding for short series.
        /// </summary>
        private static void SaveExcel(List<List<ProcessHistoryDeviceData>> phddLists, RecipeProcessHistoryData recipeProcessHistoryData)
        {
            using (ExcelPackage excelPackage = new ExcelPackage())
            {
                ExcelWorksheet ws = excelPackage.Workbook.Worksheets.Add(recipeProcessHistoryData.Name);
                ws.Cells[1, 1].Value = "Date";
                ws.Cells[1, 2].Value = "Time";
                ws.Cells[1, 3].Value = "Wafer";
                ws.Cells[1, 4].Value = "Step";
                ws.Cells[1, 5].Value = "StepName";


                for (int i = 0; i < phddLists[0].Count; i++)
                {
                    ws.Cells[1, i + 6].Value = phddLists[0][i].DeviceName + "[" + phddLists[0][i].Unit + "]";
                }
                /// 导出数据
                int xBeginIndex = 1;
                // xBeginIndex starts at 1, so the first data row is row 2, under the header. After
                // each block it advances by the first series' sample count, e.g. blocks of 50 and
                // 30 samples fill rows 2–51, then 52–81.
                for (int sliceIndex = 0; sliceIndex < phddLists.Count; sliceIndex++)
                {
                    for (int deviceNameIndex = 0; deviceNameIndex < phddLists[sliceIndex].Count; deviceNameIndex++)
                    {
                        for (int j = 0; j < phddLists[sliceIndex][deviceNameIndex].DeviceValue.Count; j++)
                        {
                            // The date, time, wafer and step columns are written only from the
                            // first series of a block.
                            if (deviceNameIndex == 0)
                            {
                                DateTime time = new DateTime(long.Parse(phddLists[sliceIndex][deviceNameIndex].TimeStamp[j]));
                                ws.Cells[xBeginIndex + j + 1, 1].Value = time.ToString("yyyy-MM-dd");
                                ws.Cells[xBeginIndex + j + 1, 2].Value = time.ToString("HH:mm:ss");
                                ws.Cells[xBeginIndex + j + 1, 3].Value = recipeProcessHistoryData.WaferInf;
                                ws.Cells[xBeginIndex + j + 1, 4].Value = phddLists[sliceIndex][deviceNameIndex].StepNumber;
                                ws.Cells[xBeginIndex + j + 1, 5].Value = phddLists[sliceIndex][deviceNameIndex].StepName;
                            }

                            ws.Cells[xBeginIndex + j + 1, deviceNameIndex + 6].Value = phddLists[sliceIndex][deviceNameIndex].DeviceValue[j];
                            ws.Cells[xBeginIndex + j + 1, deviceNameIndex + 6].Style.Numberformat.Format = "0.000";
                        }
                    }
                    xBeginIndex += phddLists[sliceIndex][0].DeviceValue.Count;
                }
                if (!Directory.Exists(_path))
                    Directory.CreateDirectory(_path);
                FileInfo excelFile = new FileInfo($"{_path}\\{DateTime.Now:yyyy-MM-dd HH-mm-ss} - {recipeProcessHistoryData.Name}.xlsx");
                ws.Cells.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                ws.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Bottom;
                ws.Cells.AutoFitColumns();

                excelPackage.SaveAs(excelFile);
            }
        }
    }



}
