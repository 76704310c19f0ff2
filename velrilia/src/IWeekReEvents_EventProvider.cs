using System;
using System.Runtime.InteropServices;

namespace velrilia
{
	/// <summary>
	/// Provides the events of the 'IWeekReEvents' source interface.
	/// </summary>
	internal sealed partial class IWeekReEvents_EventProvider : 
		IWeekReEvents_Event, 
		IDisposable
	{
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One sink helper per added delegate, each with its own cookie. It is null before the
		/// first add and after the last remove, and remove then does nothing.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		#region EventProvider Implementation
		/// <summary>
		/// Finds the connection point for IWeekReEvents.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
			Guid IID_IWeekReEvents = new Guid(0x7e72d50c, 0x4a87, 0x4b26, 0xa5, 0x53, 0x64, 0x38, 0xfd, 0x9d, 0xee, 0x1c);
			// A failure HRESULT surfaces as an exception, so a source without this connection
			// point fails on the first add.
			m_ConnectionPointContainer.FindConnectionPoint(ref IID_IWeekReEvents, out pConnectionPoint);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pConnectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Connects the specified delegate to the OnProgress event
		/// of the source object.
		/// </summary>
		public void add_OnProgress(IWeekReEvents_OnProgressEventHandler d)
		{
			// The list and the connection point change together, so add and remove share one lock.
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				// Each delegate gets its own sink and its own Advise call, so removing one handler
				// never detaches another.
				IWeekReEvents_SinkHelper eventSinkHelper = new IWeekReEvents_SinkHelper();
				int cookie = 0;
				// If Advise throws, the helper is never listed, so remove has nothing stale to
				// unadvise.
				m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
				eventSinkHelper.m_dwCookie = cookie;
				eventSinkHelper.m_OnProgressDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Disconnects the specified delegate from the OnProgress event
		/// of the source object.
		/// </summary>
		public void remove_OnProgress(IWeekReEvents_OnProgressEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						IWeekReEvents_SinkHelper eventSinkHelper = (IWeekReEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Only the first helper whose delegate equals d is removed; a handler
						// added twice needs two removes.
						if (eventSinkHelper.m_OnProgressDelegate != null && eventSinkHelper.m_OnProgressDelegate.Equals(d))
						{
							// We need to remove the helper from the m_aEventSinkHelpers 
							// array in all cases.
							m_aEventSinkHelpers.RemoveAt(index);

							// Unadvise
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

							// count is the size before RemoveAt, so 1 means the list is now empty.
							if (count == 1)
							{
								// There are no more event sink helpers.

								// Now release the connection point.
								// It is recreated the next time it is needed.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Nulling it makes the next add run Init and look up the
								// connection point again.
								m_ConnectionPoint = null;

								m_aEventSinkHelpers = null;
							}

							// Required: after RemoveAt the list is shorter than count, so looping
							// on could index past its end.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Connects the specified delegate to the OnComplete event
		/// of the source object.
		/// </summary>
		public void add_OnComplete(IWeekReEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				IWeekReEvents_SinkHelper eventSinkHelper = new IWeekReEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
				eventSinkHelper.m_dwCookie = cookie;
				eventSinkHelper.m_OnCompleteDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Disconnects the specified delegate from the OnComplete event
		/// of the source object.
		/// </summary>
		public void remove_OnComplete(IWeekReEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						IWeekReEvents_SinkHelper eventSinkHelper = (IWeekReEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (eventSinkHelper.m_OnCompleteDelegate != null && eventSinkHelper.m_OnCompleteDelegate.Equals(d))
						{
							// We need to remove the helper from the m_aEventSinkHelpers 
							// array in all cases.
							m_aEventSinkHelpers.RemoveAt(index);

							// Unadvise
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

							if (count == 1)
							{
								// There are no more event sink helpers.

								// Now release the connection point.
								// It is recreated the next time it is needed.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;

								m_aEventSinkHelpers = null;
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Connects the specified delegate to the OnError event
		/// of the source object.
		/// </summary>
		public void add_OnError(IWeekReEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				IWeekReEvents_SinkHelper eventSinkHelper = new IWeekReEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
				eventSinkHelper.m_dwCookie = cookie;
				eventSinkHelper.m_OnErrorDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Disconnects the specified delegate from the OnError event
		/// of the source object.
		/// </summary>
		public void remove_OnError(IWeekReEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						IWeekReEvents_SinkHelper eventSinkHelper = (IWeekReEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (eventSinkHelper.m_OnErrorDelegate != null && eventSinkHelper.m_OnErrorDelegate.Equals(d))
						{
							// We need to remove the helper from the m_aEventSinkHelpers 
							// array in all cases.
							m_aEventSinkHelpers.RemoveAt(index);

							// Unadvise
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

							if (count == 1)
							{
								// There are no more event sink helpers.

								// Now release the connection point.
								// It is recreated the next time it is needed.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;

								m_aEventSinkHelpers = null;
							}

							break;
						}
					}
				}
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of IWeekReEvents_EventProvider.
		/// </summary>
		/// <param name="source">Object to connect to.</param>
		public IWeekReEvents_EventProvider (object source) 
		{
			// Throws InvalidCastException if source is not a connection point container. No
			// connection point is looked up until the first add.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)source;
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disconnects every sink and releases the connection point.
		/// </summary>
		public void Dispose()
		{
			EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
