namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    /// <summary>
    /// A maintenance plan, monitored periodically.
    /// </summary>
    public interface IMaintainer
    {
        void Monitor();
        bool Reset();
        bool SetThreshold(double threshold, params object[] args);
        MaintainerInfo GetInfo();
    }
}
