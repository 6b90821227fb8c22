using System.Collections.Generic;

namespace Torrozo.Core.RT.ParameterCenter
{
    /// <summary>
    /// What ParameterFileManager takes from the tool: each chamber's definition (format, template
    /// and schema), its parameter names, and where its messages go.
    /// </summary>
    public interface IParameterFileContext
    {
        string GetParameterDefiniton(string chamberId);

        string GetParameterTemplate(string chamberId);

        IEnumerable<string> GetParameters(string chamberId, bool includingUsedRecipe);

        void PostInfoEvent(string message);

        void PostWarningEvent(string message);

        void PostAlarmEvent(string message);

        void PostInfoDialogMessage(string message);

        void PostWarningDialogMessage(string message);

        void PostDialogEvent(string message);
    }
}
