/*
 * Describes one IO variable: an IO type fixed at construction, plus a settable name, a length in
 * bytes and the block it belongs to, which ToString formats for display.
 */
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.RT.IOCore;

namespace MIDEVO.Framework.RT.Core.IoProviders
{
    public class IoVariable
    {
        public IoVariable(IoType type)
        {
            IoType = type;
        }

        public IoType IoType { get; }

        public string Name { get; set; }
        public int Length { get; set; }

        public IoBlockItem Block { get; set; }

        public override string ToString()
        {
            return $"[{IoType}] Variable={Name}, Length={Length} bytes";
        }
    }
}
