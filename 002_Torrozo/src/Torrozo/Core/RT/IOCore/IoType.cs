namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// The kind of an IO point: digital or analog, input or output.
    /// </summary>
    public enum IoType
    {
        DI,
        DO,
        AI,
        AO,
    }
}
