// Stand-in for UnityEngine's yield instructions (Unity cannot be had here): WaitForSeconds (scaled
// time), WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation and the Coroutine handle that
// the scheduler in EngineScene runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone
		{
			get { return true; }
		}

		public virtual float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		// Blocks until done or the timeout (milliseconds) passes; used by the frame loop so that a
		// request always completes on the frame after it is awaited.
		internal virtual void WaitForCompletion(int timeoutMs)
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal double m_WaitUntil;
		internal int m_LastStepFrame = -1;
		internal bool m_Done;
	}
}
