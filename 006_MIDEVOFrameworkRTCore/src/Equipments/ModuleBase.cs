/*
 * Gives modules a default base with DeviceBase names, a stored state, and virtual lifecycle hooks
 * that do nothing unless overridden.
 */
using Torrozo.Core.RT.Log;

namespace MIDEVO.Framework.RT.Core.Equipments
{
    public class ModuleBase : DeviceBase, IModule
    {
     
        public ModuleStateEnum ModuleState { get ; set ; }
        public ModuleBase(string module, string name) : base(module, name)
        {
        }

        public virtual string[] GetMaterialLocationNames()
        {
            // Returns null rather than an empty array, so callers must check for null unless a
            // subclass overrides this.
            return null;
        }

        public virtual bool Initialize()
        {
            // Reports success by default.
            return true;
        }

        public virtual void Monitor()
        {
            
        }

        public virtual void Terminate()
        {
        }

        public virtual void Reset()
        {
        }
    }
}
