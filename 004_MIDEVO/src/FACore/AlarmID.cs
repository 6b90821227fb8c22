/*
 * Defines string keys for equipment alarms as public constants on one static class, so callers
 * refer to an alarm by a compile-checked identifier rather than a typed literal. Every value
 * equals its identifier's text, spelled exactly as the identifier is. The earlier entries get that
 * text from nameof, and the per-port E84 timeout entries from hand-written literals. Because they
 * are const, the values are compiled into any assembly that references them, so changing one needs
 * those assemblies rebuilt, and they can serve as switch case labels.
 */
namespace FACore
{
    /// <summary>
    /// Static and holding only consts, the class is never instantiated and acts purely as a
    /// container for the keys.
    /// </summary>
    public static class AlarmID
    {
        /// <summary>
        /// nameof yields the identifier as written, so this value is "LoadRecipeError". Renaming
        /// the constant with a refactoring tool changes the string too, which alters the key that
        /// anything outside this class compares against.
        /// </summary>
        public const string LoadRecipeError = nameof(LoadRecipeError);
        /// <summary>
        /// The value keeps the identifier's spelling, "PowerFailue", character for character, so
        /// any text matched against it must use that same spelling.
        /// </summary>
        public const string PowerFailue = nameof(PowerFailue);
        public const string LightCurtainError = nameof(LightCurtainError);
        public const string IonizorError = nameof(IonizorError);
        public const string FFU1Error = nameof(FFU1Error);
        public const string FFU2Error = nameof(FFU2Error);
        /// <summary>
        /// These per-unit air-pressure keys and the plain AirPressureError below are distinct
        /// strings, and nothing in this class maps one onto another.
        /// </summary>
        public const string AirPressureErrorForIonizer = nameof(AirPressureErrorForIonizer);
        public const string AirPressureErrorForLoadport = nameof(AirPressureErrorForLoadport);
        public const string AirPressureErrorForRobot = nameof(AirPressureErrorForRobot);
        public const string AirPressureErrorForPA = nameof(AirPressureErrorForPA);
        public const string AirPressureErrorForTurnOver = nameof(AirPressureErrorForTurnOver);
        public const string AirPressureError = nameof(AirPressureError);
        public const string EMOPressed = nameof(EMOPressed);
        public const string VacuumError = nameof(VacuumError);
        /// <summary>
        /// The general VacuumError and these VaccumErrorFor entries differ in spelling as well as
        /// suffix. A prefix match on "VacuumError" therefore finds only the general key, because
        /// "VaccumErrorForPreAligner" does not start with it.
        /// </summary>
        public const string VaccumErrorForPreAligner = nameof(VaccumErrorForPreAligner);
        public const string VaccumErrorForLoadport = nameof(VaccumErrorForLoadport);
        public const string VaccumErrorForRobot = nameof(VaccumErrorForRobot);
        public const string RobotError = nameof(RobotError);
        public const string PreAlignerError = nameof(PreAlignerError);
        public const string MaintenanceDoorOpen = nameof(MaintenanceDoorOpen);
        public const string RobotMotionError = nameof(RobotMotionError);
        /// <summary>
        /// Per-port keys run from LP1 to LP12, twelve per group, with the port number inside the
        /// text. Building a key from a port index, for example "LP" + 3 + "Error", yields
        /// "LP3Error", the value of LP3Error.
        /// </summary>
        public const string LP1Error = nameof(LP1Error);
        public const string LP2Error = nameof(LP2Error);
        public const string LP3Error = nameof(LP3Error);
        public const string LP4Error = nameof(LP4Error);
        public const string LP5Error = nameof(LP5Error);
        public const string LP6Error = nameof(LP6Error);
        public const string LP7Error = nameof(LP7Error);
        public const string LP8Error = nameof(LP8Error);
        public const string LP9Error = nameof(LP9Error);
        public const string LP10Error = nameof(LP10Error);
        public const string LP11Error = nameof(LP11Error);
        public const string LP12Error = nameof(LP12Error);
        public const string AlignerMotionError = nameof(AlignerMotionError);
        public const string OCRReaderError = nameof(OCRReaderError);
        /// <summary>
        /// Mapping-error keys follow the same LP1 to LP12 pattern with the suffix MappingError.
        /// </summary>
        public const string LP1MappingError = nameof(LP1MappingError);
        public const string LP2MappingError = nameof(LP2MappingError);
        public const string LP3MappingError = nameof(LP3MappingError);
        public const string LP4MappingError = nameof(LP4MappingError);
        public const string LP5MappingError = nameof(LP5MappingError);
        public const string LP6MappingError = nameof(LP6MappingError);
        public const string LP7MappingError = nameof(LP7MappingError);
        public const string LP8MappingError = nameof(LP8MappingError);
        public const string LP9MappingError = nameof(LP9MappingError);
        public const string LP10MappingError = nameof(LP10MappingError);
        public const string LP11MappingError = nameof(LP11MappingError);
        public const string LP12MappingError = nameof(LP12MappingError);
        /// <summary>
        /// Carrier-ID read-failure keys, again twelve, one per port number.
        /// </summary>
        public const string LP1CarrierIDReadFail = nameof(LP1CarrierIDReadFail);
        public const string LP2CarrierIDReadFail = nameof(LP2CarrierIDReadFail);
        public const string LP3CarrierIDReadFail = nameof(LP3CarrierIDReadFail);
        public const string LP4CarrierIDReadFail = nameof(LP4CarrierIDReadFail);
        public const string LP5CarrierIDReadFail = nameof(LP5CarrierIDReadFail);
        public const string LP6CarrierIDReadFail = nameof(LP6CarrierIDReadFail);
        public const string LP7CarrierIDReadFail = nameof(LP7CarrierIDReadFail);
        public const string LP8CarrierIDReadFail = nameof(LP8CarrierIDReadFail);
        public const string LP9CarrierIDReadFail = nameof(LP9CarrierIDReadFail);
        public const string LP10CarrierIDReadFail = nameof(LP10CarrierIDReadFail);
        public const string LP11CarrierIDReadFail = nameof(LP11CarrierIDReadFail);
        public const string LP12CarrierIDReadFail = nameof(LP12CarrierIDReadFail);
        /// <summary>
        /// From here the values are literal strings rather than nameof. They give the same text but
        /// do not track a rename, so renaming LP1E84TP1Timeout would leave its value
        /// "LP1E84TP1Timeout". Each port has five timeouts, TP1 to TP5, so twelve ports give sixty
        /// keys.
        /// </summary>
        public const string LP1E84TP1Timeout = "LP1E84TP1Timeout";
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
        /// LP12 closes the range, and no key exists for a thirteenth port, so a composed name such
        /// as "LP13E84TP1Timeout" matches none of these constants.
        /// </summary>
        public const string LP12E84TP1Timeout = "LP12E84TP1Timeout";
        public const string LP12E84TP2Timeout = "LP12E84TP2Timeout";
        public const string LP12E84TP3Timeout = "LP12E84TP3Timeout";
        public const string LP12E84TP4Timeout = "LP12E84TP4Timeout";
        public const string LP12E84TP5Timeout = "LP12E84TP5Timeout";
    }
}
