/*
 * Wraps a thread-safe list of sub-results for an E90 object action, and the constructor creates
 * that list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description("List of return parameters regarding the result of the request as name/value pairs.")]
    public class ObjectActionParameterResult
    {
        
        public MIDEVO.Framework.FA.Core.ConcurrentCollections.ThreadSafeList<SubObjectActionParameterResult> ObjActParaResult;

        /// <summary>
        /// A new instance therefore starts with an empty, non-null ObjActParaResult, though the
        /// public field can still be reassigned.
        /// </summary>
        public ObjectActionParameterResult()
        {
            ObjActParaResult = new ThreadSafeList<SubObjectActionParameterResult>();
        }
    }
}
