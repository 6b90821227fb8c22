namespace Torrozo.Core.RT.DataCenter
{
    public class SubscriptionAttribute
    {
        /// <summary>
        /// How a subscribed key is recorded: SaveDB keys are written to the daily tables, the
        /// others are only published.
        /// </summary>
        public enum FLAG
        {
            SaveDB,
            IgnoreSaving,
            IgnoreSaveDB,
        }
    }
}
