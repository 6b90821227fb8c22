/*
 * Collects the string names of data values as constants, most of them equal to their identifier's
 * text through nameof or matching literals. A few entries break that pattern. Some aliases take
 * another constant's name, so two identifiers share one value, and a few carry text that differs
 * from the identifier through parentheses or different words. A lookup keyed by value therefore
 * cannot always be traced back to a single identifier.
 */
namespace FACore
{
    public static class DVIDName
    {
        public const string AlarmText = nameof(AlarmText);
        /// <summary>
        /// Inside this class the bare name AlarmID binds to this constant rather than to the
        /// FACore.AlarmID class, so code added here that needs the alarm class has to qualify it.
        /// Either way, nameof gives "AlarmID".
        /// </summary>
        public const string AlarmID = nameof(AlarmID);
        public const string ChangedECID = nameof(ChangedECID);
        public const string RecChangeName = nameof(RecChangeName);
        public const string RcpChangeStatus = nameof(RcpChangeStatus);
        public const string OperatorCommand = nameof(OperatorCommand); 
        public const string AccessMode = nameof(AccessMode);
        public const string CarrierAccessingStatus = nameof(CarrierAccessingStatus);
        public const string CarrierID = nameof(CarrierID);
        public const string CarrierIDStatus = nameof(CarrierIDStatus);
        public const string LoadPortReservationState = nameof(LoadPortReservationState);
        public const string LocationID = nameof(LocationID);
        public const string PortAssociationState = nameof(PortAssociationState);
        public const string PortID = nameof(PortID);
        public const string PortTransferState = nameof(PortTransferState);
        public const string Reason = nameof(Reason);
        public const string SlotMapStatus = nameof(SlotMapStatus);
        public const string SlotMap = nameof(SlotMap);
        public const string E87SlotMap = nameof(E87SlotMap);
        /// <summary>
        /// From here most values are literals equal to the identifier; they match today but do not
        /// follow a rename.
        /// </summary>
        public const string CarrierType = "CarrierType";
        public const string PortListForAM = "PortListForAM";
        public const string PortStateInfo = "PortStateInfo";
        public const string SequenceID = "SequenceID";
        public const string PRJobID = "PRJobID";
        public const string PRJobState = "PRJobState";
        public const string PrvPRJobState = "PrvPRJobState";
        public const string RecID = "RecID";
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
        public const string PauseEvent = "PauseEvent";
        public const string CarrierInputSpec = "CarrierInputSpec";
        public const string CJStartMethod = "CJStartMethod";
        public const string LotID = "LotID";
        public const string SubstDestination = "SubstDestination";
        public const string SubstHistory = "SubstHistory";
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
        public const string SubstMtrlStatus = nameof(SubstMtrlStatus);

        /// <summary>
        /// The light-tower names contain parentheses, so LightTowerStatus_RED has the value
        /// "LightTowerStatus(RED)", not its identifier text; the underscore exists only in the
        /// identifier.
        /// </summary>
        public const string LightTowerStatus_RED = "LightTowerStatus(RED)";
        public const string LightTowerStatus_YELLOW = "LightTowerStatus(YELLOW)";
        public const string LightTowerStatus_GREEN = "LightTowerStatus(GREEN)";
        public const string LightTowerStatus_BLUE = "LightTowerStatus(BLUE)";
        public const string LightTowerStatus_CLEAR = "LightTowerStatus(CLEAR)";
        public const string BuzzerStatus = nameof(BuzzerStatus);
        public const string PresenceSensorStatus = nameof(PresenceSensorStatus);
        public const string PlacementSensorStatus = nameof(PlacementSensorStatus);
        public const string LoadPortID = nameof(LoadPortID);
        public const string SubstInfoList = nameof(SubstInfoList);
        /// <summary>
        /// These upper-case names are separate constants from the mixed-case ones above, except
        /// where nameof points at an earlier constant.
        /// </summary>
        public const string EVENT_NAME= nameof(EVENT_NAME);
        public const string MODE = nameof(MODE);
        public const string STATUS = nameof(STATUS);
        public const string CAR_ID = nameof(CAR_ID);
        /// <summary>
        /// WAFER_ID takes nameof(SubstID), so its value is "SubstID", the same string as SubstID.
        /// LOT_ID, PORT_ID and SLOT_MAP below do the same with LotID, PortID and SlotMap. A
        /// Dictionary keyed by these values treats each pair as one key, so calling Add with both
        /// members of a pair throws ArgumentException.
        /// </summary>
        public const string WAFER_ID = nameof(SubstID);
        public const string LOT_ID = nameof(LotID);
        public const string OPERATOR_ID = nameof(OPERATOR_ID);
        public const string PORT_ID = nameof(PortID);
        public const string SLOT_NO = nameof(SLOT_NO);
        public const string SLOT_MAP = nameof(SlotMap);
        public const string PORT_CTGRY = nameof(PORT_CTGRY);
        public const string DEST_PORT_ID = nameof(DEST_PORT_ID);
        public const string DEST_CAR_ID = nameof(DEST_CAR_ID);
        public const string DEST_SLOT_NO = nameof(DEST_SLOT_NO);
        public const string ALIGNE_VALUE = nameof(ALIGNE_VALUE);
        public const string LASERMARK = nameof(LASERMARK);
        public const string LASERMARK1 = nameof(LASERMARK1);
        public const string LASERMARK2 = nameof(LASERMARK2);
        public const string HOST_LASERMARK = nameof(HOST_LASERMARK);
        public const string START_CAR_ID = nameof(START_CAR_ID);
        public const string START_WAFER_ID = nameof(START_WAFER_ID);
        public const string START_SLOT_NO = nameof(START_SLOT_NO);
        public const string RESULT_CAT = nameof(RESULT_CAT);
        public const string REASON_CODE = nameof(REASON_CODE);
        public const string WAFER_MAP_DATA = nameof(WAFER_MAP_DATA);
        /// <summary>
        /// Per-port map names exist only for LP1 through LP4, unlike the twelve-port alarm keys.
        /// </summary>
        public const string WAFER_MAP_DATA_LP1 = nameof(WAFER_MAP_DATA_LP1);
        public const string WAFER_MAP_DATA_LP2 = nameof(WAFER_MAP_DATA_LP2);
        public const string WAFER_MAP_DATA_LP3 = nameof(WAFER_MAP_DATA_LP3);
        public const string WAFER_MAP_DATA_LP4 = nameof(WAFER_MAP_DATA_LP4);
        public const string DATA_FILE_NAME = nameof(DATA_FILE_NAME);
        public const string DATA_FILE_NAME_PATH = nameof(DATA_FILE_NAME_PATH);
        public const string LEFT_POS_NAME = nameof(LEFT_POS_NAME);
        public const string ARRIVE_POS_NAME = nameof(ARRIVE_POS_NAME);
        public const string LM_READER_NO = nameof(LM_READER_NO);
        public const string LM_NO = nameof(LM_NO);
        public const string LOCATION_ID = nameof(LOCATION_ID);
        /// <summary>
        /// The last three differ from their identifiers: SOURCE_CAR_ID is "SourceCarrier",
        /// SOURCE_SLOT is "SourceSlot" and OCR_SCORE is "OCRScore". Searching for the identifier
        /// text will not find these values.
        /// </summary>
        public const string SOURCE_CAR_ID = "SourceCarrier";
        public const string SOURCE_SLOT = "SourceSlot";
        public const string OCR_SCORE = "OCRScore";
    }
}
