/*
 * Declares the string names used for substrate objects, substrate locations, their services and
 * service parameters, plus two list containers for substrate attribute and result data. Each name
 * class overrides Names and extends the result of base.Names from the matching E39FA class with
 * its own constants, so callers get the inherited names followed by the ones declared here. Every
 * Names getter builds its result anew on each read, so callers should cache it if they read it
 * often.
 */
#region Using

using MIDEVO.Framework.FA.Core;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using System.Collections.Generic;
using System.ComponentModel;
using E39FA = MIDEVO.Framework.FA.Core.E39FA;

#endregion

namespace E90
{
    #region E90 Constants

    #region Attribute

    public class SubstObjATTRIBUTE : E39FA.ATTRIBUTE
    {
        public const string AcquiredID = "AcquiredID";
        public const string LotID = "LotID";
        public const string SubstDestination = "SubstDestination";
        public const string SubstHistory = "SubstHistory";
        public const string SubstLocID = "SubstLocID";
        public const string SubstProcState = "SubstProcState";
        public const string SubstSource = "SubstSource";
        public const string SubstState = "SubstState";
        public const string SubstType = "SubstType";
        public const string SubstUsage = "SubstUsage";

        public override List<string> Names
        {
            get
            {
                List<string> v = base.Names;
                // InsertRange at v.Count appends, so the ten substrate attribute names follow the
                // inherited ones, in the order listed.
                v.InsertRange(v.Count, new string[]
                {
                    AcquiredID,
                    LotID,
                    SubstDestination,
                    SubstHistory,
                    SubstLocID,
                    SubstProcState,
                    SubstSource,
                    SubstState,
                    SubstType,
                    SubstUsage
                });
                return v;
            }
        }
    }
    public class SubstLocObjATTRIBUTE : E39FA.ATTRIBUTE
    {
        /// <summary>
        /// The string values carry a "SubstLoc" prefix that the member names lack, so
        /// SubstLocObjATTRIBUTE.SubstLocID is "SubstLocSubstLocID" while
        /// SubstObjATTRIBUTE.SubstLocID is "SubstLocID"; the two are separate keys.
        /// </summary>
        public const string SubstID = "SubstLocSubstID";
        public const string SubstLocID = "SubstLocSubstLocID";
        public const string SubstLocState = "SubstLocSubstLocState";
        public const string DisableEvents = "SubstLocDisableEvents";

        public override List<string> Names
        {
            get
            {
                List<string> v = base.Names;
                v.InsertRange(v.Count, new string[]
                {
                    SubstID,
                    SubstLocID,
                    SubstLocState,
                    DisableEvents
                });
                return v;
            }
        }
    }
    #endregion

    #region Service

    public class SERVICE : E39FA.SERVICE
    {
        public const string ChangeSubstrateState = "ChangeSubstrateState";
        public const string UpdateSubstrateObject = "UpdateSubstrateObject";
        public const string ProceedWithSubstrate = "ProceedWithSubstrate";
        public const string CancelSubstrate = "CancelSubstrate";

        public override List<string> Names
        {
            get
            {
                // The four service names are appended after the inherited service names.
                List<string> v = base.Names;
                v.InsertRange(v.Count, new string[]
                {
                    ChangeSubstrateState,
                    UpdateSubstrateObject,
                    ProceedWithSubstrate,
                    CancelSubstrate
                });
                return v;
            }
        }
    }
    #endregion

    #region Service Parameter

    public class SERVICEPARAMETER : E39FA.SERVICEPARAMETER
    {
        public const string STAcknowledge = "STAcknowledge";
        public const string STStatus = "STStatus";
        public const string SubstID = "SubstID";
        public const string SubstLocID = "SubstLocID";
        /// <summary>
        /// Its string is "SubProcState", not the attribute name "SubstProcState", so the two cannot
        /// be swapped as keys.
        /// </summary>
        public const string SubProcState = "SubProcState";
        public const string SubstState = "SubstState";
        public const string SubstrateObjectAttributes = "SubstrateObjectAttributes";
        public const string ObjectLinkID = "ObjectLinkID";
        public const string ServiceAcknowledge = "ServiceAcknowledge";

        public override E39FA.ServiceParameterDefList Names
        {
            get
            {
                // Each Add keys a parameter list by one of the SERVICE names; ObjectAction,
                // ObjSpec and OperationID are not declared here and come from the base class.
                E39FA.ServiceParameterDefList v = base.Names;
                // ChangeSubstrateState is the only service here that names a substrate by SubstID
                // and takes target states directly.
                v.Add(SERVICE.ChangeSubstrateState, new List<string>
                {
                    SubstID,
                    SubstState,
                    SubProcState
                });
                // UpdateSubstrateObject, ProceedWithSubstrate and CancelSubstrate take the same
                // four parameters, so a change to one list does not carry over to the others.
                v.Add(SERVICE.UpdateSubstrateObject, new List<string>
                {
                    ObjectAction,
                    ObjSpec,
                    SubstrateObjectAttributes,
                    OperationID
                });
                v.Add(SERVICE.ProceedWithSubstrate, new List<string>
                {
                    ObjectAction,
                    ObjSpec,
                    SubstrateObjectAttributes,
                    OperationID
                });
                v.Add(SERVICE.CancelSubstrate, new List<string>
                {
                    ObjectAction,
                    ObjSpec,
                    SubstrateObjectAttributes,
                    OperationID
                });
                return v;
            }
        }

    }
    #endregion

    #region SECS Structures

    [Description("List of aubstrate attributes. Each substrate attributes is an attribute name/value pairs.")]
    public class SubstrateObjectAttributes
    {
        /// <summary>
        /// The list is created in the constructor, so a new instance starts with an empty list
        /// rather than null; as a public field it can still be replaced later.
        /// </summary>
        public ThreadSafeList<SubstrateObjectAttribute> statusAttr;

        public SubstrateObjectAttributes()
        {
            statusAttr = new ThreadSafeList<SubstrateObjectAttribute>();
        }
    }
    [Description("List of return parameters regarding the result of the request as name/value pairs.")]
    public class ObjectActionParameterResult
    {
        /// <summary>
        /// Created empty in the constructor like statusAttr; callers add one
        /// SubObjectActionParameterResult per returned name/value pair.
        /// </summary>
        public ThreadSafeList<SubObjectActionParameterResult> ObjActParaResult;

        public ObjectActionParameterResult()
        {
            ObjActParaResult = new ThreadSafeList<SubObjectActionParameterResult>();
        }
    }

    #endregion

    #endregion
}
