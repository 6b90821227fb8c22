/*
 * Defines two plain data carriers with no behaviour of their own: a value-type record of one
 * source-to-destination slot move, and a class of string fields and string arrays describing a
 * host sort command.
 */
namespace MIDEVO.Framework.FA.Core.FAInterface
{
    public struct SorterMtrlTransfer
    {
        public string sourcecarrier;
        public string destcarrier;
        public int sourcelpid;
        public int destlpid;
        public int sourceslot;
        public int destslot;

        /// <summary>
        /// Carrier form: both port numbers are set to 0 because a struct constructor must assign
        /// every field before returning.
        /// </summary>
        public SorterMtrlTransfer(string sourcecid, string destcid, int sslot, int dslot)
        {
            sourcecarrier = sourcecid;
            destcarrier = destcid;
            sourcelpid = 0;
            destlpid = 0;
            sourceslot = sslot;
            destslot = dslot;
        }

        /// <summary>
        /// Port form: the carrier strings become empty rather than null, again so that every field
        /// is assigned.
        /// </summary>
        public SorterMtrlTransfer(int _sourcelpid, int _destlpid, int sslot, int dslot)
        {
            sourcelpid = _sourcelpid;
            destlpid = _destlpid;
            sourcecarrier = "";
            destcarrier = "";
            sourceslot = sslot;
            destslot = dslot;
        }
    }
    /// <summary>
    /// Every field is public and starts null, and nothing here parses or checks the values.
    /// </summary>
    public class SortHostCommand
    {
        public string REMOTE_RECIPE_NAME;
        public string TRANS_MODE;
        public string WAF_CNT;
        public string SRC_PORT_ID;
        public string LOT_ID;
        public string CAR_ID;
        public string NEED_ALIGN;
        public string ALIGN_ANGLE;
        public string[] EXIST_FLAG;
        public string[] WAFER_ID;
        public string[] LASERMARK1;
        public string[] LASERMARK2;
        public string[] TRANS_FLAG;
        public string[] SRC_SLOT;
        public string[] DEST_PORT_ID;
        public string[] DEST_SLOT_NO;
        public string[] DEST_PORT_CTGRY;
        public string[] READ_LM;
        public string[] VERIFY_LM;
        public string[] ALIGNE_VALUE;
    }
}
