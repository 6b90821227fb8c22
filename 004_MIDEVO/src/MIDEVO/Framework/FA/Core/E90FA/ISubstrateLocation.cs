/*
 * Declares the occupancy states for substrate and batch locations, and ISubstrateLocation, an E39
 * object that reports which substrate it holds, whether it is occupied, and which substrate has it
 * as a final destination. All three properties are read-only; only SubstLocState has a NoState
 * member.
 */
using MIDEVO.Framework.FA.Core.E39FA;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description("Inidicates the state of the substrate location dynamic behavior model.")]
    public enum SubstLocState
    { 
        UNOCCUPIED,
        OCCUPIED,
        NoState
    }

    [Description("Inidicates the state of the batch location dynamic behavior model.")]
    public enum BatchLocState
    { 
        UNOCCUPIED,
        OCCUPIED
    }

    [Description("Represents a 300mm Substrate Location.")]
    public interface ISubstrateLocation:IObject
    {
        [Description("Gets the Substrate relevant to the location.")]
        string SubstID { get; }

        [Description("Gets the substrate location state.")]
        SubstLocState SubstLocState { get; }

        [Description("Name of the Substrate which has its final destination at this substrate location.")]
        string Reserved { get; }
    }
}
