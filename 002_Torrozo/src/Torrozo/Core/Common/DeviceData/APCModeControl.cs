namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// The control mode codes of the pressure controller (APC), as AITAPCData's ModeSetPoint and
    /// ModeFeedback carry them; 0 is no mode (shown as "Idle").
    /// </summary>
    public enum APCModeControl
    {
        PresetValve = 1,
        Press1,
        Press2,
        FullOpenValve,
        FullCloseValve,
        SlowVac,
        Hold,
        Homing,
    }
}
