using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// The ATTRIBUTE  of a ControlJob object
    /// </summary>
    public class ATTRIBUTE : MIDEVO.Framework.FA.Core.E39FA.ATTRIBUTE
    {
        /// <summary>
        ///  the ID of the ControlJob   
        /// </summary>    
        public const string CtrlJobID = "CtrlJobID";

        /// <summary>
        /// Specifies a list of Carrier IDs whose substrates can be processed within this ControlJob
        /// </summary>
        public const string CarrierInputSpec = "CarrierInputSpec";

        /// <summary>
        /// Attribute names that the host sees. CtrlJobID is the key attribute and is not added to
        /// Names below.
        /// </summary>
        public const string CurrentPRJob = "CurrentPRJob";


        public const string DataCollectionPlan = "DataCollectionPlan";

        public const string MtrlOutByStatus = "MtrlOutByStatus";

        public const string MtrlOutSpec = "MtrlOutSpec";
   
        public const string PauseEvent = "PauseEvent";

        public const string PRJobStatusList = "PRJobStatusList";

        public const string ProcessingCtrlSpec = "ProcessingCtrlSpec";

        public const string ProcessOrderManagement = "ProcessOrderMgmt";

        public const string StartMethod = "StartMethod";

        public const string State = "State";

        public const string QueueEnable = "QueueEnable";

        


        /// <summary>
        /// get all name in this Class, include the basic name
        /// </summary>
        public override System.Collections.Generic.List<string> Names
        {
            get
            {
                System.Collections.Generic.List<string> list = base.Names;
                // Names appends to the list returned by base.Names. The result is the base names
                // followed by these, in this order.
                list.AddRange(new System.Collections.Generic.List<string> { CarrierInputSpec,CurrentPRJob, DataCollectionPlan, MtrlOutByStatus,MtrlOutSpec, PauseEvent, PRJobStatusList, ProcessingCtrlSpec, ProcessOrderManagement, StartMethod,State,QueueEnable});
                return list;
            }
        }
    }

    /// <summary>
    /// Service names the host can invoke on a control job. Each one must also have an entry in
    /// SERVICEPARAMETER.Names.
    /// </summary>
    public class SERVICE : MIDEVO.Framework.FA.Core.E39FA.SERVICE
    {
        //R1
        public const string CJStart = "CJStart";
        public const string CJPause = "CJPause";
        public const string CJResume = "CJResume";
        /// <summary>
        /// A lookup by this service name must match it exactly.
        /// </summary>
        public const string CJCancel = "CJCancel";
        public const string CJDeselect = "CJDeselect";
        public const string CJStop = "CJStop";
        public const string CJAbort = "CJAbort";
        public const string CJHOQ = "CJHOQ";


        /// <summary>
        /// get all name in this Class, include the basic name
        /// </summary>
        public override System.Collections.Generic.List<string> Names
        {
            get
            {
                System.Collections.Generic.List<string> list = base.Names;
                list.AddRange(new System.Collections.Generic.List<string> { CJStart, CJPause, CJResume, CJCancel, CJDeselect, CJStop, CJAbort, CJHOQ });
                return list;
            }
        }
    }


    public class SERVICEPARAMETER : MIDEVO.Framework.FA.Core.E39FA.SERVICEPARAMETER    //SERVICE parameter arrtribute
    {
        public const string OBJACK = "OBJACK";

        public const string Action = "Action";
    
        //********************E94***************/  
        
        
        ///Service-Name CJStart Parameter
        public const string CtrlJobID = "CtrlJobID";

        public const string Status = "Status";


        /// <summary>
        /// Maps each service to the parameter names it takes. Cancel, stop and abort also carry
        /// Action. The other services take only CtrlJobID.
        /// </summary>
        public override ServiceParameterDefList Names
        {
            get
            {
                //should match to ObjectType,ObjectID,ServiceName in FA

                var d = base.Names;
                //R1
                d.Add(SERVICE.CJStart, new System.Collections.Generic.List<string> { CtrlJobID });
                d.Add(SERVICE.CJPause, new System.Collections.Generic.List<string> { CtrlJobID });
                d.Add(SERVICE.CJResume, new System.Collections.Generic.List<string> { CtrlJobID });
                d.Add(SERVICE.CJCancel, new System.Collections.Generic.List<string> { CtrlJobID, Action });
                d.Add(SERVICE.CJDeselect, new System.Collections.Generic.List<string> { CtrlJobID });
                d.Add(SERVICE.CJStop, new System.Collections.Generic.List<string> { CtrlJobID, Action });
                d.Add(SERVICE.CJAbort, new System.Collections.Generic.List<string> { CtrlJobID, Action });
                d.Add(SERVICE.CJHOQ, new System.Collections.Generic.List<string> { CtrlJobID });

                return d;
            }
        }


    }
   

    /// <summary>
    /// Information returned by the service provider that indicates the result of the service call
    /// </summary>
    [System.ComponentModel.Description("Information returned by service provider which indicates the result of the service call.")]
    public class Status
    {
        /// <summary>
        /// The acknowledge code returned by the service provider.Default value = OK
        /// </summary>
        public MIDEVO.Framework.FA.Core.CommonTypes.OBJACK ackCode;
        /// <summary>
        /// List of error info describing the reason for rejecting the request.  Default value = empty list.
        /// </summary>
        public System.Collections.Generic.List<ErrorInfo> errorInfo;

        /// <summary>
        /// Initializes a new instance of the Status class and sets the default value.
        /// </summary>
        public Status()
        {
            // Starts as an empty list rather than null, so a success result with no errors can be
            // read without a null check.
            errorInfo = new System.Collections.Generic.List<ErrorInfo>();

        }
    }
}
