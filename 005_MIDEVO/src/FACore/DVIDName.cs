/*
 * Names for data variables as string constants. They cover alarm and recipe-change data, load-port
 * and carrier states, process-job and control-job fields, substrate and substrate-location states,
 * light tower and sensor status, and a block of upper-case event report fields. Most values equal
 * their constant names, but some map to different text and a few pairs share one value. In those
 * pairs two constant names stand for the same variable.
 */
namespace FACore
{
    public static class DVIDName
    {
        public const string AlarmText = "AlarmText";
        /// <summary>
        /// This constant has the same identifier as the AlarmID class in this namespace. Inside
        /// DVIDName the simple name AlarmID resolves to this constant, so code here must write
        /// FACore.AlarmID to reach the class.
        /// </summary>
        public const string AlarmID = "AlarmID";
        public const string ChangedECID = "ChangedECID";
        public const string RecChangeName = "RecChangeName";
        public const string RcpChangeStatus = "RcpChangeStatus";
        public const string OperatorCommand = "OperatorCommand";
        public const string AccessMode = "AccessMode";
        public const string CarrierAccessingStatus = "CarrierAccessingStatus";
        public const string CarrierID = "CarrierID";
        public const string CarrierIDStatus = "CarrierIDStatus";
        public const string LoadPortReservationState = "LoadPortReservationState";
        public const string LocationID = "LocationID";
        public const string PortAssociationState = "PortAssociationState";
        /// <summary>
        /// PORT_ID below has this same value, 'PortID'.
        /// </summary>
        public const string PortID = "PortID";
        public const string PortTransferState = "PortTransferState";
        public const string Reason = "Reason";
        public const string SlotMapStatus = "SlotMapStatus";
        public const string SlotMap = "SlotMap";
        public const string E87SlotMap = "E87SlotMap";
        public const string CarrierType = "CarrierType";
        public const string PortListForAM = "PortListForAM";
        public const string PortStateInfo = "PortStateInfo";
        public const string PRJobID = "PRJobID";
        public const string PRJobState = "PRJobState";
        /// <summary>
        /// Prv-prefixed names are separate variables from their current-state partners, such as
        /// PRJobState and PrvPRJobState. The same pairing holds for CJState, SubstProcState,
        /// SubstState and SubstIDState.
        /// </summary>
        public const string PrvPRJobState = "PrvPRJobState";
        public const string RecID = "RecID";
        public const string RecipeID = "RecipeID";
        public const string PRMtlType = "PRMtlType";
        public const string PRProcessStart = "PRProcessStart";
        public const string PRRecipeMethod = "PRRecipeMethod";
        public const string RecVariableList = "RecVariableList";
        public const string CJID = "CJID";
        public const string CJState = "CJState";
        public const string PrvCJState = "PrvCJState";
        public const string CurrentPRJob = "CurrentPRJob";
        public const string DataCollectionPlan = "DataCollectionPlan";
        public const string PRMtlNameList = "PRMtlNameList";
        public const string ProcessCarrierIDList = "ProcessCarrierIDList";
        public const string PauseEvent = "PauseEvent";
        public const string CarrierInputSpec = "CarrierInputSpec";
        public const string CJStartMethod = "CJStartMethod";
        /// <summary>
        /// LOT_ID below shares this value, 'LotID'.
        /// </summary>
        public const string LotID = "LotID";
        public const string SubstDestination = "SubstDestination";
        public const string SubstHistory = "SubstHistory";
        /// <summary>
        /// WAFER_ID below shares this value, so either name selects the same variable.
        /// </summary>
        public const string SubstID = "SubstID";
        public const string SubstLocID = "SubstLocID";
        public const string SubstLocState = "SubstLocState";
        public const string SubstProcState = "SubstProcState";
        public const string PrvSubstProcState = "PrvSubstProcState";
        public const string SubstSource = "SubstSource";
        public const string SubstState = "SubstState";
        public const string PrvSubstState = "PrvSubstState";
        public const string SubstType = "SubstType";
        public const string SubstUsage = "SubstUsage";
        public const string SubstMtrlStatus = "SubstMtrlStatus";
        public const string SubstIDState = "SubstIDState";
        public const string PrvSubstIDState = "PrvSubstIDState";
        /// <summary>
        /// C# identifiers can't contain parentheses, so the constant names use an underscore while
        /// the values keep the colour in parentheses. For example, LightTowerStatus_RED holds
        /// 'LightTowerStatus(RED)'.
        /// </summary>
        public const string LightTowerStatus_RED = "LightTowerStatus(RED)";
        public const string LightTowerStatus_YELLOW = "LightTowerStatus(YELLOW)";
        public const string LightTowerStatus_GREEN = "LightTowerStatus(GREEN)";
        public const string LightTowerStatus_BLUE = "LightTowerStatus(BLUE)";
        public const string LightTowerStatus_CLEAR = "LightTowerStatus(CLEAR)";
        public const string BuzzerStatus = "BuzzerStatus";
        public const string PresenceSensorStatus = "PresenceSensorStatus";
        public const string PlacementSensorStatus = "PlacementSensorStatus";
        public const string LoadPortID = "LoadPortID";
        public const string SubstInfoList = "SubstInfoList";
        /// <summary>
        /// From here on the constants have upper-case names. Most of their values are the name
        /// itself, but WAFER_ID, LOT_ID and PORT_ID point back to the mixed-case variables above.
        /// </summary>
        public const string EVENT_NAME = "EVENT_NAME"; // EVENT NAME
        public const string MODE = "MODE"; // Robot Mode
        public const string STATUS = "STATUS"; // Robot Status
        public const string CAR_ID = "CAR_ID"; // Carrier ID
        /// <summary>
        /// The value 'SubstID' is identical to SubstID's, so a collection keyed by variable name
        /// treats the two as one entry.
        /// </summary>
        public const string WAFER_ID = "SubstID"; // SubstID
        public const string LOT_ID = "LotID"; // Lot ID
        public const string OPERATOR_ID = "OPERATOR_ID";  // User ID
        public const string PORT_ID = "PortID"; // Port ID
        public const string SLOT_NO = "SLOT_NO"; // Slot No
        public const string PORT_CTGRY = "PORT_CTGRY"; // Port Category
        public const string DEST_PORT_ID = "DEST_PORT_ID"; // DEST Port ID
        public const string DEST_CAR_ID = "DEST_CAR_ID"; // DEST Carrier ID
        public const string DEST_SLOT_NO = "DEST_SLOT_NO"; // DEST Slot No
        public const string ALIGNE_VALUE = "ALIGNE_VALUE"; // Align Value
        public const string LASERMARK = "LASERMARK"; // LASERMARK

