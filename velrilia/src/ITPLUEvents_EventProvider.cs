using System;
using System.Runtime.InteropServices;

namespace velrilia
{
	/// <summary>
	/// Provides the events of the 'ITPLUEvents' source interface.
	/// </summary>
	internal sealed partial class ITPLUEvents_EventProvider : 
		ITPLUEvents_Event, 
		IDisposable
	{
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per added delegate. It is null before any add and after the last
		/// remove, where remove returns without work.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		#region EventProvider Implementation
		/// <summary>
		/// Finds the connection point for ITPLUEvents.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
			Guid IID_ITPLUEvents = new Guid(0x66531f59, 0x9117, 0x48f5, 0xa9, 0xa0, 0x2d, 0x1c, 0x56, 0xa6, 0xe6, 0x0c);
			// The interop call throws on a failure HRESULT, so a missing connection point shows up
			// on the first add.
			m_ConnectionPointContainer.FindConnectionPoint(ref IID_ITPLUEvents, out pConnectionPoint);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pConnectionPoint;
			// A new connection point always starts with an empty list, so no cookie from a
			// released one is kept.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Connects the specified delegate to the OnProgress event
		/// of the source object.
		/// </summary>
		public void add_OnProgress(ITPLUEvents_OnProgressEventHandler d)
		{
			// Add and remove both touch the list and the connection point, so they run under one
			// lock.
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				// A separate sink per delegate keeps each registration removable on its own.
				ITPLUEvents_SinkHelper eventSinkHelper = new ITPLUEvents_SinkHelper();
				int cookie = 0;
				// If Advise throws, nothing is added to the list.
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
		public void remove_OnProgress(ITPLUEvents_OnProgressEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITPLUEvents_SinkHelper eventSinkHelper = (ITPLUEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Matches by delegate equality and removes only the first match;
						// duplicates need one remove each.
						if (eventSinkHelper.m_OnProgressDelegate != null && eventSinkHelper.m_OnProgressDelegate.Equals(d))
						{
							// We need to remove the helper from the m_aEventSinkHelpers 
							// array in all cases.
							m_aEventSinkHelpers.RemoveAt(index);

							// Unadvise
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

							// count holds the size before RemoveAt; 1 means that helper was the
							// last.
							if (count == 1)
							{
								// There are no more event sink helpers.

								// Now release the connection point.
								// It is recreated the next time it is needed.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Nulling it makes the next add call Init to find the connection
								// point again.
								m_ConnectionPoint = null;

								m_aEventSinkHelpers = null;
							}

							// Required: RemoveAt shifted later items down, so continuing with the
							// old count would read past the end.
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
		public void add_OnComplete(ITPLUEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				ITPLUEvents_SinkHelper eventSinkHelper = new ITPLUEvents_SinkHelper();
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
		public void remove_OnComplete(ITPLUEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITPLUEvents_SinkHelper eventSinkHelper = (ITPLUEvents_SinkHelper)m_aEventSinkHelpers[index];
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
		public void add_OnError(ITPLUEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				ITPLUEvents_SinkHelper eventSinkHelper = new ITPLUEvents_SinkHelper();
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
		public void remove_OnError(ITPLUEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITPLUEvents_SinkHelper eventSinkHelper = (ITPLUEvents_SinkHelper)m_aEventSinkHelpers[index];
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
		/// Initializes a new instance of ITPLUEvents_EventProvider.
		/// </summary>
		/// <param name="source">Object to connect to.</param>
		public ITPLUEvents_EventProvider (object source) 
		{
			// Throws if source is not a connection point container. The connection point is found
			// lazily on the first add.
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
