using System;
using System.IO;

namespace Torrozo.Common.Util
{
    /// <summary>
    /// The RT's folders, all under the folder the program runs from. Folder names end with a
    /// separator, the application folder does not.
    /// </summary>
    public static class PathManager
    {
        public static string GetAppDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        public static string GetDirectory(string name)
        {
            string dir = Path.Combine(GetAppDir(), name) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string GetCfgDir()
        {
            return GetDirectory("Config");
        }

        public static string GetLogDir()
        {
            return GetDirectory("Logs");
        }

        public static string GetRecipeDir()
        {
            return GetDirectory("Recipes");
        }

        public static string GetParameterDir()
        {
            return GetDirectory("Parameters");
        }

        public static string GetParameterBackupDir()
        {
            return GetDirectory("ParametersBackup");
        }
    }
}
