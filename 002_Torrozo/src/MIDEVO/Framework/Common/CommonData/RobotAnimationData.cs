/*
 * Bundles one robot action, the hand performing it and the target module. The constructor fills
 * all three, and each stays settable afterwards.
 */
using Torrozo.Sorter.Common;
using MIDEVO.Framework.Common.Equipment;

namespace MIDEVO.Framework.Common.CommonData
{
    public class RobotAnimationData
    {
        public RobotAnimationData(RobotAction action, Hand hand, ModuleName target)
        {
            Action = action;
            Hand = hand;
            Target = target;
        }

        public RobotAction Action { get; set; }
        public Hand Hand { get; set; }
        public ModuleName Target { get; set; }
    }
}
