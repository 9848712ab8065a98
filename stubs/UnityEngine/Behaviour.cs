// A stand-in of the Unity engine: Behaviour and MonoBehaviour (invokes and coroutines), yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;
		[NonSerialized] internal bool awoken, started, isOn;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject == null || !gameObject.activeInHierarchy) return;
				if (value) StandInHost.EnterActive(this);
				else StandInHost.LeaveActive(this);
			}
		}
		public bool isActiveAndEnabled { get { return isOn; } }
	}

	public class MonoBehaviour : Behaviour
	{


		public void Invoke(string methodName, float time) { StandInHost.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StandInHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { StandInHost.CancelInvokes(this, null); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StandInHost.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingOn;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal int framesLeft = 5;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
