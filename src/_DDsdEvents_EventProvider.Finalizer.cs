namespace DSDLib
{
	/// <summary>
	/// The event provider's finalizer, the cleanup that Dispose runs: without it the device would
	/// go on calling every handler still added, and the connection point would never be released.
	/// </summary>
	internal sealed partial class _DDsdEvents_EventProvider
	{
		/// <summary>
		/// Takes the same lock as the adds and removes, so the sink list cannot change while each
		/// sink is unadvised by its cookie. A finalizer must not throw, so failures are swallowed.
		/// </summary>
		~_DDsdEvents_EventProvider()
		{
			global::System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						global::DSDLib._DDsdEvents_SinkHelper sinkHelper = (global::DSDLib._DDsdEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			catch (global::System.Exception)
			{
			}
			finally
			{
				global::System.Threading.Monitor.Exit(this);
			}
		}
	}
}
