/*
 * Connects .NET handlers to a COM object's outgoing event interface through the connection-point
 * protocol. The constructor only stores the object as an IConnectionPointContainer, and the first
 * add_ call runs Init to look up the connection point and create the sink list. Each add_ call
 * creates a new IIBuReClassEvents_SinkHelper that holds just that one delegate, advises it, and
 * keeps it with its cookie. Each remove_ call unadvises the first sink whose delegate for that
 * event equals the handler. When the last sink goes, it releases the connection point, so a later
 * add_ starts again from Init. All add and remove work runs under a monitor on this instance.
 */
namespace velrilia
{
	
	/// <summary />
	internal sealed class IIBuReClassEvents_EventProvider : global::velrilia.IIBuReClassEvents_Event, global::System.IDisposable
	{
		/// <summary>
		/// Holds one sink per successful add_ call across all three events, in the order they were
		/// added. It is null until Init runs and is set back to null when the last sink is removed,
		/// which turns every later remove_ into a no-op.
		/// </summary>
		private global::System.Collections.ArrayList m_aEventSinkHelpers;

		private void Init()
		{
			global::System.Runtime.InteropServices.ComTypes.IConnectionPoint cp0 = null;
			// This is the ID of the outgoing interface whose connection point is requested.
			// FindConnectionPoint throws if the container has none for it, and then both fields
			// stay null, so the next add_ tries Init again.
			global::System.Guid connectionPointIid = new global::System.Guid("2EEEB429-D21D-43D4-985A-11462A7AF050");
			m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointIid, out cp0);
			m_ConnectionPoint = (global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)cp0;

			m_aEventSinkHelpers = new global::System.Collections.ArrayList();
		}

		/// <summary>
		/// Adds or removes a delegate to receive OnProgress events from the source.
		/// </summary>
		public void add_OnProgress(global::velrilia.IIBuReClassEvents_OnProgressEventHandler handler)
		{
			// lockTaken lets the finally block exit the monitor only if Enter really acquired it,
			// so an exception from Init or Advise never leaves the instance locked.
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				// The connection point is found lazily on the first subscription, or again after
				// the last sink was removed and the connection point released.
				if ((m_ConnectionPoint == null))
				{
					Init();
				}
				// Every call gets its own sink and its own Advise, so adding the same handler
				// twice makes two connections and needs two remove_OnProgress calls.
				global::velrilia.IIBuReClassEvents_SinkHelper helper = new global::velrilia.IIBuReClassEvents_SinkHelper();
				int cookie = 0;
				// Advise returns the cookie that Unadvise needs later. If Advise throws, the sink
				// is never stored in the list.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnProgressDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
                    System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary />
		public void remove_OnProgress(global::velrilia.IIBuReClassEvents_OnProgressEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				// Null means nothing was added yet or the last sink was already removed, so
				// removing an unknown handler does nothing.
				if ((m_aEventSinkHelpers != null))
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.IIBuReClassEvents_SinkHelper helper = default(global::velrilia.IIBuReClassEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.IIBuReClassEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						// Only sinks made by add_OnProgress have this delegate set, so sinks for
						// the other two events are skipped. Equals compares the delegates' targets
						// and methods.
						if ((((helper.m_OnProgressDelegate != null) 
									&& (helper.m_OnProgressDelegate.Equals(handler) == true)) == true))
						{
							// Changing the list inside the loop causes no trouble because the loop
							// breaks right after, which also means only the first matching sink is
							// removed.
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count was read before RemoveAt, so count <= 1 means the list is now
							// empty. For example, with one sink, count is 1: it is unadvised, the
							// connection point is released, and both fields are reset.
							if ((count <= 1))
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
		/// Adds or removes a delegate to receive OnComplete events from the source.
		/// </summary>
		public void add_OnComplete(global::velrilia.IIBuReClassEvents_OnCompleteEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_ConnectionPoint == null))
				{
					Init();
				}
				global::velrilia.IIBuReClassEvents_SinkHelper helper = new global::velrilia.IIBuReClassEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnCompleteDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
                    System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary />
		public void remove_OnComplete(global::velrilia.IIBuReClassEvents_OnCompleteEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_aEventSinkHelpers != null))
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.IIBuReClassEvents_SinkHelper helper = default(global::velrilia.IIBuReClassEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.IIBuReClassEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						if ((((helper.m_OnCompleteDelegate != null) 
									&& (helper.m_OnCompleteDelegate.Equals(handler) == true)) == true))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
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
		/// Adds or removes a delegate to receive OnError events from the source.
		/// </summary>
		public void add_OnError(global::velrilia.IIBuReClassEvents_OnErrorEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_ConnectionPoint == null))
				{
					Init();
				}
				global::velrilia.IIBuReClassEvents_SinkHelper helper = new global::velrilia.IIBuReClassEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnErrorDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
                    System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary />
		public void remove_OnError(global::velrilia.IIBuReClassEvents_OnErrorEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
                System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_aEventSinkHelpers != null))
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.IIBuReClassEvents_SinkHelper helper = default(global::velrilia.IIBuReClassEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.IIBuReClassEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						if ((((helper.m_OnErrorDelegate != null) 
									&& (helper.m_OnErrorDelegate.Equals(handler) == true)) == true))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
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

		/// <summary />
		public IIBuReClassEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException if the object is not an
			// IConnectionPointContainer. No connection point is requested until the first add_.
			m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
		}

		private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary />
		public void Dispose()
		{
			// Both fields are passed by reference, so EventProviderHelper.Release can change the
			// provider's own fields rather than copies of them.
			EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
			System.GC.SuppressFinalize(this);
		}
	}
}
