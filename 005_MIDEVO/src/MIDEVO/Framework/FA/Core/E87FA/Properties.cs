namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// Properties Data Struct
    /// </summary>
    public struct Properties
    {
        /// <summary>
        ///  Attribute id.
        /// </summary>
        public string AttributeID;

        /// <summary>
        /// Attribute data.
        /// </summary>
        public object AttributeData;
    }
}
