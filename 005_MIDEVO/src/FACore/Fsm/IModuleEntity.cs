/*
 * Adds init, busy, idle and error flags to IEntity, plus a string-named Invoke and an
 * acknowledgement check.
 */
namespace FACore.Fsm
{
    public interface IModuleEntity : IEntity
    {
        bool IsInit { get; }
        bool IsBusy { get; }
        bool IsIdle { get; }
        bool IsError { get; }

        int Invoke(string function, params object[] args);
        bool CheckAcked(int msg);
    }
}
