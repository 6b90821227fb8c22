namespace Torrozo.Core.RT.Tolerance
{
    /// <summary>
    /// How a tolerance scale reads: an absolute value, or a percentage of the set point.
    /// </summary>
    public enum ToleranceMode
    {
        Value,
        Percentage,
    }
}
