using System.Collections.ObjectModel;

namespace MIDEVO.Framework.Common.ParameterCenter
{
    /// <summary>
    /// One column of a parameter table, as the chamber definition's TableParameterFormat describes
    /// it.
    /// </summary>
    public class ParameterTemplateColumnBase
    {
        public string ValueType { get; set; }
        public string ModuleName { get; set; }
        public string ControlName { get; set; }
        public string DisplayName { get; set; }
        public string InputMode { get; set; }
        public double Minimun { get; set; }
        public double Maximun { get; set; }
        public double Value { get; set; }
        public string Default { get; set; }
        public bool IsEnable { get; set; }
        public bool IsReadOnly { get; set; }
        public bool EnableConfig { get; set; }
        public bool EnableTolerance { get; set; }
        public ObservableCollection<Option> Options { get; set; } = new ObservableCollection<Option>();
    }

    /// <summary>
    /// One choice of a selection column.
    /// </summary>
    public class Option
    {
        public string ControlName { get; set; }
        public string DisplayName { get; set; }
    }
}
