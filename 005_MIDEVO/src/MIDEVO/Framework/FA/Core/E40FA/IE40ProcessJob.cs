using System;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// Interface for an individual object.
    /// As substrate object and process job maintained at PM side. They Can't be encapsulated in the FA Core.
    /// This interface expose some behaviors to be operated at PM side.
    /// </summary>
    public interface IE40ProcessJob : IObject
    {
        /// <summary>
        /// ObjType is separate from the ObjectType enum and holds a string.
        /// </summary>
        string ObjType { get; }
        /// <summary>
        /// ControlJobID is the only settable identifier here, so the control job link can be
        /// changed after creation.
        /// </summary>
        string ControlJobID { get; set; }
        int[] PauseEvent { get; }
        PRMtlName[] PRMtlNameList { get; }
        PRMtlType PRMtlType { get; }
        PRRecipeMethod PRRecipeMethod { get; }
        string RecID { get; }
        RecipeVariable[] RecVariableList { get; }
        PRJobState PRJobState { get; }
        bool PRProcessStart { get; }
        DateTime CreateTime { get; set; }
        DateTime CompleteTime { get; set; }
    }
}
