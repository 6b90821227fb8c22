namespace Torrozo.Core.RT.Log
{
    /// <summary>
    /// One entry of the log definitions file.
    /// </summary>
    public class LogItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
