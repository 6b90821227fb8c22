using System;

namespace MIDEVO.Framework.Common.Equipment
{
    public static class ModuleHelper
    {
        /// <summary>
        /// The module of that name.
        /// </summary>
        public static ModuleName Converter(string module)
        {
            return (ModuleName)Enum.Parse(typeof(ModuleName), module);
        }
    }
}
