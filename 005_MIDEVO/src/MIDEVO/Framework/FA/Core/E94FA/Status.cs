/*
 * Carries a service result as an OBJACK code plus error entries; the constructor creates the empty
 * list so GetStatus can append without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core;
using MIDEVO.Framework.FA.Core.FAControl;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    [Description("Information returned by service provider which indicates the result of the service call.")]
    public class Status
    {
        public OBJACK ackCode;
        public List<ErrorInfo> errorInfo;

        public Status()
        {
            errorInfo = new List<ErrorInfo>();
        }
    }

}
