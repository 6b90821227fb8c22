using System;
using System.Collections.Generic;

namespace Torrozo.Core.Equipment.SusceptorDefine
{
    /// <summary>
    /// What a pocket of a susceptor holds.
    /// </summary>
    public enum WaferType
    {
        NotExist,
        Empty,
        Sapphire,
        SiliconChip,
        SiliconCarbid,
        Diamond,
    }

    /// <summary>
    /// The state of the wafer in a pocket.
    /// </summary>
    public enum WaferStatus
    {
        NotExist,
        Normal,
        Dummy,
        Unoccupied,
    }

    /// <summary>
    /// The process state of a susceptor. The states after Standby are the ones a susceptor is
    /// shown in its status colour for.
    /// </summary>
    public enum SusceptorStatus
    {
        NotKnowOrError,
        Empty,
        Standby,
        Unprocessed,
        Processing,
        Processing2,
        Processed,
        Skipped,
        Error,
    }

    /// <summary>
    /// A susceptor: its kind (Type) with the layout of that kind (Config), its state, and the wafer
    /// type of each pocket, WaferTypeArray[Index - 1] for the notch of 1-based Index.
    /// </summary>
    public class Susceptor
    {
        public Guid Id { get; set; }

        public string Type { get; set; }

        public SusceptorStatus Status { get; set; }

        public SusceptorConfig Config { get; set; }

        public WaferType[] WaferTypeArray { get; set; }
    }

    /// <summary>
    /// The layout of a kind of susceptor: its diameter, the diameter of its pockets, and its pockets.
    /// </summary>
    public class SusceptorConfig
    {
        public double Diameter { get; set; }

        public double NotchDiameter { get; set; }

        public List<Notch> Notches { get; set; }
    }

    /// <summary>
    /// A pocket of a susceptor: its 1-based Index, the number shown for it, and its centre from the
    /// susceptor's centre.
    /// </summary>
    public class Notch
    {
        public int Index { get; set; }

        public int DisplayIndex { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// A pocket as the pocket chart shows it.
    /// </summary>
    public class PocketItem
    {
        public int Index { get; set; }

        public int DisplayIndex { get; set; }

        public WaferType Type { get; set; }

        public WaferStatus Status { get; set; }
    }
}
