/*
 * A minimal IObject with a write-once ID and a handle property; its attribute list starts null and
 * stays so until assigned, and Dispose does nothing.
 */
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E39FA
{
     public class OssBase : IObject
    {
        protected string m_ObjID;
        protected AttrSettingList m_attrSettingList;
        public OssBase(string ID)
        {
            objID = ID;
        }

        public string objID { get { return m_ObjID; } set { if (m_ObjID == null) { m_ObjID = value; } } }
        public AttrSettingList attrSettingList { get { return m_attrSettingList; } set { m_attrSettingList = value; } }
        public int handle { get; set; }
        public virtual void Dispose()
        {
        }
    }
}
