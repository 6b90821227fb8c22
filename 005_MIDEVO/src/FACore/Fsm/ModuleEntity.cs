/*
 * Adds no members; it constructs exactly like its Entity base.
 */
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAControl;
using FACore;


namespace FACore.Fsm
{
    public class ModuleEntity : Entity
    {
        public ModuleEntity()
        { 
        }
    }
}
