/*
 * Keeps the equipment's substrate objects in the inherited m_ObjectList, keyed by substrate ID. It
 * mirrors each substrate's position in SubstrateLocationManager by calling SubstMoveOut on the old
 * location and SubstMoveIn on the new one. Creation fills the substrate's attribute list and its
 * source slot, carrier and port. Later move and process calls hand the state change to the
 * FASubstrate itself. Initialize must run before any substrate is made, or the substrate receives
 * a null controller.
 */
using System.Collections.Generic;
using E90;
using FACore.E90;
using FACore.E90FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace MIDEVO.Framework.FA.Core.E90FA
{
	public class FASubstrateManager : TypeOSS, ISubstrateService
	{
		/// <summary>
		/// Created lazily by Instance on first access.
		/// </summary>
		private static FASubstrateManager m_instance = null;
		private FAJobController _controller;

		public FACore.E90FA.FASubstrate[] GetAllSubstrates()
		{
			var result = new List<FACore.E90FA.FASubstrate>();
			// Every stored object is cast to FASubstrate, and the array follows the dictionary's
			// enumeration order.
			foreach (var substrate in m_ObjectList.Values)
			{
				result.Add((FACore.E90FA.FASubstrate)substrate);
			}

            return result.ToArray();
		}

		public static FASubstrateManager Instance
		{
			get
			{
				if (m_instance == null)
					m_instance = new FASubstrateManager();

				return m_instance;
			}
		}

		public FASubstrateManager()
		{
			m_TypeObj.objType = "Substrate";

			Init(new SubstObjATTRIBUTE().Names, new E90.SERVICE().Names, new E90.SERVICEPARAMETER().Names);
		}

		public void Initialize(FAJobController controller)
		{
			_controller = controller;
		}

		public FACore.E90FA.FASubstrate CreateSubstrateObject(string locid, string substid, int loadportid, string lotid, string carrierid, int slot, out ErrorStatus status)
		{
			status = new ErrorStatus();
			// A duplicate substid returns null while status is still a new ErrorStatus, so callers
			// can detect the duplicate only by the null result.
			if (m_ObjectList.ContainsKey(substid))
			{
				return null;
			}

			string SubstLocID = locid;
			var SubstHistory = new List<SubstHistory>();

			var obj = new FACore.E90FA.FASubstrate(substid, m_TypeObj, _controller);
			obj.attrSettingList.Add("LotID", lotid);
			// SubstDestination holds the literal text "SubstDestination", while SubstSource takes
			// the creation location.
			obj.attrSettingList.Add("SubstDestination", "SubstDestination");
			obj.attrSettingList.Add("SubstHistory", SubstHistory);
			obj.attrSettingList.Add("SubstLocID", SubstLocID);
			obj.attrSettingList.Add("SubstProcState", SubstProcState.NO_STATE);
			obj.attrSettingList.Add("SubstSource", SubstLocID);
			obj.attrSettingList.Add("SubstState", SubstState.NO_STATE);
			obj.attrSettingList.Add("SubstType", SubstType.WAFER);
			obj.attrSettingList.Add("SubstUsage", SubstUsage.PRODUCT);

			m_ObjectList.Add(substid, obj);

			// Slot, carrier and port are set as both the current and the source position, so the
			// two start out equal.
			obj.CurrentSlot = slot;
			obj.CurrentCarrier = carrierid;
			obj.CurrentLoadPortID = loadportid;
			obj.SubstSourcePortID = loadportid;
			obj.SubstSourceSlotNumber = slot;

			// Only a location already subscribed in SubstrateLocationManager is told about the
			// substrate; otherwise the substrate is stored without any location entry.
			if (SubstrateLocationManager.Instance.objectList.ContainsKey(SubstLocID))
			{
				var tempLoc = (FALocation)SubstrateLocationManager.Instance.objectList[SubstLocID];
				tempLoc.SubstMoveIn(substid);
			}

			return obj;

		}


		/// <summary>
		/// Re-keys the substrate under its new ID. An empty lotId keeps the old LotID. An unknown
		/// original ID creates a bare substrate under the new ID. A new ID that another substrate
		/// already holds changes nothing.
		/// </summary>
		public void UpdateSubstrateObjID(string originSubstId, string newSubstId, string lotId = "")
		{
			// Equal IDs pass this check, and the entry is then removed and re-added under the same
			// key with any LotID change applied. For example, renaming "W1" to "W2" while "W2"
			// already exists returns here without changing anything.
			if (originSubstId != newSubstId && m_ObjectList.ContainsKey(newSubstId))
				return;
			if (m_ObjectList.ContainsKey(originSubstId))
			{
				var obj = (FACore.E90FA.FASubstrate)m_ObjectList[originSubstId];
				obj.SubstrateID = newSubstId;
				if (!string.IsNullOrEmpty(lotId))
				{
					obj.LotID = lotId;
				}

				m_ObjectList.Remove(originSubstId);
				m_ObjectList.Add(newSubstId, obj);
			}
			else
			{
				// This substrate has none of the attributes that CreateSubstrateObject sets, and
				// no location is told about it.
				var obj = new FACore.E90FA.FASubstrate(newSubstId, m_TypeObj, _controller);
				m_ObjectList.Add(newSubstId, obj);
			}
		}

		public void DeleteSubstrateObject(string SubstID, out ServiceAcknowledge status)
		{
			// Status starts as success and changes to Cannot_perform_now only for an unknown ID.
			status = ServiceAcknowledge.Acknowledge_performed_successful;
			if (m_ObjectList.ContainsKey(SubstID))
			{
				var tempSubst = (FACore.E90FA.FASubstrate)m_ObjectList[SubstID];
				// If the substrate's location was never subscribed, the substrate is disposed and
				// removed without a move-out.
				if (SubstrateLocationManager.Instance.GetLocation(tempSubst.SubstLocID) != null)
				{
					SubstrateLocationManager.Instance.GetLocation(tempSubst.SubstLocID).SubstMoveOut(SubstID);
				}

				tempSubst.Dispose();

				m_ObjectList.Remove(SubstID);
				status = ServiceAcknowledge.Acknowledge_performed_successful;
			}
			else
				status = ServiceAcknowledge.Cannot_perform_now;

		}

		/// <summary>
		/// The order is move out of the old location, update the substrate, then move in to the new
		/// one. A location that was never subscribed, or none, is skipped.
		/// </summary>
		public void SubstrateMoveToWorkLocation(string SubstID, string locId)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			var preLocId = tempSubst.SubstLocID;
			SubstrateLocationManager.Instance.GetLocation(preLocId)?.SubstMoveOut(SubstID);
			tempSubst.SubstMoveToLocInEqp(locId);
			SubstrateLocationManager.Instance.GetLocation(locId)?.SubstMoveIn(SubstID);
		}

		/// <summary>
		/// This follows the same out, update, in order as the work-location move, with the
		/// substrate's own SubstMoveToDestination in the middle.
		/// </summary>
		public void SubstrateMoveToDestination(string SubstID, string locId)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			var preLocId = tempSubst.SubstLocID;
			SubstrateLocationManager.Instance.GetLocation(preLocId)?.SubstMoveOut(SubstID);
			tempSubst.SubstMoveToDestination(locId);
			SubstrateLocationManager.Instance.GetLocation(locId)?.SubstMoveIn(SubstID);
		}

		public void SubstrateReturnToSource(string SubstID, string locId)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			var preLocId = tempSubst.SubstLocID;
			SubstrateLocationManager.Instance.GetLocation(preLocId)?.SubstMoveOut(SubstID);
			tempSubst.SubstReturnToSource(locId);
			SubstrateLocationManager.Instance.GetLocation(locId)?.SubstMoveIn(SubstID);
		}

		/// <summary>
		/// Each process call goes through GetSubstrateObj, so an unknown ID creates and stores a
		/// bare substrate before its state changes.
		/// </summary>
		public void SubstrateProcessStart(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProcessStart();
		}

		public void SubstrateProcessComplete(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProcessComplete();
		}

		public void SubstrateProcessStopped(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProcessStopped();
		}

		public void SubstrateProcessAborted(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProceeAborted();
		}

		public void SubstrateProcessRejected(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProcessRejected();
		}

		public void SubstrateProcessSkipped(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstProcessSkipped();
		}

		public void SubstrateProcessReProcess(string SubstID)
		{
			var tempSubst = GetSubstrateObj(SubstID);
			tempSubst.SubstRequestReProcess();
		}

		/// <summary>
		/// This never returns null. A missing ID gets a new FASubstrate without the attributes
		/// CreateSubstrateObject sets and without any location entry.
		/// </summary>
		public FACore.E90FA.FASubstrate GetSubstrateObj(string SubstID)
		{
			if (!m_ObjectList.ContainsKey(SubstID))
			{
				var newSubstObj = new FACore.E90FA.FASubstrate(SubstID, m_TypeObj, _controller);
				m_ObjectList.Add(SubstID, newSubstObj);
			}
			return (FACore.E90FA.FASubstrate)m_ObjectList[SubstID];
		}

	}
}
