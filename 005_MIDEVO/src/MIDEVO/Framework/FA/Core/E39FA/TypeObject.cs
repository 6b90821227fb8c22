/*
 * Holds the data the objects of one type share: the type name, attribute and service name lists,
 * parameter definitions and the action handler table. Init and RegisterServiceCalls store the
 * given collections by reference without copying, so later changes to them by the caller show
 * through.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    [Description("Interface of object-used data, services common to this type. It is accessed by a type associated, and each of the object of this ObjType.")]
    public class TypeObject
    {
        protected string                m_ObjType;
        protected List<string>          m_AttrNameList;
        protected List<string>          m_ServiceNameList;
        protected ServiceParameterDefList  m_ServiceParameterDefList;
        protected ObjectServiceList     m_ServiceList;
        protected ServiceCallList       m_ServiceCallList;

        /// <summary>
        /// The only settable property; nothing else here assigns the type name, which ObjectOSS
        /// copies into each object's ObjType attribute at construction.
        /// </summary>
        public string               objType               { get{return m_ObjType;}                set{m_ObjType = value;} }
        public List<string>         attrNameList          { get { return m_AttrNameList; } }
        public List<string>         serviceNameList       { get { return m_ServiceNameList; } }
        public ServiceParameterDefList serviceParameterDefList { get{return m_ServiceParameterDefList;} }
        public ObjectServiceList    serviceList           { get{return m_ServiceList;} }
        public ServiceCallList      serviceCallList       { get{return m_ServiceCallList;} }

        public void Init(List<string> attrNameList, List<string> serviceNameList, ServiceParameterDefList serviceParameterDefList)
        {
			m_AttrNameList = attrNameList;
			m_ServiceNameList = serviceNameList;
			m_ServiceParameterDefList = serviceParameterDefList;
        }

        /// <summary>
        /// Replaces the whole handler table at once; objects sharing this TypeObject look handlers
        /// up here on every ObjectAction call.
        /// </summary>
        public void RegisterServiceCalls(ServiceCallList serviceCallList)
        {
			m_ServiceCallList = serviceCallList;
        }
    }
}