        public const string LASERMARK1 = "LASERMARK1"; // LASERMARK
        public const string LASERMARK2 = "LASERMARK2"; // LASERMARK
        public const string HOST_LASERMARK = "HOST_LASERMARK"; // HOST_LASERMARK

        public const string START_CAR_ID = "START_CAR_ID"; // START Carrier ID
        public const string START_WAFER_ID = "START_WAFER_ID"; // START WAFER ID
        public const string START_SLOT_NO = "START_SLOT_NO"; // START SLOT NO
        public const string RESULT_CAT = "RESULT_CAT"; // CATEGORY
        public const string REASON_CODE = "REASON_CODE"; // REASON
        public const string WAFER_MAP_DATA = "WAFER_MAP_DATA";
        /// <summary>
        /// Per-port map data names exist only for ports 1 to 4, unlike the 12-port alarm families.
        /// WAFER_MAP_DATA itself has no port suffix.
        /// </summary>
        public const string WAFER_MAP_DATA_LP1 = "WAFER_MAP_DATA_LP1";
        public const string WAFER_MAP_DATA_LP2 = "WAFER_MAP_DATA_LP2";
        public const string WAFER_MAP_DATA_LP3 = "WAFER_MAP_DATA_LP3";
        public const string WAFER_MAP_DATA_LP4 = "WAFER_MAP_DATA_LP4";
        public const string DATA_FILE_NAME = "DATA_FILE_NAME"; // DATA_FILE_NAME
        public const string DATA_FILE_NAME_PATH = "DATA_FILE_NAME_PATH"; // DATA_FILE_NAME_PATH

        public const string LEFT_POS_NAME = "LEFT_POS_NAME";
        public const string ARRIVE_POS_NAME = "ARRIVE_POS_NAME";
        public const string LM_READER_NO = "LM_READER_NO";
        public const string LM_NO = "LM_NO";
        /// <summary>
        /// The value 'LOCATION_ID' differs from LocationID's 'LocationID', so these are two
        /// separate variables despite their similar names.
        /// </summary>
        public const string LOCATION_ID = "LOCATION_ID"; // LOCATION_ID
        /// <summary>
        /// SOURCE_CAR_ID, SOURCE_SLOT and OCR_SCORE have mixed-case values that don't match their
        /// names: 'SourceCarrier', 'SourceSlot' and 'OCRScore'.
        /// </summary>
        public const string SOURCE_CAR_ID = "SourceCarrier"; // Source Carrier ID
        public const string SOURCE_SLOT = "SourceSlot"; // Source Slot
        public const string OCR_SCORE = "OCRScore";

    }
}
