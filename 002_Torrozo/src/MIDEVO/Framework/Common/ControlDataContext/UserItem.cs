namespace MIDEVO.Framework.Common.ControlDataContext
{
    /// <summary>
    /// A user of the tool, as stored in the "user" table.
    /// </summary>
    public class UserItem
    {
        public int No { get; set; }
        public string Name { get; set; }
        public string Role { get; set; }
        public string Password { get; set; }
        public string Notes { get; set; }
    }
}
