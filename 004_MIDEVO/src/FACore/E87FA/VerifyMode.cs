/*
 * Enumerates two verification modes, HostBased and EqpBased.
 */
namespace FACore.E87FA
{
    public enum VerifyMode
    {
        HostBased,
        EqpBased
    }
}
