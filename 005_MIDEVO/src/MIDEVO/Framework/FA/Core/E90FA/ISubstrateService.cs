namespace MIDEVO.Framework.FA.Core.E90FA
{
    /// <summary>
    /// The E90 substrate service: the registry of substrate objects.
    /// </summary>
    public interface ISubstrateService
    {
    }

    /// <summary>
    /// The E90 substrate location service: the registry of substrate locations.
    /// </summary>
    public interface ISubstrateLocationService
    {
    }
}
