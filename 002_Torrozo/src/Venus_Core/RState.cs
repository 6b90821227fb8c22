namespace Venus_Core
{
    /// <summary>
    /// The state of a routine or check that is polled until it ends.
    /// </summary>
    public enum RState
    {
        Init,
        Running,
        End,
        Failed,
        Timeout,
    }

    /// <summary>
    /// A routine run by its module.
    /// </summary>
    public interface IRoutine
    {
    }
}
