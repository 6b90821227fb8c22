namespace MIDEVO.Framework.Common.Twincat
{
    /// <summary>
    /// Update Module Variable handler
    /// </summary>
    /// <param name="variableName"></param>
    /// <param name="value"></param>
    public delegate void OnUpdateModuleVariableValue(string variableName, object value);
}
