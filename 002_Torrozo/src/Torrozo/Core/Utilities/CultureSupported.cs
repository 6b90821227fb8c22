using System.Globalization;
using MIDEVO.Framework.Common.Properties;

namespace Torrozo.Core.Utilities
{
    /// <summary>
    /// Selects the culture of the library's message texts.
    /// </summary>
    public static class CultureSupported
    {
        public static void UpdateCoreCultureResource(string cultureName)
        {
            Resources.Culture = CultureInfo.GetCultureInfo(cultureName);
        }
    }
}
