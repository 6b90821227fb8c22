using System;

namespace Torrozo.Core.Common
{
    /// <summary>
    /// One stay of a substrate: the location, the slot there (from 0) and the times it came in and
    /// went out.
    /// </summary>
    [Serializable]
    public class SubstHistory
    {
        public string locationID;
        public int SlotNO;
        public DateTime AccessTimeIn;
        public DateTime AccessTimeOut;
    }
}
