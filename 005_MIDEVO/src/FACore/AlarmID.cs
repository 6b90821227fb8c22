/*
 * Holds alarm identifiers as string constants, and each value is spelled exactly like its constant
 * name. An alert-type recipe-load alarm comes first, then fatal errors for power, safety devices,
 * fan units, air supply, vacuum and the motion units, then the per-load-port faults. The per-port
 * groups follow one pattern for ports 1 to 12: a general error, a mapping error, a carrier-ID read
 * failure and five E84 handoff timeouts. The members are const, so their text is copied into each
 * compiled caller, and changing a value means rebuilding every assembly that reads it.
 */
using System;
namespace FACore
{
    /// <summary>
    /// The class is static and has only constants, so it holds no state and has no instances.
    /// Members are read as AlarmID.Name.
    /// </summary>
    public static class AlarmID
    {
        // Alert Type Alarm
        public const string LoadRecipeError = "LoadRecipeError";    //Load Recipe Fail Error;
        // Fatal Error Alarm
        public const string PowerFailue = "PowerFailue";                        //Power Failue Error;
        public const string LightCurtainError = "LightCurtainError";          //LightCurtain Error;
        public const string IonizorError = "IonizorError";                     //Ionizor error;
        public const string FFU1Error = "FFU1Error";                           //FFU1 error;
        public const string FFU2Error = "FFU2Error";                           //FFU2 error;
        /// <summary>
        /// Air-pressure faults exist per unit (ionizer, load port, robot, pre-aligner, turn-over)
        /// and also as the AirPressureError summary. These are all separate strings, so matching
        /// against the summary ID matches none of the per-unit IDs.
        /// </summary>
        public const string AirPressureErrorForIonizer = "AirPressureErrorForIonizer";
        public const string AirPressureErrorForLoadport = "AirPressureErrorForLoadport";
        public const string AirPressureErrorForRobot = "AirPressureErrorForRobot";
        public const string AirPressureErrorForPA = "AirPressureErrorForPA";
        public const string AirPressureErrorForTurnOver = "AirPressureErrorForTurnOver";
        public const string AirPressureError = "AirPressureError";              //AirPressure error summary;
        public const string EMOPressed = "EMOPressed";                          //EMO Pressed;
        /// <summary>
        /// VacuumError is the vacuum summary. The per-unit vacuum IDs that follow are spelled
        /// 'Vaccum', so a text search or prefix match on 'Vacuum' finds only this one.
        /// </summary>
        public const string VacuumError = "VacuumError";                       //Vacuum Error
        public const string VaccumErrorForPreAligner = "VaccumErrorForPreAligner";
        public const string VaccumErrorForLoadport = "VaccumErrorForLoadport";
        public const string VaccumErrorForRobot = "VaccumErrorForRobot";
        /// <summary>
        /// RobotError and PreAlignerError sit beside the separate RobotMotionError and
        /// AlignerMotionError IDs further down. The unit-level IDs and the motion IDs are distinct
        /// strings.
        /// </summary>
        public const string RobotError = "RobotError";                           //Robot error;
        public const string PreAlignerError = "PreAlignerError";                //PreAligner error;
        public const string MaintenanceDoorOpen = "MaintenanceDoorOpen";
        public const string RobotMotionError = "RobotMotionError";
        /// <summary>
        /// There is one general error ID per load port, numbered 1 to 12 with no port 0. For
        /// example, port 7 maps to LP7Error, and a port number above 12 has no constant here.
        /// </summary>
        public const string LP1Error = "LP1Error";
        public const string LP2Error = "LP2Error";
        public const string LP3Error = "LP3Error";
        public const string LP4Error = "LP4Error";
        public const string LP5Error = "LP5Error";
        public const string LP6Error = "LP6Error";
        public const string LP7Error = "LP7Error";
        public const string LP8Error = "LP8Error";
        public const string LP9Error = "LP9Error";
        public const string LP10Error = "LP10Error";
        public const string LP11Error = "LP11Error";
        public const string LP12Error = "LP12Error";
        public const string AlignerMotionError = "AlignerMotionError";
        public const string OCRReaderError = "OCRReaderError";
        /// <summary>
        /// Slot-mapping failure IDs, one per port from LP1 to LP12, in the same order as the
        /// general port errors.
        /// </summary>
        public const string LP1MappingError = "LP1MappingError";
        public const string LP2MappingError = "LP2MappingError";
        public const string LP3MappingError = "LP3MappingError";
        public const string LP4MappingError = "LP4MappingError";
        public const string LP5MappingError = "LP5MappingError";
        public const string LP6MappingError = "LP6MappingError";
        public const string LP7MappingError = "LP7MappingError";
        public const string LP8MappingError = "LP8MappingError";
        public const string LP9MappingError = "LP9MappingError";
        public const string LP10MappingError = "LP10MappingError";
        public const string LP11MappingError = "LP11MappingError";
        public const string LP12MappingError = "LP12MappingError";

