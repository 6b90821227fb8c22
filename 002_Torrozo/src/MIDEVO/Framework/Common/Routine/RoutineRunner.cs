/*
 * Runs a chain of numbered steps that the caller polls by calling Start, then Continue, then End
 * on each pass, so every call returns this. A step fires its action once. It then stays Running
 * until its condition holds or its timeout passes. Continue and End only begin their step after
 * the previous step has reached End. The runner state records whether the whole chain is running,
 * finished or failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace MIDEVO.Framework.Common.Routine
{
	public class RoutineRunner
    {
		public enum State
		{
			Init,
			Running,
			End,
			Failed,
			Timeout
		}

		/// <summary>
		/// State of the current step. End here is what lets the next Continue or End call begin its
		/// step.
		/// </summary>
		State _subState = State.Init;
		/// <summary>
		/// Ids whose action succeeded since the last Reset. A recorded id is not started again
		/// until Reset clears it.
		/// </summary>
		Stack<int> _step = new Stack<int>();
		int _curStep = int.MaxValue;

		State _runnerState = State.Init;
		Stopwatch _subStepTimer = new Stopwatch();


		public RoutineRunner()
		{
			_runnerState = RoutineRunner.State.Init;
		}

		/// <summary>
		/// Clearing the ids lets every step start again on the next pass.
		/// </summary>
		public void Reset()
		{
			_runnerState = RoutineRunner.State.Init;
			_subState = State.Init;
			_step.Clear();
		}

		public RoutineRunner Start(int id, Func<bool> action, Func<bool> condition, int timeout)
		{
			// Unlike Continue, this starts whenever the id is new, regardless of the previous
			// step's state.
			if (!_step.Contains(id)) // start new step
			{
				_runnerState = State.Running;

				startNewStep(id, action);
			}
			else
			{
				if (_curStep == id && _subState == State.Running)
				{
					// With timeout 500, a condition still false at 501 ms marks the step Timeout
					// and the runner Failed.
					if (condition())
						_subState = State.End;
					else if (_subStepTimer.ElapsedMilliseconds > timeout)
					{
						_runnerState = RoutineRunner.State.Failed;
						_subState = RoutineRunner.State.Timeout;
					}
				}
			}

			return this;
		}

		public RoutineRunner Start(int id, Func<bool> action, int timeout)
		{
			if (!_step.Contains(id)) // start new step
			{
				_runnerState = State.Running;

				startNewStep(id, action);
			}
			else
			{
				// Without a condition the step is a plain delay that ends once the elapsed time
				// exceeds the timeout.
				if (_curStep == id && _subStepTimer.ElapsedMilliseconds > timeout)
					_subState = State.End;
			}

			return this;
		}

		public RoutineRunner Continue(int id, Func<bool> action, Func<bool> condition, int timeout)
		{
			if (_subState == State.End  && !_step.Contains(id)) // start new step
			{
				startNewStep(id, action);
			}
			else if (_curStep == id && _subState == State.Running)
			{
				if (condition())
					_subState = State.End;
				else if (_subStepTimer.ElapsedMilliseconds > timeout)
				{
					_runnerState = RoutineRunner.State.Failed;
					_subState = RoutineRunner.State.Timeout;
				}
			}

			return this;
		}

		public RoutineRunner Continue(int id, Func<bool> action, int timeout)
		{
			if (_subState == State.End && !_step.Contains(id)) // start new step
			{
				startNewStep(id, action);
			}
			else if (_curStep == id && _subState == State.Running)
			{
				if (_subStepTimer.ElapsedMilliseconds > timeout)
					_subState = State.End;
			}

			return this;
		}

		public RoutineRunner End(int id, Func<bool> action, Func<bool> condition, int timeout)
		{
			if (_subState == State.End && !_step.Contains(id)) // start new step
			{
				startNewStep(id, action);
			}
			else if (_curStep == id && _subState == State.Running)
			{
				if (condition())
				{
					// A satisfied End step also marks the whole runner End.
					_runnerState = State.End;
					_subState = State.End;
				}
				else if (_subStepTimer.ElapsedMilliseconds > timeout)
				{
					_runnerState = RoutineRunner.State.Failed;
					_subState = RoutineRunner.State.Timeout;
				}
			}

			return this;
		}

		public RoutineRunner End(int id, Func<bool> action, int timeout)
		{
			if (_subState == State.End && !_step.Contains(id)) // start new step
			{
				startNewStep(id, action);
			}
			else if (_curStep == id && _subState == State.Running)
			{
				if (_subStepTimer.ElapsedMilliseconds > timeout)
				{
					_runnerState = State.End;
					_subState = State.End;
				}
			}

			return this;
		}

		private void startNewStep(int id, Func<bool> action)
		{
			// A false action leaves the id unrecorded, so the next call with that id runs the
			// action again.
			if (action())
			{
				_step.Push(id);
				_curStep = id;
				_subState = State.Running;
				_subStepTimer.Restart();
			}
			else
			{
				_runnerState = State.Failed;
			}
		}
	}
}
