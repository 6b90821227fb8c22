namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// One module's block of the IO map: its variables live in that module's PLC, reached through
    /// the module's TwincatAdoManager.
    /// </summary>
    public class IoBlockItem
    {
        public string Module { get; set; }
    }
}
