// Stand-in for FabConnect.SecsGemInterface.GemModel of the FabConnect SECS/GEM driver: the GEM
// communication, control and spooling states.
namespace FabConnect.SecsGemInterface.GemModel
{
    /// <summary>
    /// Disable until enabled; WaitCr while waiting for the host's S1F13; Communicating after it.
    /// </summary>
    public enum CommunicationState
    {
        Disable,
        WaitCr,
        WaitDelay,
        Communicating,
    }

    public enum ControlState
    {
        Offline,
        Local,
        Remote,
    }

    /// <summary>
    /// The stand-in does not spool: it stays Inactive, and what the equipment sends while not
    /// communicating is dropped.
    /// </summary>
    public enum SpoolingState
    {
        Inactive,
        Active,
    }
}
