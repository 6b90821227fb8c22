/*
 * Data-free marker attribute, repeatable, allowed on classes and properties.
 */
using System;

namespace MIDEVO.Framework.Common.FAServices.SecsDataAttribute
{ 
 
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class SecsDataRootAttribute : Attribute
    {
        public SecsDataRootAttribute()
        {
        }
    }

}
