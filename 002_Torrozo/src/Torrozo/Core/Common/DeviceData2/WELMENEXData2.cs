/*
 * Bundles a module's setup values as one data-contract record: a string Module and a long run of
 * double properties, each marked [DataMember]. Many of them come in pairs, one with 1 and one with
 * 2 in the name, grouped by GX/GZ prefix. Unlike the other records here, it neither derives from
 * NotifiableItem nor implements IDeviceData. It has no logic, and values change only through the
 * setters and serialization.
 */
using System;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Element names come straight from the property names and, with no Order set, are written in
    /// ordinal order. AO_EC_CCS_LENGHT_OFFSET comes before AO_EC_CT_CCD_Y_POS because C sorts
    /// before T, and Module follows every AO_EC_ member because M sorts after A.
    /// </summary>
    [Serializable]
    [DataContract]
    public class WELMENEXData2
    {
        #region PM Module
        //Module REALTIME Data
        ///Module Name
        [DataMember]
        public string Module { get; set; }

        ///Setup Height
        [DataMember]
        public double AO_EC_Z1_HEIGHT { get; set; }
        /// <summary>
        /// Every value other than Module is a double, so a member missing from incoming data reads
        /// back as 0.0, and a stored zero cannot be told apart from an absent value.
        /// </summary>
        [DataMember]
        public double AO_EC_Z2_HEIGHT { get; set; }
        [DataMember]
        public double AO_EC_CT_T1_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_T2_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_CCD_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_NSD_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_NCS_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_CCS_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_CCS_Y_OFFSET { get; set; }
        [DataMember]
        public double AO_EC_CT_CUT_Y_POS { get; set; }
        [DataMember]
        public double AO_EC_CT_CHIP_NSD_Y_POS { get; set; }

        /// <summary>
        /// The GX1/GZ1 block starts here and holds a CCD start pair that the GX2/GZ2 block lacks,
        /// so the two blocks cannot be mapped one to one by name.
        /// </summary>
        [DataMember]
        public double AO_EC_GX1_INIT_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_INIT_POS { get; set; }
        [DataMember]
        public double AO_EC_GX1_CCD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CCD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GX1_DRESS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_DRESS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GX1_NCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_NCS_START_POS { get; set; }
        /// <summary>
        /// The HIGH_VEL and LOW_VEL values are never checked against each other, so
        /// AO_EC_GZ1_NCS_HIGH_VEL may hold a smaller value than AO_EC_GZ1_NCS_LOW_VEL.
        /// </summary>
        [DataMember]
        public double AO_EC_GZ1_NCS_HIGH_VEL { get; set; }
        [DataMember]
        public double AO_EC_GZ1_NCS_LOW_VEL { get; set; }
        [DataMember]
        public double AO_EC_GX1_CCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CCS_END_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CCS_HIGH_VEL { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CCS_LOW_VEL { get; set; }
        [DataMember]
        public double AO_EC_GX1_CUT_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ1_CUT_START_POS { get; set; }

        /// <summary>
        /// The GX2/GZ2 block adds NSD and CHIP_NSD start pairs that the first block does not have.
        /// </summary>
        [DataMember]
        public double AO_EC_GX2_INIT_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_INIT_POS { get; set; }
        [DataMember]
        public double AO_EC_GX2_NSD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_NSD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GX2_DRESS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_DRESS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GX2_NCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_NCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_NCS_HIGH_VEL { get; set; }
        [DataMember]
        public double AO_EC_GZ2_NCS_LOW_VEL { get; set; }
        [DataMember]
        public double AO_EC_GX2_CCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CCS_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CCS_END_POS { get; set; }
        [DataMember]
        public double AO_EC_GX2_CHIP_NSD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CHIP_NSD_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CCS_HIGH_VEL { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CCS_LOW_VEL { get; set; }
        [DataMember]
        public double AO_EC_GX2_CUT_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CUT_START_POS { get; set; }

        [DataMember]
        public double AO_EC_X1_X2_DISTANCE { get; set; }

        [DataMember]
        public double AO_EC_GZ1_CT_CONTACT_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_CT_CONTACT_POS { get; set; }

        [DataMember]
        public double AO_EC_GX1_RD_CONTACT_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GX2_RD_CONTACT_START_POS { get; set; }

        [DataMember]
        public double AO_EC_GZ1_RD_CONTACT_START_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_RD_CONTACT_START_POS { get; set; }

        [DataMember]
        public double AO_EC_GZ1_RD_CONTACT_END_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_RD_CONTACT_END_POS { get; set; }

        [DataMember]
        public double AO_EC_Z1_DRESS_ANGLE { get; set; }
        [DataMember]
        public double AO_EC_Z2_DRESS_ANGLE { get; set; }

        [DataMember]
        public double AO_EC_GZ1_NCS_LIMIT_POS { get; set; }
        [DataMember]
        public double AO_EC_GZ2_NCS_LIMIT_POS { get; set; }

        [DataMember]
        public double AO_EC_X_CCS_OFFSET { get; set; }
        [DataMember]
        public double AO_EC_Y_CCS_OFFSET { get; set; }

        /// <summary>
        /// These are held as doubles even though they are named COUNT: whole numbers up to 2^53
        /// round-trip exactly, and a fractional value is accepted and kept as it is.
        /// </summary>
        [DataMember]
        public double AO_EC_X_CCS_COUNT { get; set; }
        [DataMember]
        public double AO_EC_Y_CCS_COUNT { get; set; }

        [DataMember]
        public double AO_EC_GZ1_NCS_FI_POS_OFFSET { get; set; }
    
        [DataMember]
        public double AO_EC_GZ2_NCS_FI_POS_OFFSET { get; set; }
        
        [DataMember]
        public double AO_EC_GZ1_NCS_TEST_CURRENT_OFFSET { get; set; }

        [DataMember]
        public double AO_EC_GZ2_NCS_TEST_CURRENT_OFFSET { get; set; }

        /// <summary>
        /// The contract element name is the property name exactly as spelled, so renaming the
        /// property leaves stored values for this member unread.
        /// </summary>
        [DataMember]
        public double AO_EC_CCS_LENGHT_OFFSET { get; set; }

        #endregion

        /// <summary>
        /// Takes an IDeviceData even though this class does not implement that interface, so the
        /// method cannot be called through an IDeviceData reference. The empty body reads nothing
        /// and changes nothing.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
}
