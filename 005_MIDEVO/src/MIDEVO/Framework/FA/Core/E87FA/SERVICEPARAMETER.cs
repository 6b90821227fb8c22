/*
 * Holds the service parameter names and two result holders. CMStatus pairs an acknowledge code
 * with an error list that starts empty. RcmdStatus pairs its acknowledge code with a list its
 * constructor leaves null, so that list must be assigned before items are added. Names extends the
 * base parameter table with one entry per carrier service, giving that service's parameter names
 * in order.
 */
using System.Collections.Generic;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class CMStatus
    {
        public CMAcknowledge ack;
        public List<ErrorStatus> statusList;

        public CMStatus()
        {
            statusList = new List<ErrorStatus>();
        }
    }

    public class RcmdStatus
    {
        public RcmdAcknowledge ack;
        public List<RcmdErrorStatus> statusList;

        public RcmdStatus()
        {
        }
    }

    public class SERVICEPARAMETER : MIDEVO.Framework.FA.Core.E39FA.SERVICEPARAMETER
    {
        public const string AccessMode = "AccessMode";
        public const string AttributeData = "AttributeData";
        public const string AttributeID = "AttributeID";
        public const string CarrierID = "CarrierID";
        public const string CMAcknowledge = "CMAcknowledge";
        public const string CMStatus = "CMStatus";
        public const string Data = "Data";
        public const string DataSeg = "DataSeg";
        public const string DataSize = "DataSize";
        public const string PortID = "PortID";
        public const string PortList = "PortList";
        public const string PropertiesList = "PropertiesList";
        public const string ServiceStatus = "ServiceStatus";

        /// <summary>
        /// Keys are string literals equal to the SERVICE constant values, so a service added or
        /// renamed there needs a matching entry here. Each value lists the service's parameter
        /// names in order; for example, CarrierTagWriteData takes CarrierID, DataSeg, DataSize,
        /// then Data.
        /// </summary>
        public override ServiceParameterDefList Names
        {
            get
            {
                var list = base.Names;

                list.Add("Bind", new List<string>(new string[] { CarrierID, PortID }));
                // CancelAllCarrierOut takes no parameters, so its entry is an empty list rather
                // than a missing key.
                list.Add("CancelAllCarrierOut", new List<string>(new string[] { }));
                list.Add("CancelBind", new List<string>(new string[] { CarrierID, PortID }));
                list.Add("CancelCarrier", new List<string>(new string[] { CarrierID, PortID }));
                list.Add("CancelCarrierAtPort", new List<string>(new string[] { PortID }));
                list.Add("CancelCarrierNotification", new List<string>(new string[] { CarrierID }));
                list.Add("CancelCarrierOut", new List<string>(new string[] { CarrierID }));
                list.Add("CancelReservationAtPort", new List<string>(new string[] { PortID }));
                list.Add("CarrierIn", new List<string>(new string[] { CarrierID }));
                list.Add("CarrierNotification", new List<string>(new string[] { CarrierID, PropertiesList }));
                list.Add("CarrierOut", new List<string>(new string[] { CarrierID, PortID }));
                list.Add("CarrierRecreate", new List<string>(new string[] { CarrierID, PropertiesList }));
                list.Add("CarrierRelease", new List<string>(new string[] { CarrierID, PortID }));
                list.Add("CarrierTagReadData", new List<string>(new string[] { CarrierID, DataSeg, DataSize }));
                list.Add("CarrierTagWriteData", new List<string>(new string[] { CarrierID, DataSeg, DataSize, Data }));
                list.Add("ChangeAccess", new List<string>(new string[] { AccessMode, PortList }));
                list.Add("ChangeServiceStatus", new List<string>(new string[] { PortID, ServiceStatus }));
                // ProceedWithCarrier is the only entry taking CarrierID, PortID and PropertiesList
                // together; CarrierNotification and CarrierRecreate take PropertiesList with
                // CarrierID alone.
                list.Add("ProceedWithCarrier", new List<string>(new string[] { CarrierID, PortID, PropertiesList }));
                list.Add("ReserveAtPort", new List<string>(new string[] { PortID }));

                return list;
            }
        }
    }
}
