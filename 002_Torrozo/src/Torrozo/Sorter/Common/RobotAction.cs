namespace Torrozo.Sorter.Common
{
    /// <summary>
    /// What a robot does in an animation step.
    /// </summary>
    public enum RobotAction
    {
        None,
        Picking,
        Placing,
        Moving,
    }

    /// <summary>
    /// The robot hand that acts.
    /// </summary>
    public enum Hand
    {
        Blade1,
        Blade2,
    }
}
