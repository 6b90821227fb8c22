using MIDEVO.Framework.Common;

namespace FACore.Fsm
{
    public enum FSM_MSG
    {
        /// <summary>
        /// TIMER is 0x0FFFFFF0 (268435440), followed by +1 to +4. Other messages passed as int
        /// must avoid these values.
        /// </summary>
        TIMER = 0x0FFFFFF0,
        NONE,
        WARNING,
        ALARM,
        EXIT,
    }

    public enum FSM_STATE
    {
        UNDEFINE = 0x0FFFFFF0,
        SAME,
        ANY,
    }

    public delegate bool FsmFunc(object[] param);

    public interface IEntity
    {
        bool Initialize();
        void Terminate();
        void PostMsg<T>(T msg, params object[] args) where T : struct;
        bool Check(int msg, out string reason, params object[] args);
    }
}