        /// <summary>
        /// Carrier-ID read failure IDs, one per port. Together with the general and mapping groups,
        /// this makes three 12-entry families, 36 constants, before the E84 timeouts.
        /// </summary>
        public const string LP1CarrierIDReadFail = "LP1CarrierIDReadFail";
        public const string LP2CarrierIDReadFail = "LP2CarrierIDReadFail";
        public const string LP3CarrierIDReadFail = "LP3CarrierIDReadFail";
        public const string LP4CarrierIDReadFail = "LP4CarrierIDReadFail";
        public const string LP5CarrierIDReadFail = "LP5CarrierIDReadFail";
        public const string LP6CarrierIDReadFail = "LP6CarrierIDReadFail";
        public const string LP7CarrierIDReadFail = "LP7CarrierIDReadFail";
        public const string LP8CarrierIDReadFail = "LP8CarrierIDReadFail";
        public const string LP9CarrierIDReadFail = "LP9CarrierIDReadFail";
        public const string LP10CarrierIDReadFail = "LP10CarrierIDReadFail";
        public const string LP11CarrierIDReadFail = "LP11CarrierIDReadFail";
        public const string LP12CarrierIDReadFail = "LP12CarrierIDReadFail";
        //E84 Handoff
        public const string LP1E84TP1Timeout = "LP1E84TP1Timeout";
        /// <summary>
        /// Each port has five E84 timeout IDs, TP1 to TP5, named after the E84 handoff timers, so
        /// 12 ports times 5 gives 60 constants. The text follows the pattern
        /// LP{port}E84TP{n}Timeout; for example, port 3 with timer 4 is LP3E84TP4Timeout. Building
        /// the string from a port number and a timer number therefore gives the same text as the
        /// constant.
        /// </summary>
        public const string LP1E84TP2Timeout = "LP1E84TP2Timeout";
        public const string LP1E84TP3Timeout = "LP1E84TP3Timeout";
        public const string LP1E84TP4Timeout = "LP1E84TP4Timeout";
        public const string LP1E84TP5Timeout = "LP1E84TP5Timeout";

        public const string LP2E84TP1Timeout = "LP2E84TP1Timeout";
        public const string LP2E84TP2Timeout = "LP2E84TP2Timeout";
        public const string LP2E84TP3Timeout = "LP2E84TP3Timeout";
        public const string LP2E84TP4Timeout = "LP2E84TP4Timeout";
        public const string LP2E84TP5Timeout = "LP2E84TP5Timeout";

        public const string LP3E84TP1Timeout = "LP3E84TP1Timeout";
        public const string LP3E84TP2Timeout = "LP3E84TP2Timeout";
        public const string LP3E84TP3Timeout = "LP3E84TP3Timeout";
        public const string LP3E84TP4Timeout = "LP3E84TP4Timeout";
        public const string LP3E84TP5Timeout = "LP3E84TP5Timeout";

