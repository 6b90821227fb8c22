/*
 * String constants whose values equal their own names, IsTcBroken and Feedback.
 */
namespace Torrozo.Core.Common.DeviceData
{
    public class AITDeveloperCoupleProperty
    {
        public const string IsTcBroken = "IsTcBroken";
        public const string Feedback = "Feedback";
    }
}
