/*
 * Subscribes .NET delegates to a COM source's outgoing interface, with one connection-point sink
 * per subscription. The first add_ call runs Init, which gets the connection point from the
 * container passed to the constructor and creates the sink list. Every add_ advises a fresh
 * IIDanReEvents_SinkHelper carrying one delegate and its cookie. Every remove_ unadvises the first
 * sink whose delegate for that event matches, and it drops the connection point once no sinks
 * remain. All six accessors lock on this instance.
 */
namespace velrilia
{

	internal sealed class IIDanReEvents_EventProvider : IIDanReEvents_Event, System.IDisposable
	{
		public void add_OnProgress(IIDanReEvents_OnProgressEventHandler pDelegate)
		{
			IIDanReEvents_SinkHelper oSink;
			int dwCookie;
			// The finally block exits the monitor only when lockTaken shows it was acquired, so an
			// exception from Init or Advise still releases the lock.
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				// A null connection point means either no subscription yet or the last one was
				// removed, and both cases need Init to run again.
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				// A separate sink and Advise are used per call, so a handler added twice is
				// connected twice.
				oSink = new IIDanReEvents_SinkHelper();
				// The cookie identifies this one advise for the later Unadvise. If Advise throws,
				// the sink is not stored.
				m_ConnectionPoint.Advise(oSink, out dwCookie);
				oSink.m_dwCookie = dwCookie;
				oSink.m_OnProgressDelegate = pDelegate;
				m_aEventSinkHelpers.Add(oSink);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		public void remove_OnProgress(IIDanReEvents_OnProgressEventHandler pDelegate)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				// A null list means there is nothing to remove, so the call quietly does nothing.
				if (null != m_aEventSinkHelpers)
				{
					int nIndex, nCnt;
					nCnt = m_aEventSinkHelpers.Count;
					for (nIndex = 0; nIndex < nCnt; nIndex++)
					{
						IIDanReEvents_SinkHelper oSink = (IIDanReEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
						// Sinks made for OnComplete or OnError have a null OnProgress delegate and
						// are skipped. Only the first equal delegate is removed, because of the
						// break.
						if ((null != oSink.m_OnProgressDelegate) && (oSink.m_OnProgressDelegate.Equals(pDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(nIndex);
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// nCnt is the count before RemoveAt. For example, with nCnt 2 one sink
							// remains and the connection point is kept, while with nCnt 1 the list
							// is empty and everything is released.
							if (nCnt <= 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		public void add_OnComplete(IIDanReEvents_OnCompleteEventHandler pDelegate)
		{
			IIDanReEvents_SinkHelper oSink;
			int dwCookie;
			bool lockTaken = false;

			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				oSink = new IIDanReEvents_SinkHelper();
				m_ConnectionPoint.Advise(oSink, out dwCookie);
				oSink.m_dwCookie = dwCookie;
				oSink.m_OnCompleteDelegate = pDelegate;
				m_aEventSinkHelpers.Add(oSink);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		public void remove_OnComplete(IIDanReEvents_OnCompleteEventHandler pDelegate)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null != m_aEventSinkHelpers)
				{
					int nIndex, nCnt;
					nCnt = m_aEventSinkHelpers.Count;
					for (nIndex = 0; nIndex < nCnt; nIndex++)
					{
						IIDanReEvents_SinkHelper oSink = (IIDanReEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
						// This uses the same search as remove_OnProgress but matches only
						// m_OnCompleteDelegate.
						if ((null != oSink.m_OnCompleteDelegate) && (oSink.m_OnCompleteDelegate.Equals(pDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(nIndex);
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							if (nCnt <= 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		public void add_OnError(IIDanReEvents_OnErrorEventHandler pDelegate)
		{
			IIDanReEvents_SinkHelper oSink;
			int dwCookie;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				oSink = new IIDanReEvents_SinkHelper();
				m_ConnectionPoint.Advise(oSink, out dwCookie);
				oSink.m_dwCookie = dwCookie;
				oSink.m_OnErrorDelegate = pDelegate;
				m_aEventSinkHelpers.Add(oSink);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		public void remove_OnError(IIDanReEvents_OnErrorEventHandler pDelegate)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null != m_aEventSinkHelpers)
				{
					int nIndex, nCnt;
					nCnt = m_aEventSinkHelpers.Count;
					for (nIndex = 0; nIndex < nCnt; nIndex++)
					{
						IIDanReEvents_SinkHelper oSink = (IIDanReEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
						// This uses the same search again, matching only m_OnErrorDelegate, and it
						// releases the connection point once the last sink of any kind is gone.
						if ((null != oSink.m_OnErrorDelegate) && (oSink.m_OnErrorDelegate.Equals(pDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(nIndex);
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							if (nCnt <= 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
			// Guid(byte[]) needs exactly 16 bytes. The resulting ID selects which of the
			// container's connection points Init asks for.
			System.Guid tmpGuid = new System.Guid(new byte[]{
126,
139,
178,
137,
48,
120,
64,
71,
166,
15,
74,
238,
9,
127,
221,
165
});
			// If FindConnectionPoint throws, neither field is set, so the next add_ retries Init.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
			m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pConnectionPoint));
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		public IIDanReEvents_EventProvider(System.Object RCW)
		{
			// The cast throws InvalidCastException when the object lacks
			// IConnectionPointContainer, and no connection point is looked up here.
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(RCW));
		}
		public void Dispose()
		{
			typeof(System.Object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink per live subscription. Whether it is null is how the remove_ methods tell
		/// whether anything is connected.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}
}
