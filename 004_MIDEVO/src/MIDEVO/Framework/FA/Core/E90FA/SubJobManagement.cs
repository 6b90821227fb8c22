using MIDEVO.Framework.Common.SubJob;

using MIDEVO.Framework.FA.Core.FAControl;
using System;
using System.Collections.Generic;
using MIDEVO.Framework.Common.CommonData;
using FabConnect;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    /// <summary>
    /// Attribute names of a substrate object as the host sees them. Names lists them after the base
    /// attributes.
    /// </summary>
    public class SubstObjATTRIBUTE : MIDEVO.Framework.FA.Core.E39FA.ATTRIBUTE
    {
   

        /// <summary>
        /// Identifier of the substrate
        /// </summary>
        public const string AcquiredID = "AcquiredID";

        /// <summary>
        /// Lot ID assigned by FAB HOST , filled after the <see cref="DS.E90"/> confirmation of Substrate Assginement
        /// </summary>
        public const string LotID = "LotID";

        /// <summary>
        /// the destationType of current substtate
        /// </summary>
        public const string SubstDestination = "SubstDestination";

        /// <summary>
        /// <para> <b>SubstrateHistory </b> List of past (finished) substrate processing service names. Obtains the history of the different substrate processing services for whic history logs were enabled/disabled by host through a prior call to the SetChildAttribute() function.</para>
        /// </summary>
        public const string SubstHistory = "SubstHistory";

        public const string SubstLocID = "SubstLocID";

        /// <summary>
        /// Obtains the process status for this substrate. The same as the <i>SubstProcessState</i> state (<see cref="PRJobState"/>).
        /// </summary>
        public const string SubstProcState = "SubstProcState";

        /// <summary>
        /// Indicates the substrate Source Type (Carrier, PJ, FilmFrame, Cassette, etc.).
        /// </summary>
        public const string SubstSource = "SubstSource";

        /// <summary>
        /// Specifies the current substrate status: E90Substrate
        /// </summary>
        public const string SubstState = "SubstState";

        /// <summary>
        /// This identifies the substrate tyep name,e.g blue,usually 'wafer','production'
        /// </summary>
        public const string SubstType = "SubstType";

        /// <summary>
        /// the produce type,defined by FAB
        /// </summary>
        public const string SubstUsage = "SubstUsage";

        /// <summary>
        /// get all name in this Class, include the basic name
        /// </summary>
        public override System.Collections.Generic.List<string> Names
        {
            get
            {
                System.Collections.Generic.List<string> list = base.Names;
                list.AddRange(new System.Collections.Generic.List<string> { AcquiredID, LotID, SubstDestination, SubstHistory, SubstLocID, SubstProcState, SubstSource, SubstState, SubstType, SubstUsage });
                return list;
            }
        }
    }

    /// <summary>
    /// Every value here starts with "SubstLoc". This keeps the names apart from substrate
    /// attributes of the same short name, such as SubstLocID.
    /// </summary>
    public class SubstLocObjATTRIBUTE : MIDEVO.Framework.FA.Core.E39FA.ATTRIBUTE
    {
        /// <summary>
        /// ID of the current substrate location
        /// </summary>
        public const string SubstID = "SubstLocSubstID";

        /// <summary>
        /// substrate location number
        /// </summary>
        public const string SubstLocID = "SubstLocSubstLocID";

        /// <summary>
        /// this substrate location current state
        /// </summary>
        public const string SubstLocState = "SubstLocSubstLocState";

        /// <summary>
        /// the substrate ocation disableingevents specified by host
        /// </summary>
        public const string DisableEvents = "SubstLocDisableEvents";

        /// <summary>
        /// get all name in this Class, include the basic name
        /// </summary>
        public override System.Collections.Generic.List<string> Names
        {
            get
            {
                System.Collections.Generic.List<string> list = base.Names;
                list.AddRange(new System.Collections.Generic.List<string> { SubstID, SubstLocID, SubstLocState, DisableEvents });
                return list;
            }
        }
    }

    /// <summary>
    /// Substrate services. Each name has to match a key in SERVICEPARAMETER.Names.
    /// </summary>
    public class SERVICE : MIDEVO.Framework.FA.Core.E39FA.SERVICE
    {
        //R1
        public const string ChangeSubstrateState = "ChangeSubstrateState";
        public const string UpdateSubstrateObject = "UpdateSubstrateObject";
        public const string ProceedWithSubstrate = "ProceedWithSubstrate";
        public const string CancelSubstrate = "CancelSubstrate";
        /// <summary>
        /// get all name in this Class, include the basic name
        /// </summary>
        public override System.Collections.Generic.List<string> Names
        {
            get
            {
                System.Collections.Generic.List<string> list = base.Names;
                list.AddRange(new System.Collections.Generic.List<string> { ChangeSubstrateState, UpdateSubstrateObject, ProceedWithSubstrate, CancelSubstrate});
                return list;
            }
        }
    }

    /// <summary>
    /// Parameter names used by the substrate services below. Some of them are also used in events
    /// and acknowledgements.
    /// </summary>
    public class SERVICEPARAMETER : MIDEVO.Framework.FA.Core.E39FA.SERVICEPARAMETER          // SERVICE parameter arrtribute
    {
        //R1
        public const string STAcknowledge = "STAcknowledge";
        public const string STStatus = "STStatus";
        public const string SubstID = "SubstID";
        public const string SubstLocID = "SubstLocID";
        public const string SubProcState = "SubProcState";
        public const string SubstState = "SubstState";
        public const string SubstrateObjectAttributes = "SubstrateObjectAttributes";
        public const string ObjectLinkID = "ObjectLinkID";
        public const string ServiceAcknowledge = "ServiceAcknowledge";

        public override MIDEVO.Framework.FA.Core.E39FA.ServiceParameterDefList Names
        {
            get
            {
                //should match to ObjectType,ObjectID,ServiceName in FA

                var d = base.Names;
                //R1
                d.Add(SERVICE.ChangeSubstrateState, new System.Collections.Generic.List<string> { SubstID, SubstState,SubProcState });
                // Update, proceed and cancel take the same four parameters. Three of them come
                // from the base parameter class.
                d.Add(SERVICE.UpdateSubstrateObject, new System.Collections.Generic.List<string> { ObjectAction, ObjSpec, SubstrateObjectAttributes, OperationID });
                d.Add(SERVICE.ProceedWithSubstrate, new System.Collections.Generic.List<string> { ObjectAction, ObjSpec, SubstrateObjectAttributes, OperationID });
                d.Add(SERVICE.CancelSubstrate, new System.Collections.Generic.List<string> { ObjectAction, ObjSpec, SubstrateObjectAttributes, OperationID });

                return d;
            }
        }
    }

    /// <summary>
    /// List of substrate attributes. Each substrate attributes is an attribute name/value pairs
    /// </summary>
    [System.ComponentModel.Description("List of aubstrate attributes. Each substrate attributes is an attribute name/value pairs.")]
    public class SubstrateObjectAttributes
    {
        /// <summary>
        /// substrate attribute list
        /// </summary>
        public MIDEVO.Framework.FA.Core.ConcurrentCollections.ThreadSafeList<SubstrateObjectAttribute> statusAttr;

        /// <summary>
        /// initialize a new instance of the SubstrateObjectAttributes class
        /// </summary>
        public SubstrateObjectAttributes()
        {
            // Created empty so that callers can add attributes without a null check. The list type
            // is used for access from more than one thread.
            statusAttr = new MIDEVO.Framework.FA.Core.ConcurrentCollections.ThreadSafeList<SubstrateObjectAttribute>();
        }
    }
}
