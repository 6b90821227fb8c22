using Torrozo.Core.Util;
using System.Collections.Generic;

namespace MIDEVO.Framework.Common.Twincat
{
    /// <summary>
    /// Singleton and unique entry object, manage the each module AdoManager
    /// </summary>
    public class TwincatAdoObjectManager : Singleton<TwincatAdoObjectManager>
    {
        #region Member
        /// <summary>
        /// Keyed by module name; a second registration for the same module replaces the first.
        /// </summary>
        Dictionary<string, TwincatAdoManager> _moduleAdoDictionary = new Dictionary<string, TwincatAdoManager>();


        #endregion

        #region Method

        /// <summary>
        /// Register the each module AdoManager to Dictionary
        /// </summary>
        /// <param name="module"></param>
        /// <param name="adoManager"></param>
        public void InitializeModuleAdoManager(string module, TwincatAdoManager adoManager)
        {
            _moduleAdoDictionary[module] = adoManager;
        }

        public TwincatAdoManager GetModuleAdoManager(string module)
        {
            // Returns null rather than throwing, so callers can skip modules that have no ADS
            // link.
            if (!_moduleAdoDictionary.ContainsKey(module)) return null;
            return _moduleAdoDictionary[module];
        }
        #endregion

    }

}
