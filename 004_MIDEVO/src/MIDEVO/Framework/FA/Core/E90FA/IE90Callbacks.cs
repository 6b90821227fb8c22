/*
 * Receives change notifications for substrates and substrate locations. Each method is handed the
 * changed object itself, so the implementer reads the new state from that object's properties.
 * Every method returns an int.
 */
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    public interface IE90Callbacks
    {
        [Description("Inform: a Substrate updated")]
        int InformSubstrateUpdate(ISubstrate subst);

        [Description("Inform: a Substrate process state updated")]
        int InformSubstrateProcStateUpdate(ISubstrate subst);

        [Description("Inform: a Substrate transport state updated")]
        int InformSubstrateTransStateUpdate(ISubstrate subst);

        [Description("Inform: a Substrate Location State changed")]
        int InformSubstLocStateChange(ISubstrateLocation substLoc);
    }
}
