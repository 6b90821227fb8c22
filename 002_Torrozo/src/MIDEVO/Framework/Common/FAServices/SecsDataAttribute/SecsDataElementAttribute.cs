/*
 * Attribute that can mark a property more than once, each time optionally carrying an element name
 * in Name.
 */
using System;

namespace MIDEVO.Framework.Common.FAServices.SecsDataAttribute
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class SecsDataElementAttribute : Attribute
    {
        public string Name { get; }

        public SecsDataElementAttribute(string name)
        {
            this.Name = name;
        }
        /// <summary>
        /// Leaves Name null.
        /// </summary>
        public SecsDataElementAttribute()
        {
        }
    }  
}
