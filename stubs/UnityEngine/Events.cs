// A stand-in of the Unity engine: UnityEvent and its generic forms; listeners added while a scene loads are
// its persistent listeners, which Instantiate copies.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] readonly List<KeyValuePair<Delegate, bool>> calls = new List<KeyValuePair<Delegate, bool>>();

		/// <summary>
		/// Entries added while the host is loading are flagged persistent and copied by
		/// Instantiate; in Unity, AddListener adds only runtime listeners, which Instantiate never
		/// copies.
		/// </summary>
		protected void Add(Delegate call) { calls.Add(new KeyValuePair<Delegate, bool>(call, StandInHost.loading)); }
		protected void Remove(Delegate call)
		{
			// Only the last matching entry is removed here; Unity's RemoveListener removes every
			// matching runtime listener.
			int i = calls.FindLastIndex(c => c.Key.Equals(call));
			if (i >= 0) calls.RemoveAt(i);
		}
		protected Delegate[] Calls()
		{
			var list = new Delegate[calls.Count];
			for (int i = 0; i < list.Length; i++) list[i] = calls[i].Key;
			return list;
		}

		internal void CopyPersistentFrom(UnityEventBase other, Func<Delegate, Delegate> repoint)
		{
			foreach (var c in other.calls)
			{
				if (c.Value) calls.Add(new KeyValuePair<Delegate, bool>(repoint(c.Key), true));
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2, T3> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3); }
	}
}
