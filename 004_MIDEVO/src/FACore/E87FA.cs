/*
 * Declares, inside a nested E87FA namespace, enums for load-port and carrier states, several with
 * explicit numeric values.
 */
namespace FACore
{
    namespace E87FA
    {
        /// <summary>
        /// No_state is listed first but has the value 3, so the default value of an AccessMode
        /// field is Manual (0), and an uninitialized value reads as Manual.
        /// </summary>
        public enum AccessMode
        {
            No_state = 0x3,
            Manual = 0x0,
            Auto = 0x1,
        }

        /// <summary>
        /// Values are implicit, 0 through 3 in declaration order, so reordering members changes
        /// their numbers.
        /// </summary>
        public enum CarrierAccessingStatus
        {
            NOT_ACCESSED,
            IN_ACCESS,
            CARRIER_COMPLETE,
            CARRIER_STOPPED,
        }
        public enum CarrierIDStatus
        {
            ID_NOT_READ = 0x00,        // Not read
            ID_WAIT_FOR_HOST = 0x01,    // Waiting for Host
            ID_VERIFICATION_OK = 0x02,  // Successful
            ID_VERIFICATION_FAIL = 0x03, // Failed
        }

        public enum LP_CAR_AssociationState
        {
            NO_STATE = 0x00,                 // No State
            NOT_ASSOCAITED = 0x01,      // Not Associated
            ASSOCIATED = 0x02,      // Associated
        }
        public enum SlotMapStatus
        {
            SLOT_MAP_NOT_READ = 0x00,        // Not read
            SLOT_MAP_WAIT_FOR_HOST = 0x01,    // Waiting for Host
            SLOT_MAP_VERIFICATION_OK = 0x02,  // Successful
            SLOT_MAP_VERIFICATION_FAIL = 0x03, // Failed
        }

        /// <summary>
        /// Values 0 to 4 are explicit, so casting 2 yields CORRECT_OCCUPIED.
        /// </summary>
        public enum SlotSubstrateStatus
        {
            EMPTY = 0x00,
            NOT_EMPTY = 0x01,
            CORRECT_OCCUPIED = 0x02,
            DOUBLE_SLOTTED = 0x03,
            CROSS_SLOTED = 0x04,
        }
    }
}
