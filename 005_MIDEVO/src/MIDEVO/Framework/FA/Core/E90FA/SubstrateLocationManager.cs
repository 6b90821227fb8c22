/*
 * Holds substrate locations keyed by location ID and shares them through the lazily created
 * Instance; FASubstrateManager moves substrates in and out of these locations. A location exists
 * only after SubsribeSubstLoc has registered it, and GetLocation returns null for any other ID.
 */
using E90;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E39FA;
using FACore.E90FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace MIDEVO.Framework.FA.Core.E90FA
{
	public class SubstrateLocationManager : TypeOSS, ISubstrateLocationService
	{
		/// <summary>
		/// Null until Initialize runs, so locations subscribed before that receive a null
		/// controller.
		/// </summary>
		private FAJobController _controller;
		private static SubstrateLocationManager m_instance = null;

		public static SubstrateLocationManager Instance
		{
			get
			{
				if (m_instance == null)
					m_instance = new SubstrateLocationManager();

				return m_instance;
			}
		}

		public SubstrateLocationManager()
		{
			m_TypeObj.objType = "SubstLoc";
			Init(new SubstLocObjATTRIBUTE().Names, new E90.SERVICE().Names, new E90.SERVICEPARAMETER().Names);

		}

		public void Initialize(FAJobController controller)
		{
			_controller = controller;
		}


		public void SubsribeSubstLoc(string locId)
		{
			// Subscribing the same ID again leaves the existing location and its state untouched.
			if (!m_ObjectList.ContainsKey(locId))
			{
				m_TypeObj.objType = "SubstLoc";

				var obj = new FALocation(locId, m_TypeObj, _controller);

				// A new location starts with an empty SubstID and with its own
				// CurrentSubstLocState as the state.
				obj.attrSettingList.Add("SubstLocSubstID", "");
				obj.attrSettingList.Add("SubstLocSubstLocID", locId);
				obj.attrSettingList.Add("SubstLocSubstLocState", obj.CurrentSubstLocState);
				obj.attrSettingList.Add("SubstLocDisableEvents", "");

				m_ObjectList.Add(locId, obj);
			}
		}

		/// <summary>
		/// Returns null for an unsubscribed or null ID, so callers must check the result before
		/// calling SubstMoveIn or SubstMoveOut.
		/// </summary>
		public FALocation GetLocation(string locId)
		{
			if (locId != null && m_ObjectList.ContainsKey(locId))
			{
				return (FALocation)m_ObjectList[locId];
			}
			return null;
		}

	}


}
