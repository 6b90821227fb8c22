using System;

namespace MIDEVO.Framework.Common.Communications
{
    /// <summary>
    /// Where a command sent to a device stands.
    /// </summary>
    public enum EnumHandlerState
    {
        CREATED,
        ACKED,
        FINISHED,
    }

    /// <summary>
    /// One command to a device: its text, and what the messages received while it is in progress do
    /// (HandleMessage). Its connection times it out when no reply ends it within AckTimeout.
    /// </summary>
    public abstract class HandlerBase
    {
        public string Name { get; set; }

        public string SendText { get; }

        public TimeSpan AckTimeout { get; set; }

        public MessageBase ResponseMessage { get; set; }

        public EnumHandlerState State { get; private set; }

        protected HandlerBase(string sendText)
        {
            SendText = sendText;
        }

        protected void SetState(EnumHandlerState state)
        {
            State = state;
        }

        /// <summary>
        /// Takes a message received while this command is in progress; returns true when that ends
        /// the command (handled: the message was its reply).
        /// </summary>
        public abstract bool HandleMessage(MessageBase msg, out bool handled);
    }
}
