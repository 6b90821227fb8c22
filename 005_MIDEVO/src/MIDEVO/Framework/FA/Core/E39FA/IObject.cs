using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Interface for an individual object.
    /// </summary>
    [Description("Interface of each individual object.")]
    public interface IObject
    {
        /// <summary>
        /// Declared here without IDisposable, so a using block cannot release an IObject on its
        /// own.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Get all the attributes list of the object.
        /// </summary>
        AttrSettingList attrSettingList { get; }

        /// <summary>
        /// Get the ID of the object.
        /// </summary>
        string  objID { get; }

        //delegate method for pseudo object to transfer messages
        int handle { get; }
    }
}
