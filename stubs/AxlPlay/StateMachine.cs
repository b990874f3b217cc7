// Stand-in for the AxlPlay state machine: a state's methods are named State_Enter, State_Update and State_Exit on the component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AxlPlay {
	/// <summary>
	/// Runs an enum's states on a component; a runner on the component's object calls the current
	/// state's _Update once a frame while the object is active.
	/// </summary>
	public class StateMachine<T> where T : struct {
		private MonoBehaviour component;
		private Coroutine entering;

		public T State { get; private set; }

		public static StateMachine<T> Initialize (MonoBehaviour component, T startState) {
			StateMachine<T> fsm = new StateMachine<T> { component = component, State = startState };
			component.gameObject.AddComponent<StateMachineRunner> ().update = () => fsm.Call ("Update");
			fsm.entering = fsm.Call ("Enter") as Coroutine;
			return fsm;
		}

		/// <summary>
		/// A change to the current state does nothing. Otherwise State is already the new state while
		/// the old state's _Exit runs; then its running _Enter coroutine stops and the new _Enter runs.
		/// </summary>
		public void ChangeState (T state) {
			if (EqualityComparer<T>.Default.Equals (State, state)) {
				return;
			}
			T old = State;
			State = state;
			Engine.Call (component, old + "_Exit");
			if (entering != null) {
				component.StopCoroutine (entering);
			}
			entering = Call ("Enter") as Coroutine;
		}

		object Call (string step) {
			return Engine.Call (component, State + "_" + step);
		}
	}

	public class StateMachineRunner : MonoBehaviour {
		internal Action update;

		void Update () {
			update ();
		}
	}
}
