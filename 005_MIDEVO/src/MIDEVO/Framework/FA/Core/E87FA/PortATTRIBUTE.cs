/*
 * Declares the port attribute names and appends them, in declaration order, after the base
 * attribute names in Names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class PortATTRIBUTE : ATTRIBUTE
    {
        public const string AccessMode = nameof(AccessMode);
        public const string AssociationState = nameof(AssociationState);
        public const string PortID = nameof(PortID);
        public const string ReservationState = nameof(ReservationState);
        /// <summary>
        /// The four other constants use nameof, so their values equal their names. TransferState is
        /// the exception: its value is "PortTransferState", and that is the text to match.
        /// </summary>
        public const string TransferState = "PortTransferState";

        public override List<string> Names
        {
            get
            {
                List<string> list = base.Names;
                list.InsertRange(list.Count, new string[] 
            {          
                AccessMode,
                AssociationState,
                PortID,
                ReservationState,
                TransferState,
            });
                return list;
            }
        }
    }
}
