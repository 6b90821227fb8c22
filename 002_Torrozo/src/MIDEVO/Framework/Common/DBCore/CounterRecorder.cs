/*
 * Deletes every row of stats_data_rf_pump whose name equals the given value, doubling each single
 * quote in that value before embedding it in the SQL text.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Equipment;
using Npgsql;
using System;

namespace MIDEVO.Framework.Common.DBCore
{
    public class CounterRecorder
    {
        public static void DeleteItem(string name)
        {
            DB.Insert($"DELETE  FROM \"stats_data_rf_pump\" WHERE name = '{name?.Replace("'", "''")}';");
        }
    }
}
