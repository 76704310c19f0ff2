/*
 * Bridges COM connection-point events from an ITDiscountEvents source to .NET delegates. The first
 * add_ call of any kind finds the connection point through the container given to the constructor.
 * Each add_ then creates a new ITDiscountEvents_SinkHelper holding just that one delegate, advises
 * it and keeps it in m_aEventSinkHelpers. Each remove_ finds the first helper whose delegate of
 * that kind equals the handler and unadvises it by its cookie. When the last helper goes, the
 * connection point is released. All three event kinds share one connection point and one list, and
 * every add and remove runs under a lock on this.
 */
namespace velrilia
{
	/// <summary />
	internal sealed class ITDiscountEvents_EventProvider : global::velrilia.ITDiscountEvents_Event, global::System.IDisposable
	{
		/// <summary>
		/// One helper per attached handler, in subscription order. It is null until the first add
		/// and again after the last remove.
		/// </summary>
		private global::System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Called only under the lock and only while m_ConnectionPoint is null. If
		/// FindConnectionPoint throws, m_ConnectionPoint stays null and the next add tries again.
		/// </summary>
		private void Init()
		{
			global::System.Runtime.InteropServices.ComTypes.IConnectionPoint cp0 = null;
			// IID of the outgoing interface whose connection point is requested from the
			// container.
			global::System.Guid connectionPointIid = new global::System.Guid("194019BC-0C70-4CED-BA4E-C4F874E9958C");
			m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointIid, out cp0);
			m_ConnectionPoint = (global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)cp0;

			// Created together with the connection point, so the two are non-null together while
			// any handler is attached.
			m_aEventSinkHelpers = new global::System.Collections.ArrayList();
		}

		/// <summary>
		/// Adds or removes a delegate to receive OnProgress events from the source.
		/// </summary>
		public void add_OnProgress(global::velrilia.ITDiscountEvents_OnProgressEventHandler handler)
		{
            // lockTaken tells the finally block whether Monitor.Enter actually took the lock, so
            // Exit runs only for a lock this call holds.
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Lazy setup runs on the first subscription of any kind, and again on the first
                // subscription after the last removal.
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                // Each handler gets its own helper and its own Advise cookie. Adding the same
                // delegate twice therefore creates two helpers, and it fires twice per event.
                global::velrilia.ITDiscountEvents_SinkHelper helper = new global::velrilia.ITDiscountEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the helper is never added to the list, so there is nothing to
                // undo.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only the OnProgress slot is filled, so this helper passes on OnProgress and
                // drops OnComplete and OnError calls.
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
		public void remove_OnProgress(global::velrilia.ITDiscountEvents_OnProgressEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				// A null list means nothing is subscribed, so the call does nothing. A handler
				// with no match also changes nothing.
				if ((m_aEventSinkHelpers != null))
				{
					// This is the size before any removal. The loop breaks right after RemoveAt,
					// so the old bound is never used with shifted indices.
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.ITDiscountEvents_SinkHelper helper = default(global::velrilia.ITDiscountEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.ITDiscountEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						// Delegate equality compares target and method, so a separately built
						// delegate for the same method and instance still matches. Helpers made
						// for other event kinds have null here and are skipped.
						if ((((helper.m_OnProgressDelegate != null) 
									&& (helper.m_OnProgressDelegate.Equals(handler) == true)) == true))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Uses the cookie that Advise returned, so the source stops calling
							// this helper.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count is the size before removal, so count <= 1 means the list is
							// now empty. Example: one OnProgress and one OnError helper give count
							// 2, and removing either keeps the connection point. The later removal
							// of the other one sees count 1 and releases it.
							if ((count <= 1))
							{
								// Drops the COM reference to the connection point. Clearing both
								// fields lets the next add run Init again.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Only the first matching helper is removed per call, so a delegate
							// added twice needs two removals.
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
		public void add_OnComplete(global::velrilia.ITDiscountEvents_OnCompleteEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_ConnectionPoint == null))
				{
					Init();
				}
				global::velrilia.ITDiscountEvents_SinkHelper helper = new global::velrilia.ITDiscountEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Same lazy setup and per-handler helper as add_OnProgress, but only the
				// OnComplete slot is set.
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
		public void remove_OnComplete(global::velrilia.ITDiscountEvents_OnCompleteEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_aEventSinkHelpers != null))
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.ITDiscountEvents_SinkHelper helper = default(global::velrilia.ITDiscountEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.ITDiscountEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						// Only helpers created by add_OnComplete match, because the others leave
						// m_OnCompleteDelegate null.
						if ((((helper.m_OnCompleteDelegate != null) 
									&& (helper.m_OnCompleteDelegate.Equals(handler) == true)) == true))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count covers helpers of every kind. The connection point is torn
							// down only when this was the last helper overall, not just the last
							// OnComplete one.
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
		public void add_OnError(global::velrilia.ITDiscountEvents_OnErrorEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_ConnectionPoint == null))
				{
					Init();
				}
				global::velrilia.ITDiscountEvents_SinkHelper helper = new global::velrilia.ITDiscountEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// OnError subscriptions share the same list and connection point as the other two
				// kinds.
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
		public void remove_OnError(global::velrilia.ITDiscountEvents_OnErrorEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_aEventSinkHelpers != null))
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					global::velrilia.ITDiscountEvents_SinkHelper helper = default(global::velrilia.ITDiscountEvents_SinkHelper);
					for (; (index < count); index = (index + 1))
					{
						helper = ((global::velrilia.ITDiscountEvents_SinkHelper)(m_aEventSinkHelpers[index]));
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
		public ITDiscountEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException if the object does not implement
			// IConnectionPointContainer. No connection point is looked up until the first add.
			m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
		}

		private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary />
		public void Dispose()
		{
			// Passes both fields by reference, so EventProviderHelper.Release works on this
			// instance's own fields and can assign them.
			EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
			System.GC.SuppressFinalize(this);
		}
	}
}
