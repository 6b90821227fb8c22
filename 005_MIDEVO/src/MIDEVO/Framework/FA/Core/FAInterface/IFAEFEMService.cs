/*
 * Defines plain data carriers for sorter wafer transfers and host sort commands; neither type has
 * behaviour beyond the struct's constructors.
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
        /// Builds a transfer addressed by carrier IDs, with both load port numbers set to 0.
        /// </summary>
        public SorterMtrlTransfer(string sourcecid, string destcid, int sslot, int dslot)
        {
            this.sourcecarrier = sourcecid;
            this.destcarrier = destcid;
            this.sourcelpid = 0;
            this.destlpid = 0;
            this.sourceslot = sslot;
            this.destslot = dslot;
        }
        /// <summary>
        /// Builds a transfer addressed by load port numbers, with both carrier IDs set to the empty
        /// string; a struct constructor must assign every field, so each overload fills the pair it
        /// does not take.
        /// </summary>
        public SorterMtrlTransfer(int _sourcelpid, int _destlpid, int sslot, int dslot)
        {
            this.sourcelpid = _sourcelpid;
            this.destlpid = _destlpid;
            sourcecarrier = "";
            destcarrier = "";
            this.sourceslot = sslot;
            this.destslot = dslot;
        }
    }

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

        /// <summary>
        /// The per-item arrays start null until assigned, while the single values above, including
        /// WAF_CNT, are held as strings.
        /// </summary>
        public string[] EXIST_FLAG = null;
        public string[] WAFER_ID = null;
        public string[] LASERMARK1 = null;
        public string[] LASERMARK2 = null;
        public string[] TRANS_FLAG = null;
        public string[] SRC_SLOT = null;
        public string[] DEST_PORT_ID = null;
        public string[] DEST_SLOT_NO = null;
        public string[] DEST_PORT_CTGRY = null;
        public string[] READ_LM = null;
        public string[] VERIFY_LM = null;
        public string[] ALIGNE_VALUE = null;
    }

}