        public const string LP4E84TP1Timeout = "LP4E84TP1Timeout";
        public const string LP4E84TP2Timeout = "LP4E84TP2Timeout";
        public const string LP4E84TP3Timeout = "LP4E84TP3Timeout";
        public const string LP4E84TP4Timeout = "LP4E84TP4Timeout";
        public const string LP4E84TP5Timeout = "LP4E84TP5Timeout";

        public const string LP5E84TP1Timeout = "LP5E84TP1Timeout";
        public const string LP5E84TP2Timeout = "LP5E84TP2Timeout";
        public const string LP5E84TP3Timeout = "LP5E84TP3Timeout";
        public const string LP5E84TP4Timeout = "LP5E84TP4Timeout";
        public const string LP5E84TP5Timeout = "LP5E84TP5Timeout";

        public const string LP6E84TP1Timeout = "LP6E84TP1Timeout";
        public const string LP6E84TP2Timeout = "LP6E84TP2Timeout";
        public const string LP6E84TP3Timeout = "LP6E84TP3Timeout";
        public const string LP6E84TP4Timeout = "LP6E84TP4Timeout";
        public const string LP6E84TP5Timeout = "LP6E84TP5Timeout";

        public const string LP7E84TP1Timeout = "LP7E84TP1Timeout";
        public const string LP7E84TP2Timeout = "LP7E84TP2Timeout";
        public const string LP7E84TP3Timeout = "LP7E84TP3Timeout";
        public const string LP7E84TP4Timeout = "LP7E84TP4Timeout";
        public const string LP7E84TP5Timeout = "LP7E84TP5Timeout";

        public const string LP8E84TP1Timeout = "LP8E84TP1Timeout";
        public const string LP8E84TP2Timeout = "LP8E84TP2Timeout";
        public const string LP8E84TP3Timeout = "LP8E84TP3Timeout";
        public const string LP8E84TP4Timeout = "LP8E84TP4Timeout";
        public const string LP8E84TP5Timeout = "LP8E84TP5Timeout";

        public const string LP9E84TP1Timeout = "LP9E84TP1Timeout";
        public const string LP9E84TP2Timeout = "LP9E84TP2Timeout";
        public const string LP9E84TP3Timeout = "LP9E84TP3Timeout";
        public const string LP9E84TP4Timeout = "LP9E84TP4Timeout";
        public const string LP9E84TP5Timeout = "LP9E84TP5Timeout";

        public const string LP10E84TP1Timeout = "LP10E84TP1Timeout";
        public const string LP10E84TP2Timeout = "LP10E84TP2Timeout";
        public const string LP10E84TP3Timeout = "LP10E84TP3Timeout";
        public const string LP10E84TP4Timeout = "LP10E84TP4Timeout";
        public const string LP10E84TP5Timeout = "LP10E84TP5Timeout";

        public const string LP11E84TP1Timeout = "LP11E84TP1Timeout";
        public const string LP11E84TP2Timeout = "LP11E84TP2Timeout";
        public const string LP11E84TP3Timeout = "LP11E84TP3Timeout";
        public const string LP11E84TP4Timeout = "LP11E84TP4Timeout";
        public const string LP11E84TP5Timeout = "LP11E84TP5Timeout";

        /// <summary>
        /// This is the last port group, so the timeout family stops at port 12, the same upper
        /// bound as the other per-port groups.
        /// </summary>
        public const string LP12E84TP1Timeout = "LP12E84TP1Timeout";
        public const string LP12E84TP2Timeout = "LP12E84TP2Timeout";
        public const string LP12E84TP3Timeout = "LP12E84TP3Timeout";
        public const string LP12E84TP4Timeout = "LP12E84TP4Timeout";
        public const string LP12E84TP5Timeout = "LP12E84TP5Timeout";

    }
}
