using FACore;
using FACore.Fsm;
using FACore.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIDEVO.Framework.FA.Core.E94FA
{
	/// <summary>
	/// Drives one control job through Queued, Selected, WaitingForStart, Executing, Paused and
	/// Completed, and each entry handler reports the change to the host and keeps the controller's
	/// CTRLJOBQUEUE in step.
	/// </summary>
	public class E94_ControlJobStateMachine : Entity
	{
		private E94ControlJob _ctrljob;
		public enum ControlJobMsg
		{
			CancelJobRequest = 0,
			AbortJobRequest = 1,
			StopJobRequest = 2,
			ProcessResourceReady = 3,
			DeSelectedRequest = 4,
			MaterialArrived = 5,
			Selected_WFS = 6,
			Selected_Executing = 7,
			StartJobRequest = 8,
			PauseJobRequest = 9,
			ResumeJobRequest = 10,
			ProcessCompleted = 11,
			MaterialRemoved = 12
		}
		public string Name;
		private MIDEVO.Framework.FA.Core.FAControl.FAJobController _controller;

		public CtrlJobState CJState
		{
			get { return (CtrlJobState)this.fsm.State; }
		}

		private R_TRIG _transitionTrig = new R_TRIG();

		public E94_ControlJobStateMachine(E94ControlJob cj, MIDEVO.Framework.FA.Core.FAControl.FAJobController controller)
		{
			this._ctrljob = cj;
			this._controller = controller;
			this.Name = cj.objID;
			// The machine is named after the job ID, so two jobs with the same ID share a name.
			fsm = new StateMachine<E94_ControlJobStateMachine>(cj.objID + @"ControJobState", (int)CtrlJobState.Queued, 500);
		}

		#region StateChange Handle Method
		protected override bool Init()
		{
			// Queued is entered through its enter handler, so a newly created job reports
			// CJ_CREATED and joins the end of CTRLJOBQUEUE.
			EnterExitTransition((int)CtrlJobState.Queued, new FsmFunc(FsmEnterQueued), (int)FSM_MSG.NONE, null);

			// Cancel, abort and stop from Queued all end the job straight away without going
			// through Completed.
			Transition(CtrlJobState.Queued, ControlJobMsg.CancelJobRequest, new FsmFunc(FsmEnterExtinct), CtrlJobState.Nostate);
			Transition(CtrlJobState.Queued, ControlJobMsg.AbortJobRequest, new FsmFunc(FsmEnterExtinct), CtrlJobState.Nostate);
			Transition(CtrlJobState.Queued, ControlJobMsg.StopJobRequest, new FsmFunc(FsmEnterExtinct), CtrlJobState.Nostate);
			Transition(CtrlJobState.Queued, ControlJobMsg.ProcessResourceReady, new FsmFunc(FsmEnterSelected), CtrlJobState.Selected);
			Transition(CtrlJobState.Selected, ControlJobMsg.DeSelectedRequest, new FsmFunc(FsmEnterQueued), CtrlJobState.Queued);
			// MaterialArrived keeps the job in Selected; FsmExitSelected then posts a second
			// message that picks WaitingForStart or Executing.
			Transition(CtrlJobState.Selected, ControlJobMsg.MaterialArrived, new FsmFunc(FsmExitSelected), CtrlJobState.Selected);
			Transition(CtrlJobState.Selected, ControlJobMsg.Selected_WFS, new FsmFunc(FsmEnterWFS), CtrlJobState.WaitingForStart);
			Transition(CtrlJobState.Selected, ControlJobMsg.Selected_Executing, new FsmFunc(FsmEnterExecuting), CtrlJobState.Executing);
			Transition(CtrlJobState.WaitingForStart, ControlJobMsg.StartJobRequest, new FsmFunc(FsmEnterExecuting), CtrlJobState.Executing);
			Transition(CtrlJobState.Executing, ControlJobMsg.PauseJobRequest, new FsmFunc(FsmEnterPaused), CtrlJobState.Paused);
			Transition(CtrlJobState.Paused, ControlJobMsg.ResumeJobRequest, new FsmFunc(FsmEnterExecuting), CtrlJobState.Executing);
			Transition(CtrlJobState.Executing, ControlJobMsg.ProcessCompleted, new FsmFunc(FsmEnterCompleted), CtrlJobState.Completed);
			// Stop and abort lead to Completed like a normal finish, but report CJ_STOPPED or
			// CJ_ABORTED instead of CJ_COMPLETED.
			Transition(CtrlJobState.Executing, ControlJobMsg.StopJobRequest, new FsmFunc(FsmEnterCompletedByStop), CtrlJobState.Completed);
			Transition(CtrlJobState.Executing, ControlJobMsg.AbortJobRequest, new FsmFunc(FsmEnterCompletedByAbort), CtrlJobState.Completed);
			Transition(CtrlJobState.Selected, ControlJobMsg.StopJobRequest, new FsmFunc(FsmEnterCompletedByStop), CtrlJobState.Completed);
			Transition(CtrlJobState.Selected, ControlJobMsg.AbortJobRequest, new FsmFunc(FsmEnterCompletedByAbort), CtrlJobState.Completed);
			Transition(CtrlJobState.WaitingForStart, ControlJobMsg.StopJobRequest, new FsmFunc(FsmEnterCompletedByStop), CtrlJobState.Completed);
			Transition(CtrlJobState.WaitingForStart, ControlJobMsg.AbortJobRequest, new FsmFunc(FsmEnterCompletedByAbort), CtrlJobState.Completed);
			Transition(CtrlJobState.Paused, ControlJobMsg.StopJobRequest, new FsmFunc(FsmEnterCompletedByStop), CtrlJobState.Completed);
			Transition(CtrlJobState.Paused, ControlJobMsg.AbortJobRequest, new FsmFunc(FsmEnterCompletedByAbort), CtrlJobState.Completed);
			// Completed is left only by MaterialRemoved, which deletes the job.
			Transition(CtrlJobState.Completed, ControlJobMsg.MaterialRemoved, new FsmFunc(FsmEnterExtinct), CtrlJobState.Nostate);

			// Messages are posted only after every transition is registered, because Check and
			// CheckToPostMessage look up this table.
			this.Running = true;

			return true;
		}

		/// <summary>
		/// Runs both on creation and on deselect. The state read here is still the old one, which
		/// is how the two host events are told apart.
		/// </summary>
		private bool FsmEnterQueued(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Queued;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is created new Control Job.
			if (CJState == CtrlJobState.Selected)
				_controller.NotifyEvent(CEIDName.CJ_DESELECT, CJEvArgs);
			else
				_controller.NotifyEvent(CEIDName.CJ_CREATED, CJEvArgs);

			// fsm.State still holds the previous state here, so the log shows "from old to
			// Queued".
			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.Queued));
			// Removing the ID before adding it keeps it in CTRLJOBQUEUE once, now at the tail; a
			// deselected job therefore goes to the back.
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);
			_controller.CTRLJOBQUEUE.AddLast(_ctrljob.objID);


			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Queued);
			return true;
		}


		/// <summary>
		/// Only Queued or Completed can lead here. Queued reports CJ_CANCELED and Completed reports
		/// CJ_DELETED, and any other state sends no host event.
		/// </summary>
		private bool FsmEnterExtinct(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Nostate;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is Extinct Control Job.
			if (CJState == CtrlJobState.Queued)
				_controller.NotifyEvent(CEIDName.CJ_CANCELED, CJEvArgs);

			if (CJState == CtrlJobState.Completed)
				_controller.NotifyEvent(CEIDName.CJ_DELETED, CJEvArgs);

			// The ID is dropped from CTRLJOBQUEUE in every case, so an ended job can never be picked
			// again.
			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to Deleted.", _ctrljob.objID, (CtrlJobState)fsm.State));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Nostate);
			return true;
		}


		/// <summary>
		/// Once selected, the job leaves CTRLJOBQUEUE; only Queued keeps it there.
		/// </summary>
		private bool FsmEnterSelected(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Selected;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is selected Control Job.
			_controller.NotifyEvent(CEIDName.CJ_SELECTED, CJEvArgs);

			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.Selected));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);

            //Inform event to MES
            _controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Selected);
            return true;
		}

		/// <summary>
		/// StartMethod true means the job starts automatically and goes straight to Executing.
		/// False means it waits for a StartJobRequest.
		/// </summary>
		private bool FsmExitSelected(object[] args)
		{
			if (_ctrljob.StartMethod)
				CheckToPostMessage((int)ControlJobMsg.Selected_Executing);
			else
				CheckToPostMessage((int)ControlJobMsg.Selected_WFS);
			return true;
		}

		private bool FsmEnterWFS(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.WaitingForStart;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is wating to start the control job.
			_controller.NotifyEvent(CEIDName.CJ_WAITINGFORSTART, CJEvArgs);

			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.WaitingForStart));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);

			//Inform event to MES
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.WaitingForStart);

			return true;
		}

		/// <summary>
		/// One handler serves three ways in. The old state picks CJ_EXECUTING_5 from Selected,
		/// CJ_EXECUTING_7 from WaitingForStart, or CJ_RESUMED from Paused.
		/// </summary>
		private bool FsmEnterExecuting(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Executing;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is executing the control job.
			if (CJState == CtrlJobState.Selected)
				_controller.NotifyEvent(CEIDName.CJ_EXECUTING_5, CJEvArgs);
			if (CJState == CtrlJobState.WaitingForStart)
				_controller.NotifyEvent(CEIDName.CJ_EXECUTING_7, CJEvArgs);
			if (CJState == CtrlJobState.Paused)
				_controller.NotifyEvent(CEIDName.CJ_RESUMED, CJEvArgs);

			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.Executing));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);

			//Inform event to MES
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Executing);

			return true;
		}

		private bool FsmEnterPaused(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Paused;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is pausing the control job.
			_controller.NotifyEvent(CEIDName.CJ_PAUSED, CJEvArgs);

			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.Paused));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);

			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Paused);

			return true;
		}

		private bool FsmEnterCompleted(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Completed;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is completed the control job.
			_controller.NotifyEvent(CEIDName.CJ_COMPLETED, CJEvArgs);

			_controller.InformPostEvent("E94", string.Format("Control Job:{0} state change from {1} to {2}.", _ctrljob.objID, (CtrlJobState)fsm.State, CtrlJobState.Completed));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Completed);

			return true;
		}

		/// <summary>
		/// The state is the same as FsmEnterCompleted; only the host event differs, so the host can
		/// tell a stop from a normal finish.
		/// </summary>
		private bool FsmEnterCompletedByStop(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Completed;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is stopped the control job.
			_controller.NotifyEvent(CEIDName.CJ_STOPPED, CJEvArgs);

			_controller.InformPostEvent("E94", "Control Job:" + _ctrljob.objID + " state change from " + string.Format("{0} to {1}.", (CtrlJobState)fsm.State, CtrlJobState.Completed));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Completed);

			return true;
		}

		/// <summary>
		/// Like the stop handler, but reports CJ_ABORTED.
		/// </summary>
		private bool FsmEnterCompletedByAbort(object[] args)
		{
			SerializableDictionary<string, object> CJEvArgs = new SerializableDictionary<string, object>();
			//Control Job ObjID
			CJEvArgs["CJID"] = _ctrljob.objID;

			//New Job State
			CJEvArgs["CJState"] = (int)CtrlJobState.Completed;

			//Pre Job State
			CJEvArgs["PrvCJState"] = fsm.State;

			//Notify FSM FA is aborted the control job.
			_controller.NotifyEvent(CEIDName.CJ_ABORTED, CJEvArgs);

			_controller.InformPostEvent("E94", "Control Job:" + _ctrljob.objID + " state change from " + string.Format("{0} to {1}.", (CtrlJobState)fsm.State, CtrlJobState.Completed));
			if (_controller.CTRLJOBQUEUE.Contains(_ctrljob.objID))
				_controller.CTRLJOBQUEUE.Remove(_ctrljob.objID);
			_controller.InformCtrlJobStateChange(_ctrljob, CtrlJobState.Completed);

			return true;
		}


		private bool FsmEnterNostate(object[] args)
		{
			return true;
		}
		#endregion

		#region CheckMethod
		/// <summary>
		/// Only asks whether the current state accepts msg and posts nothing. reason is always
		/// empty, and args is ignored.
		/// </summary>
		public bool Check(int msg, out string reason, params object[] args)
		{
			reason = "";
			return this.fsm.FindTransition(this.fsm.State, msg);
		}

		/// <summary>
		/// Posts only when the current state has a transition for msg and returns false otherwise,
		/// so callers can send requests without checking state first.
		/// </summary>
		public bool CheckToPostMessage(int msg, params object[] args)
		{
			//Check FSM can receive this message base on the current state or not.
			if (!this.fsm.FindTransition(this.fsm.State, msg))
				return false;

            //Send the message to the fsm
            _transitionTrig.RST = true;
            this.fsm.PostMsg(msg, args);
            return true;
		}
		#endregion
	}
}
