using Torrozo.Core.RT.DBCore;

namespace MIDEVO.Framework.Common.DBCore
{
    /// <summary>
    /// The process seconds counted per module.
    /// </summary>
    public class RuntimeDataRecorder
    {
        public static void ResetElapseTimePM(string module)
        {
            DB.Insert("UPDATE runtime_data2 SET \"Process_Seconds\" = 0 WHERE \"Module\" = @p0", module);
        }
    }
}
