/*
 * Declares the carrier service names as string constants and publishes them through Names, which
 * extends the base service list. SERVICEPARAMETER.Names uses the same values as keys to list each
 * service's parameters. It writes them there as matching literals rather than references to these
 * constants, so the two tables must be kept in step by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class SERVICE : MIDEVO.Framework.FA.Core.E39FA.SERVICE
    {
        public const string Bind = "Bind";
        public const string CancelAllCarrierOut = "CancelAllCarrierOut";
        public const string CancelBind = "CancelBind";
        public const string CancelCarrier = "CancelCarrier";
        public const string CancelCarrierAtPort = "CancelCarrierAtPort";
        public const string CancelCarrierNotification = "CancelCarrierNotification";
        public const string CancelCarrierOut = "CancelCarrierOut";
        public const string CancelReservationAtPort = "CancelReservationAtPort";
        public const string CarrierIn = "CarrierIn";
        public const string CarrierNotification = "CarrierNotification";
        public const string CarrierOut = "CarrierOut";
        public const string CarrierRecreate = "CarrierRecreate";
        public const string CarrierRelease = "CarrierRelease";
        public const string CarrierTagReadData = "CarrierTagReadData";
        public const string CarrierTagWriteData = "CarrierTagWriteData";
        public const string ChangeAccess = "ChangeAccess";
        public const string ChangeServiceStatus = "ChangeServiceStatus";
        public const string ProceedWithCarrier = "ProceedWithCarrier";
        public const string ReserveAtPort = "ReserveAtPort";
        public const string InService = "InService";
        /// <summary>
        /// InService and OutOfService are declared here but are not appended to Names, so code that
        /// enumerates Names will not find them.
        /// </summary>
        public const string OutOfService = "OutOfService";

        public override List<string> Names
        {
            get
            {
                List<string> list = base.Names;
                // Appends the other nineteen constants after the base names in declaration order.
                // Renaming a value here without also changing the matching literal key in
                // SERVICEPARAMETER.Names makes the two tables disagree.
                list.InsertRange(list.Count, new string[]
                {
                    Bind,
                    CancelAllCarrierOut,
                    CancelBind,
                    CancelCarrier,
                    CancelCarrierAtPort,
                    CancelCarrierNotification,
                    CancelCarrierOut,
                    CancelReservationAtPort,
                    CarrierIn,
                    CarrierNotification,
                    CarrierOut,
                    CarrierRecreate,
                    CarrierRelease,
                    CarrierTagReadData,
                    CarrierTagWriteData,
                    ChangeAccess,
                    ChangeServiceStatus,
                    ProceedWithCarrier,
                    ReserveAtPort
                });
                return list;
            }
        }
    }
}
