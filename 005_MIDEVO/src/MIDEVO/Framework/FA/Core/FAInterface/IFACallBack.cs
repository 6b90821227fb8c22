namespace MIDEVO.Framework.FA.Core.FAInterface
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using FabConnect.SecsGemInterface.GemModel;
    using MIDEVO.Framework.FA.Core.ConcurrentCollections;
    using MIDEVO.Framework.FA.Core.E40FA;
    using MIDEVO.Framework.FA.Core.E87FA;
    using MIDEVO.Framework.FA.Core.E94FA;

    /// <summary>
    /// The Factory Automation Core Interface.
    /// Note: It should be implentmented to connect foundation.
    /// </summary>
    public interface IFACallBack : IE40PRJobCallBack, IE94CtrJobCallBack
    {
        /// <summary>
        /// Gets the MaxPRJobSpace.
        /// </summary>
        int MaxPRJobSpace { get; }

        /// <summary>
        /// Gets the MaxCtrJobSpace.
        /// </summary>
        int MaxCtrJobSpace { get; }

        /// <summary>
        /// Post an event report to the foundation.
        /// </summary>
        /// <param name="eventName">The event name.</param>
        /// <param name="eventText">the description of the event.</param>
        /// <returns>True if success.</returns>
        bool PostEvent(string eventName, string eventText);

        /// <summary>
        /// Post a text to write in log file.
        /// </summary>
        /// <param name="module">The module name.</param>
        /// <param name="logText">The text describe the log.</param>
        /// <returns>True if success.</returns>
        bool PostLog(string module, string logText);

        /// <summary>
        /// Execute RCMD in the foundation.
        /// </summary>
        /// <param name="command">The command line.</param>
        /// <param name="properties">the parameters line.</param>
        /// <param name="status">The status of RCMD retruned.</param>
        /// <returns>true if success.</returns>
        bool ExcuteCommand(string command, ThreadSafeList<Properties> properties, out RcmdStatus status);

        /// <summary>
        /// Get recipe names in the foundation.
        /// </summary>
        /// <returns>A list of the names of recipe.</returns>
        string[] GetRecipeList();

        /// <summary>
        /// Get the body of recipe.
        /// </summary>
        /// <param name="recipename">The name of recipe.</param>
        /// <returns>The body.</returns>
        string GetRecipeBody(string recipename);

        /// <summary>
        /// Delete recipe(s).
        /// </summary>
        /// <param name="recipenames">The name(s) of recipe.</param>
        /// <returns>true if success.</returns>
        bool DeleteRecipes(string[] recipenames);

        /// <summary>
        /// Check if local control can be changed to remote control.
        /// </summary>
        /// <returns>True if success.</returns>
        bool IsAllowedToChangeRemote();

        /// <summary>
        /// Inform: a Metrial ready.
        /// </summary>
        /// <param name="pjob">The PRJob that must excute on a single wafer.</param>
        [Description("Inform: a Metrial ready.")]
        void InformTargetCarrierArrived(IE40ProcessJob pjob);

        /// <summary>
        /// Called when communication state was changed in GEM service.
        /// </summary>
        /// <param name="state">The communication state.</param>
        void InformCommunicationStateChange(CommunicationState state);

        /// <summary>
        /// Called while ControlState was changed in GEM service.
        /// </summary>
        /// <param name="state">The control state.</param>
        void InformControlStateChange(ControlState state);

        /// <summary>
        /// Called while need to get data from foundation.
        /// </summary>
        /// <param name="ecname">the EC name.</param>
        /// <returns>The value of EC.</returns>
        object GetECValue(string ecname);

        /// <summary>
        /// Counterpart of GetECValue: the EC is looked up by the same name that GetECValue
        /// receives. The return value reports whether the foundation accepted the new value, so a
        /// false result means the equipment constant keeps its previous value and the host should
        /// not be told it changed.
        /// </summary>
        bool SetECValue(string ecName, object ecValue);

        /// <summary>
        /// Called while need to get data from foundation.
        /// </summary>
        /// <param name="svname">the SV name.</param>
        /// <returns>The value of SV.</returns>
        object GetSVValue(string svname);
        /// <summary>
        /// Delivers a terminal message received from the host to the foundation. The list carries
        /// the message lines in the order they were received, and it may hold several lines for one
        /// message. Implementations should not assume a single entry or a non-empty list.
        /// </summary>
        void OnReceivedTerminalMessage(List<string> msg);
    }
}
