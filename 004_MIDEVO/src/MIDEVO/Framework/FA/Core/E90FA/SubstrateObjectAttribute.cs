/*
 * Declares two status enums and SubObjectActionParameterResult, an untyped name/value pair for
 * action results; none of these types carries behaviour.
 */
using System;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description("Return information for a service.")]
    public enum STStatus
    {
        STAcknowledge,
        Status
    }

    [Description("Acknowledge of request.")]
    public enum STAcknowledge
    {
        STAcknowledge1,
        STAcknowledge2
    }

    public struct SubObjectActionParameterResult
    {
    
        public string ParaResultName;
        public Object ParaResultValue;
    }
}
