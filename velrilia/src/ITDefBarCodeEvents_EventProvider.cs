/*
 * Lets .NET code add and remove handlers for a COM object's OnProgress, OnComplete and OnError
 * events through its connection point. The constructor stores the object as an
 * IConnectionPointContainer, and the first add calls Init to find the connection point and create
 * the sink list. Each add advises a new ITDefBarCodeEvents_SinkHelper carrying one handler. Each
 * remove unadvises the first sink whose matching delegate equals the handler. After the last sink
 * goes, the connection point is released and the fields reset to null; every accessor runs under a
 * lock on this instance.
 */
namespace velrilia
{

	internal sealed class ITDefBarCodeEvents_EventProvider : ITDefBarCodeEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Init runs only while m_ConnectionPoint is null, so it happens on the first add and again
		/// after the last remove has torn the connection down.
		/// </summary>
		public void add_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler pDelegate)
		{
			ITDefBarCodeEvents_SinkHelper oSink;
			int dwCookie;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				oSink = new ITDefBarCodeEvents_SinkHelper();
				// The cookie from Advise is kept on the sink because Unadvise needs it to
				// disconnect exactly this sink.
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
		/// <summary>
		/// Finds the first sink whose OnProgress delegate equals the handler; with no sinks or no
		/// match, nothing changes.
		/// </summary>
		public void remove_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler pDelegate)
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
						ITDefBarCodeEvents_SinkHelper oSink = (ITDefBarCodeEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
						if ((null != oSink.m_OnProgressDelegate) && (oSink.m_OnProgressDelegate.Equals(pDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(nIndex);
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// nCnt is the count before RemoveAt, so a value of 1 means the list
							// just became empty. The code then releases the COM connection point
							// and resets both fields, so a later add reconnects.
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
		/// <summary>
		/// Same as add_OnProgress, except the handler becomes the sink's OnComplete delegate.
		/// </summary>
		public void add_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler pDelegate)
		{
			ITDefBarCodeEvents_SinkHelper oSink;
			int dwCookie;
			bool lockTaken = false;

			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				oSink = new ITDefBarCodeEvents_SinkHelper();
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
		/// <summary>
		/// Same search and teardown as remove_OnProgress, matched on OnComplete delegates.
		/// </summary>
		public void remove_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler pDelegate)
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
						ITDefBarCodeEvents_SinkHelper oSink = (ITDefBarCodeEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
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
		/// <summary>
		/// Same as add_OnProgress, except the handler becomes the sink's OnError delegate.
		/// </summary>
		public void add_OnError(ITDefBarCodeEvents_OnErrorEventHandler pDelegate)
		{
			ITDefBarCodeEvents_SinkHelper oSink;
			int dwCookie;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (null == m_ConnectionPoint)
				{
					Init();
				}
				oSink = new ITDefBarCodeEvents_SinkHelper();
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
		/// <summary>
		/// Same search and teardown as remove_OnProgress, matched on OnError delegates.
		/// </summary>
		public void remove_OnError(ITDefBarCodeEvents_OnErrorEventHandler pDelegate)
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
						ITDefBarCodeEvents_SinkHelper oSink = (ITDefBarCodeEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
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
		/// <summary>
		/// Needs the container from the constructor. Looks up the connection point for the source
		/// interface whose GUID is built below, then starts an empty sink list.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
			System.Guid tmpGuid = new System.Guid(new byte[]{
40,
84,
104,
112,
67,
81,
93,
74,
149,
95,
82,
138,
74,
58,
233,
44
});
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
			m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pConnectionPoint));
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		/// <summary>
		/// Stores the object as a connection point container; the cast throws if it is not one, and
		/// no connection is made yet.
		/// </summary>
		public ITDefBarCodeEvents_EventProvider(System.Object RCW)
		{
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(RCW));
		}
		public void Dispose()
		{
			typeof(System.Object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink per added handler; it is null until the first add and again after the
		/// last remove.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}
}
