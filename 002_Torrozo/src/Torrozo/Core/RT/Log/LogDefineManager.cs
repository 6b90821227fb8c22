/*
 * Holds a process-wide list of log item definitions that Initialize loads from a JSON file; the
 * list stays null until then.
 */
using System.Collections.Generic;
using Torrozo.Common.Util;
using Venus_Unity;

namespace Torrozo.Core.RT.Log
{
    public class LogDefineManager
    {
        public static List<LogItem> LogItems = null;
        public static void Initialize(string path)
        {
            LogItems = SerializeHelper.Instance.ReadFromJsonFile<List<LogItem>>(path);
        }
    }
}
