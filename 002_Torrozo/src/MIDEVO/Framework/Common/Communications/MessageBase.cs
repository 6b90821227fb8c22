namespace MIDEVO.Framework.Common.Communications
{
    /// <summary>
    /// A message received from a device, as its connection parsed it.
    /// </summary>
    public abstract class MessageBase
    {
        /// <summary>
        /// The text did not have the protocol's format.
        /// </summary>
        public bool IsFormatError { get; set; }

        /// <summary>
        /// A reply to a command, not a message the device sent of itself.
        /// </summary>
        public bool IsResponse { get; set; }

        /// <summary>
        /// The device acknowledged the command.
        /// </summary>
        public bool IsAck { get; set; }

        /// <summary>
        /// The device reported an error for the command.
        /// </summary>
        public bool IsError { get; set; }
    }

    /// <summary>
    /// A message of a text protocol.
    /// </summary>
    public class AsciiMessage : MessageBase
    {
    }
}
