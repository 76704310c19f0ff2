using System;
using System.Runtime.InteropServices;

namespace velrilia
{
	/// <summary>
	/// Provides the events of the 'ITHotKeyEvents' source interface.
	/// </summary>
	internal sealed partial class ITHotKeyEvents_EventProvider : 
		ITHotKeyEvents_Event, 
		IDisposable
	{
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null until the first add and after the last helper is removed; every add calls Init
		/// while it is null.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		#region EventProvider Implementation
		/// <summary>
		/// Finds the connection point for ITHotKeyEvents.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
			Guid IID_ITHotKeyEvents = new Guid(0xbbede6ea, 0xad7f, 0x4d28, 0xac, 0xe3, 0x09, 0x31, 0x57, 0xed, 0x70, 0x9c);
			// Throws if the source has no connection point for this interface ID, since the
			// failure HRESULT becomes an exception.
			m_ConnectionPointContainer.FindConnectionPoint(ref IID_ITHotKeyEvents, out pConnectionPoint);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pConnectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Connects the specified delegate to the OnProgress event
		/// of the source object.
		/// </summary>
		public void add_OnProgress(ITHotKeyEvents_OnProgressEventHandler d)
		{
			// Guards the list and connection point together against concurrent add and remove.
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				// One sink per delegate: each Advise returns its own cookie, so handlers detach
				// independently.
				ITHotKeyEvents_SinkHelper eventSinkHelper = new ITHotKeyEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
				// Unadvise takes only this cookie; without it the sink could not be detached
				// later.
				eventSinkHelper.m_dwCookie = cookie;
				eventSinkHelper.m_OnProgressDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Disconnects the specified delegate from the OnProgress event
		/// of the source object.
		/// </summary>
		public void remove_OnProgress(ITHotKeyEvents_OnProgressEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITHotKeyEvents_SinkHelper eventSinkHelper = (ITHotKeyEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Helpers added for other events hold null here and are skipped. Removing
						// a delegate never added does nothing.
						if (eventSinkHelper.m_OnProgressDelegate != null && eventSinkHelper.m_OnProgressDelegate.Equals(d))
						{
							// We need to remove the helper from the m_aEventSinkHelpers 
							// array in all cases.
							m_aEventSinkHelpers.RemoveAt(index);

							// Unadvise
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

							// The count taken before RemoveAt was 1, so no helpers remain.
							if (count == 1)
							{
								// There are no more event sink helpers.

								// Now release the connection point.
								// It is recreated the next time it is needed.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;

								// Both fields go null together, so the next add's Init builds a
								// fresh list with the new connection point.
								m_aEventSinkHelpers = null;
							}

							// Stops the loop after one removal; the cached count no longer matches
							// the shrunken list.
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
		public void add_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				ITHotKeyEvents_SinkHelper eventSinkHelper = new ITHotKeyEvents_SinkHelper();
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
		public void remove_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITHotKeyEvents_SinkHelper eventSinkHelper = (ITHotKeyEvents_SinkHelper)m_aEventSinkHelpers[index];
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
		public void add_OnError(ITHotKeyEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				ITHotKeyEvents_SinkHelper eventSinkHelper = new ITHotKeyEvents_SinkHelper();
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
		public void remove_OnError(ITHotKeyEvents_OnErrorEventHandler d)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						ITHotKeyEvents_SinkHelper eventSinkHelper = (ITHotKeyEvents_SinkHelper)m_aEventSinkHelpers[index];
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
		/// Initializes a new instance of ITHotKeyEvents_EventProvider.
		/// </summary>
		/// <param name="source">Object to connect to.</param>
		public ITHotKeyEvents_EventProvider (object source) 
		{
			// Throws if source does not implement IConnectionPointContainer. Advising is deferred
			// to the first add.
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
