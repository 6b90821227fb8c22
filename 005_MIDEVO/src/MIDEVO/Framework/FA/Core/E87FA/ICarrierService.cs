namespace MIDEVO.Framework.FA.Core.E87FA
{
    using System.ComponentModel;
    using FabConnect.SecsGemInterface.Common;
    using MIDEVO.Framework.FA.Core.ConcurrentCollections;

    /// <summary>
    /// The carrier service class for E87.
    /// </summary>
    public interface ICarrierService
    {
        /// <summary>
        /// The Bind method
        /// </summary>
        /// <param name="PortID">Manditory.The PortID where a carrier is expected.</param>
        /// <param name="CarrierID">Manditory.The expected CarrierID.</param>
        /// <param name="PropertiesList">Optional.A list of name value pairs providing attributes for the carrier object being instantiated with the Bind service.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        /// <param name="requestRoot">SECS data item.</param>
        [Description("This service shall associate a CarrierID to a load port and shall cause the load port to transition to the RESERVED state.")]
        void Bind([Description("Manditory.The PortID where a carrier is expected.")] int PortID, [Description("Manditory.The expected CarrierID.")] string CarrierID, [Description("Optional.A list of name value pairs providing attributes for the carrier object being instantiated with the Bind service.")] ThreadSafeList<Properties> PropertiesList, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status, SECsDataItem requestRoot);

        /// <summary>
        /// The CancelAllCarrierOut method..
        /// </summary>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause all CarrierOut services to be removed from the queue.")]
        void CancelAllCarrierOut([Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CancelBind method
        /// </summary>
        /// <param name="PortID">Optional.The PortID for which to cancel the load port to carrier association. Either PortID or CarrierID must be specified.</param>
        /// <param name="CarrierID">Optional.The CarrierID for which to cancel the load port to carrier association. Either PortID or CarrierID must be specified.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service cancels a CarrierID to load port association and shall cause the load port to transition to the NOT RESERVED state.")]
        void CancelBind([Description("Optional.The PortID for which to cancel the load port to carrier association. Either PortID or CarrierID must be specified.")] int PortID, [Description("Optional.The CarrierID for which to cancel the load port to carrier association. Either PortID or CarrierID must be specified.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CancelCarrier method.
        /// </summary>
        /// <param name="PortID">Optional.The PortID where the carrier object is located. This parameter is not required if the carrier object has been previously instantiated.</param>
        /// <param name="CarrierID">Manditory.The carrierID to cancel.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall Cancel the current carrier related action, and the production equipment shall return the carrier to the unload position of the load port, or an internal buffer position, depending on the carrier’s position in the production equipment.")]
        void CancelCarrier([Description("Optional.The PortID where the carrier object is located. This parameter is not required if the carrier object has been previously instantiated.")] int PortID, [Description("Manditory.The carrierID to cancel.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CancelCarrierNotification method.
        /// </summary>
        /// <param name="CarrierID">Manditory.The CarrierID of the carrier object to destroy.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause the equipment to destroy a carrier object instantiated through a prior CarrierNotification.")]
        void CancelCarrierNotification([Description("Manditory.The CarrierID of the carrier object to destroy.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CancelCarrierOut method.
        /// </summary>
        /// <param name="CarrierID">Manditory.CarrierID for the CarrierOut service that is being cancelled.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause a specified CarrierOut service to be removed from the queue by the production equipment.")]
        void CancelCarrierOut([Description("Manditory.CarrierID for the CarrierOut service that is being cancelled.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CancelReservationAtPort method.
        /// </summary>
        /// <param name="PortID">Manditory.The Port ID to reserve.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause the equipment to remove the reservation at the specified Port and to deactivate the visible signal.")]
        void CancelReservationAtPort([Description("Manditory.The Port ID to reserve.")] int PortID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierIn method.
        /// </summary>
        /// <param name="CarrierID">Manditory.The CarrierID for the carrier to internalize..</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause a carrier to be moved from a load port to an internal buffer location. Used in anomaly situations.")]
        void CarrierIn([Description("Manditory.The CarrierID for the carrier to internalize..")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierNotification method.
        /// </summary>
        /// <param name="CarrierID">Manditory.The CarrierID of the carrier object to instantiate.</param>
        /// <param name="PropertiesList">Optional.The PropertiesList of the carrier to instantiate.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        /// <param name="requestRoot">SECS data item.</param>
        [Description("This service shall cause the equipment to instantiate a carrier object.")]
        void CarrierNotification([Description("Manditory.The CarrierID of the carrier object to instantiate.")] string CarrierID, [Description("Optional.The PropertiesList of the carrier to instantiate.")] ThreadSafeList<Properties> PropertiesList, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status, SECsDataItem requestRoot);

        /// <summary>
        /// The CarrierOut method.
        /// </summary>
        /// <param name="PortID">Optional.If omitted, the production equipment shall select an appropriate port at the time the carrier is ready to be moved.</param>
        /// <param name="CarrierID">Manditory.CarrierID for the carrier to be moved out.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause a carrier to be moved from the internal buffer to a load port. This service can be queued by the production equipment.")]
        void CarrierOut([Description("Optional.If omitted, the production equipment shall select an appropriate port at the time the carrier is ready to be moved.")] int PortID, [Description("Manditory.CarrierID for the carrier to be moved out.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierRelease method.
        /// </summary>
        /// <param name="PortID">Optional.The ID for the location of the carrier. Either PortID or CarrierID must be used. For internal buffer equipment when the service is used at an internal location, only the carrierID is required.</param>
        /// <param name="CarrierID">Optional.The CarrierID of the carrier. Either LocationID or CarrierID must be used.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("Release the carrier from Carrier Hold")]
        void CarrierRelease([Description("Optional.The ID for the location of the carrier. Either PortID or CarrierID must be used. For internal buffer equipment when the service is used at an internal location, only the carrierID is required.")] int PortID, [Description("Optional.The CarrierID of the carrier. Either LocationID or CarrierID must be used.")] string CarrierID, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierReCreate method.
        /// </summary>
        /// <param name="CarrierID">Manditory.Carrier ID for the carrier object the service is to be performed upon.</param>
        /// <param name="PropertiesList">Optional.If sent by the host, then equipment based verification scenario. If not, then host based verification scenario.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause the carrier object (and consequently, associated state models of the object) specified by the service to be recreated.  This service shall be accepted only if the load port is in the Ready to Unload state.")]
        void CarrierReCreate([Description("Manditory.Carrier ID for the carrier object the service is to be performed upon.")] string CarrierID, [Description("Optional.If sent by the host, then equipment based verification scenario. If not, then host based verification scenario.")] ThreadSafeList<Properties> PropertiesList, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierTagReadData method.
        /// </summary>
        /// <param name="LocationID">Optional.The ID for the location of the carrier. Either LocationID or CarrierID must be used.</param>
        /// <param name="CarrierID">Optiona.The CarrierID of the carrier. Either LocationID or CarrierID must be used.</param>
        /// <param name="DataSeg">Optional.Indicates a specific section of data.</param>
        /// <param name="DataSize">Optional.Indicates the number of bytes to read.</param>
        /// <param name="Data">Optional.Data from the carrier ID tag. May be NULL if no data exists for the given section.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("Read data from carrier ID tag.")]
        void CarrierTagReadData([Description("Optional.The ID for the location of the carrier. Either LocationID or CarrierID must be used.")] string LocationID, [Description("Optiona.The CarrierID of the carrier. Either LocationID or CarrierID must be used.")] string CarrierID, [Description("Optional.Indicates a specific section of data.")] object DataSeg, [Description("Optional.Indicates the number of bytes to read.")] int DataSize, [Description("Optional.Data from the carrier ID tag. May be NULL if no data exists for the given section.")] ref string Data, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The CarrierTagWriteData method.
        /// </summary>
        /// <param name="LocationID">Optional.The ID for the location of the carrier. Either LocationID or CarrierID must be used.</param>
        /// <param name="CarrierID">Optiona.The CarrierID of the carrier. Either LocationID or CarrierID must be used.</param>
        /// <param name="DataSeg">Optional.Indicates a specific section of data.</param>
        /// <param name="DataSize">Optional.Indicates the number of bytes to read.</param>
        /// <param name="Data"> Manditory.Data from the carrier ID tag. May be NULL if no data exists for the given section.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("Write data from carrier ID tag.")]
        void CarrierTagWriteData([Description("Optional.The ID for the location of the carrier. Either LocationID or CarrierID must be used.")] string LocationID, [Description("Optiona.The CarrierID of the carrier. Either LocationID or CarrierID must be used.")] string CarrierID, [Description("Optional.Indicates a specific section of data.")] object DataSeg, [Description("Optional.Indicates the number of bytes to read.")] int DataSize, [Description("Manditory.Data from the carrier ID tag. May be NULL if no data exists for the given section.")] string Data, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The ChangeAccess method.
        /// </summary>
        /// <param name="AccessMode">Manditory.The new desired access mode.</param>
        /// <param name="PortList">Manditory.The list of ports to use the new access mode.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall change the access mode of the specified Ports at the production equipment.")]
        void ChangeAccess([Description("Manditory.The new desired access mode.")] AccessMode AccessMode, [Description("Manditory.The list of ports to use the new access mode.")] int[] PortList, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The ChangeServiceStatus method.
        /// </summary>
        /// <param name="PortID">Manditory.PortID to designate the new service status.</param>
        /// <param name="ServiceStatus">Manditory.The new service state.</param>
        /// <param name="Status">Manditory.Manditory.Information concerning the result of the service.</param>
        [Description("This service shall change the transfer status of a specified load port at the production equipment.")]
        void ChangeServiceStatus([Description("Manditory.PortID to designate the new service status.")] int PortID, [Description("Manditory.The new service state.")] ServiceStatus ServiceStatus, [Description("Manditory.Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The ProceedWithCarrier method.
        /// </summary>
        /// <param name="PortID">Optional.The PortID for which processing may proceed.</param>
        /// <param name="CarrierID">Manditory.The CarrierID for which processing may proceed.</param>
        /// <param name="PropertiesList">Optional.A list of name value pairs providing attributes for the carrier object.</param>
        /// <param name="Status">Manditory.Information concerning the result of the service.</param>
        [Description("This service shall instruct the production equipment to proceed with using the specified carrier.")]
        void ProceedWithCarrier([Description("Optional.The PortID for which processing may proceed.")] int PortID, [Description("Manditory.The CarrierID for which processing may proceed.")] string CarrierID, [Description("Optional.A list of name value pairs providing attributes for the carrier object.")] ThreadSafeList<Properties> PropertiesList, [Description("Manditory.Information concerning the result of the service.")] out CMStatus Status);

        /// <summary>
        /// The ReserveAtPort method.
        /// </summary>
        /// <param name="PortID">Manditory.The Port ID to reserve.</param>
        /// <param name="Status">Manditory.Manditory.Information concerning the result of the service.</param>
        [Description("This service shall cause the equipment to reserve the specified Port and activate a visible signal. This service is a Transfer boundary.")]
        void ReserveAtPort([Description("Manditory.The Port ID to reserve.")] int PortID, [Description("Manditory.Manditory.Information concerning the result of the service.")] out CMStatus Status);
    }
}
