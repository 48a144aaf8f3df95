/*
 * Wraps a COM scanner control for .NET: DsdClass and the Dsd interface expose the control's
 * methods as dispatch calls, and the control's three events come back through a COM connection
 * point. When code adds a handler to one of those events, the runtime creates a
 * _DDsdEvents_EventProvider for the control. On first use the provider finds the control's
 * connection point for _DDsdEvents, then creates and advises one _DDsdEvents_SinkHelper per
 * handler and keeps the sinks in a list. The control calls each advised sink, and the sink hands
 * the arguments to its delegate. Removing a handler unadvises its sink, and removing the last one
 * releases the connection point so the next add starts over.
 */
namespace DSDLib
{

	/// <summary>
	/// COM-callable object that the control calls back through _DDsdEvents. ClassInterfaceType.None
	/// keeps COM from seeing a generated class interface, so the control reaches it only through
	/// the implemented event interface. The provider's add accessors set exactly one of the three
	/// delegate fields on each sink, so a sink answers one event and ignores the other two.
	/// </summary>
	[global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Int16)global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _DDsdEvents_SinkHelper : global::DSDLib._DDsdEvents
	{
		/// <summary>
		/// Handler for EndOfImage. The provider writes this field directly after Advise and
		/// compares it during remove, which is why it is a public field and not a property.
		/// </summary>
		public global::DSDLib._DDsdEvents_EndOfImageEventHandler m_EndOfImageDelegate;

		public global::DSDLib._DDsdEvents_StatusEventEventHandler m_StatusEventDelegate;

		public global::DSDLib._DDsdEvents_MCStatusEventEventHandler m_MCStatusEventDelegate;

		/// <summary>
		/// Cookie that IConnectionPoint.Advise returns through an out argument. Unadvise needs it
		/// to detach this sink, so it must stay as Advise set it for as long as the sink is in the
		/// provider's list.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Called by the control for every advised sink, including sinks that were created for
		/// StatusEvent or MCStatusEvent handlers. On those sinks this delegate is null and the call
		/// returns at once, so only the sink made for an EndOfImage handler passes scanStatus on.
		/// </summary>
		public void EndOfImage(int scanStatus)
		{
			// Reading the field once means the null test and the invoke use the same delegate,
			// even if the field is written in between.
			global::DSDLib._DDsdEvents_EndOfImageEventHandler handler = this.m_EndOfImageDelegate;
			// A null delegate is also what a callback sees if it arrives after Advise but before
			// the add accessor has stored the handler, so that early call is dropped and does not
			// throw.
			if (handler == null)
			{
				return;
			}
			handler.Invoke(scanStatus);
		}

		/// <summary>
		/// Same pattern as EndOfImage. It acts only on sinks whose StatusEvent delegate was set,
		/// and it forwards scannerStatus unchanged.
		/// </summary>
		public void StatusEvent(int scannerStatus)
		{
			global::DSDLib._DDsdEvents_StatusEventEventHandler handler = this.m_StatusEventDelegate;
			if (handler == null)
			{
				return;
			}
			handler.Invoke(scannerStatus);
		}

		/// <summary>
		/// Same pattern for the two-argument event. The string arrives as a BSTR that the interop
		/// layer has already turned into a .NET string before this method runs.
		/// </summary>
		public void MCStatusEvent(int lEventParam, string cEventParamStr)
		{
			global::DSDLib._DDsdEvents_MCStatusEventEventHandler handler = this.m_MCStatusEventDelegate;
			if (handler == null)
			{
				return;
			}
			handler.Invoke(lEventParam, cEventParamStr);
		}

		/// <summary>
		/// Internal, so only this assembly's provider builds sinks. The cookie starts at zero and
		/// all three delegates at null until the add accessor fills in one of them.
		/// </summary>
		internal _DDsdEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_EndOfImageDelegate = null;
			this.m_StatusEventDelegate = null;
			this.m_MCStatusEventDelegate = null;
		}
	}

	internal sealed partial class _DDsdEvents_EventProvider : global::System.IDisposable, global::DSDLib._DDsdEvents_Event
	{
		/// <summary>
		/// The control object, cast in the constructor. It is used only by Init to find the
		/// connection point.
		/// </summary>
		private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// One sink per added handler, kept in subscription order. Init creates this list, and the
		/// field is null both before the first add and again after the last handler is removed.
		/// Remove scans this list to find the sink to unadvise.
		/// </summary>
		private global::System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null until the first add and again after the last remove. The add accessors test this
		/// field, not the list, to decide whether Init must run.
		/// </summary>
		private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			// Connection-point lookup runs lazily on the first handler added, so a provider with
			// no subscribers never touches the container's connection points.
			// Event interface IID passed to FindConnectionPoint: the Guid on _DDsdEvents, the
			// source interface whose connection point the container holds.
			global::System.Guid iid = typeof(global::DSDLib._DDsdEvents).GUID;
			// FindConnectionPoint writes the result straight into the field. If the control has no
			// connection point for this IID, the call fails before the list below is created.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out this.m_ConnectionPoint);
			// A new, empty list replaces whatever was there. Init runs only while
			// m_ConnectionPoint is null, and the remove path nulls both fields together, so no
			// live sinks are lost here.
			this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
		}

		/// <summary>
		/// Subscribing or unsubscribing on the control's EndOfImage lands in these accessors.
		/// StatusEvent and MCStatusEvent repeat the same code with their own delegate field.
		/// </summary>
		public event global::DSDLib._DDsdEvents_EndOfImageEventHandler EndOfImage
		{
			add
			{
				// Every add and remove on all three events locks this provider instance. Init, the
				// list and the connection point are therefore changed by one thread at a time, and
				// the count-based release in remove sees a stable list.
				global::System.Threading.Monitor.Enter(this);
				try
				{
					// Lazy setup happens here. After the last handler has been removed, both
					// fields are null again, so the next add repeats Init.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					// A separate sink and a separate Advise are created for every handler. Adding
					// the same delegate twice gives two sinks, and the control calls the handler
					// twice per event.
					global::DSDLib._DDsdEvents_SinkHelper sinkHelper = new global::DSDLib._DDsdEvents_SinkHelper();
					// Advise happens before the delegate is stored. If Advise throws, the sink is
					// never added to the list and no handler is recorded.
					this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
					sinkHelper.m_EndOfImageDelegate = value;
					// The sink joins the list only after Advise has succeeded, so every listed
					// sink has a valid cookie for Unadvise.
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
			// Finds the first sink whose EndOfImage delegate equals the given handler, unadvises
			// it and drops it from the list. A handler that was never added, or a call made before
			// any add, leaves everything as it is.
			remove
			{
				global::System.Threading.Monitor.Enter(this);
				try
				{
					// A null list means nothing is subscribed, either because no add has happened
					// yet or because the last handler was already removed.
					if (this.m_aEventSinkHelpers != null)
					{
						// Count is read before any removal, so it is the size including the sink
						// about to go. The release test below relies on that.
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						if (0 < count)
						{
							do
							{
								global::DSDLib._DDsdEvents_SinkHelper sinkHelper = (global::DSDLib._DDsdEvents_SinkHelper)this.m_aEventSinkHelpers[index];
								// Sinks made for the other two events have a null EndOfImage
								// delegate and are skipped. Delegate.Equals matches on target and
								// method, so the caller must pass an equal delegate.
								if (sinkHelper.m_EndOfImageDelegate != null && sinkHelper.m_EndOfImageDelegate.Equals(value))
								{
									// The sink leaves the list before Unadvise. If Unadvise
									// throws, the sink is already gone from the list while the
									// control may still hold it.
									this.m_aEventSinkHelpers.RemoveAt(index);
									this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// Example: the list holds sink A for an EndOfImage handler and
									// sink B for a StatusEvent handler. Removing A's handler sees
									// count 2, so the connection point is kept. Later, removing
									// B's handler sees count 1 and releases the connection point,
									// and both fields become null.
									if (count <= 1)
									{
										// ReleaseComObject drops the runtime's reference to the
										// connection point here rather than waiting for garbage
										// collection.
										global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									// Stops after the first match, so one remove undoes one add
									// even when the same delegate was added more than once.
									break;
								}
								index++;
							}
							while (index < count);
						}
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// StatusEvent subscriptions follow the EndOfImage accessors line for line, but they set
		/// and compare m_StatusEventDelegate instead. The same lock, lazy Init and last-handler
		/// release apply.
		/// </summary>
		public event global::DSDLib._DDsdEvents_StatusEventEventHandler StatusEvent
		{
			add
			{
				global::System.Threading.Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					global::DSDLib._DDsdEvents_SinkHelper sinkHelper = new global::DSDLib._DDsdEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
					// The only field this accessor sets. The sink's EndOfImage and MCStatusEvent
					// methods return early on this sink.
					sinkHelper.m_StatusEventDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				global::System.Threading.Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						if (0 < count)
						{
							do
							{
								global::DSDLib._DDsdEvents_SinkHelper sinkHelper = (global::DSDLib._DDsdEvents_SinkHelper)this.m_aEventSinkHelpers[index];
								if (sinkHelper.m_StatusEventDelegate != null && sinkHelper.m_StatusEventDelegate.Equals(value))
								{
									this.m_aEventSinkHelpers.RemoveAt(index);
									this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if (count <= 1)
									{
										global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								index++;
							}
							while (index < count);
						}
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// MCStatusEvent subscriptions use the same add and remove logic again, keyed on
		/// m_MCStatusEventDelegate.
		/// </summary>
		public event global::DSDLib._DDsdEvents_MCStatusEventEventHandler MCStatusEvent
		{
			add
			{
				global::System.Threading.Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					global::DSDLib._DDsdEvents_SinkHelper sinkHelper = new global::DSDLib._DDsdEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
					// Storing the handler only in this field keeps the sink silent for the
					// control's EndOfImage and StatusEvent calls.
					sinkHelper.m_MCStatusEventDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				global::System.Threading.Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						if (0 < count)
						{
							do
							{
								global::DSDLib._DDsdEvents_SinkHelper sinkHelper = (global::DSDLib._DDsdEvents_SinkHelper)this.m_aEventSinkHelpers[index];
								if (sinkHelper.m_MCStatusEventDelegate != null && sinkHelper.m_MCStatusEventDelegate.Equals(value))
								{
									this.m_aEventSinkHelpers.RemoveAt(index);
									this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if (count <= 1)
									{
										global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								index++;
							}
							while (index < count);
						}
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Receives the control object. The cast throws InvalidCastException at once if the object
		/// is not a connection point container. No connection point is looked up until a handler is
		/// added.
		/// </summary>
		public _DDsdEvents_EventProvider(object container)
		{
			this.m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		public void Dispose()
		{
			// Finds Finalize on object through reflection and invokes it on this instance, so any
			// finalization the type has runs at Dispose time.
			typeof(object).GetMethod("Finalize", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).Invoke(this, null);
			// SuppressFinalize then stops the garbage collector from running that finalization a
			// second time.
			global::System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Runtime class for the control. ComImport means creating it asks COM for the registered
	/// object with this CLSID, and the flags mark it as a creatable control. ComSourceInterfaces
	/// names _DDsdEvents as its event source, in a list ended by two nulls. Its members have no
	/// bodies; the runtime forwards each call to the COM object.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImportAttribute()]
	[global::System.Runtime.InteropServices.GuidAttribute("F56A37C5-7049-11D0-9A3F-00C095ED7DD4")]
	[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Int16)(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl))]
	[global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("DSDLib._DDsdEvents\0\0")]
	public class DsdClass : global::DSDLib._DDsd, global::DSDLib.Dsd, global::DSDLib._DDsdEvents_Event
	{
		/// <summary>
		/// Opening the scanner is dispatch ID 1. The same ID appears on _DDsd.OpenScanner, and
		/// those IDs, not the member order, are what reach the control. workDir goes across as a
		/// BSTR.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(1)]
		public virtual extern int OpenScanner(int scannertype, int options, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string workDir);

		/// <summary>
		/// The int results of these methods come back exactly as the control returns them; nothing
		/// in this wrapper checks or converts them.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(2)]
		public virtual extern int CloseScanner();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(3)]
		public virtual extern int ActivateSetup(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(4)]
		public virtual extern int GetScannerStatus();

		/// <summary>
		/// BStr return: the interop layer turns the control's BSTR into a .NET string and frees the
		/// native copy.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(5)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetScannerLabel();

		/// <summary>
		/// imageStore is marshalled as a BSTR for the length of the call, and SetImageStore's value
		/// can be read back through GetImageStore, dispatch ID 7.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(6)]
		public virtual extern int SetImageStore([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string imageStore);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(7)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetImageStore();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(8)]
		public virtual extern int GetScannerVersion();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(9)]
		public virtual extern int ActivateScan(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(10)]
		public virtual extern int GetImageStatus();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(11)]
		public virtual extern int GetImageSize();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(12)]
		public virtual extern int GetPixelRange();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(13)]
		public virtual extern int GetImageFormat();

		/// <summary>
		/// The argument is passed on as a plain int. Any range check happens inside the control, if
		/// anywhere.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(14)]
		public virtual extern int SetPixelSize(int pixelsize_um);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(15)]
		public virtual extern int GetPixelSize();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(16)]
		public virtual extern int ActivateSM(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(17)]
		public virtual extern int SetImageFormat(int imageFormat);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(18)]
		public virtual extern int DiscardImage();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(19)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetImageId();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(20)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetImageParms();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(21)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetDeviceSerialNumber();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(22)]
		public virtual extern int ReserveDevice(int options);

		/// <summary>
		/// The highest dispatch ID in this class. The name string is passed as a BSTR, like the
		/// other string arguments.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(23)]
		public virtual extern int SetPatientName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string patientName);

		/// <summary>
		/// The events have no bodies here: the runtime routes them to the event provider named by
		/// _DDsdEvents_Event's ComEventInterfaceAttribute.
		/// </summary>
		public virtual extern event global::DSDLib._DDsdEvents_EndOfImageEventHandler EndOfImage;

		public virtual extern event global::DSDLib._DDsdEvents_StatusEventEventHandler StatusEvent;

		public virtual extern event global::DSDLib._DDsdEvents_MCStatusEventEventHandler MCStatusEvent;
	}

	/// <summary>
	/// Coclass interface, so that callers write new Dsd() and get the control with both its methods
	/// and its events; CoClass tells the compiler which class to create.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImportAttribute()]
	[global::System.Runtime.InteropServices.GuidAttribute("F56A37C3-7049-11D0-9A3F-00C095ED7DD4")]
	[global::System.Runtime.InteropServices.CoClassAttribute(typeof(global::DSDLib.DsdClass))]
	public interface Dsd : global::DSDLib._DDsd, global::DSDLib._DDsdEvents_Event
	{
	}

	/// <summary>
	/// .NET face of the source interface: the attribute tells a runtime which provider class to
	/// create for a COM object when the first handler is added.
	/// </summary>
	[global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(global::DSDLib._DDsdEvents), typeof(global::DSDLib._DDsdEvents_EventProvider))]
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface _DDsdEvents_Event
	{
		/// <summary>
		/// Each event here matches a method of _DDsdEvents by name and signature, and the
		/// provider's accessors implement these three.
		/// </summary>
		event global::DSDLib._DDsdEvents_EndOfImageEventHandler EndOfImage;

		event global::DSDLib._DDsdEvents_StatusEventEventHandler StatusEvent;

		event global::DSDLib._DDsdEvents_MCStatusEventEventHandler MCStatusEvent;
	}

	/// <summary>
	/// Handler shapes for the three events. ComVisible(false) keeps them out of what COM sees,
	/// since they are used only on the .NET side between provider and sink.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void _DDsdEvents_EndOfImageEventHandler(int scanStatus);

	/// <summary>
	/// The string parameter carries a BSTR marshalling attribute, matching the source interface,
	/// and the sink passes the value through unchanged.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void _DDsdEvents_MCStatusEventEventHandler(int lEventParam, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string cEventParamStr);

	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void _DDsdEvents_StatusEventEventHandler(int scannerStatus);

	/// <summary>
	/// Default dispatch interface of the control, with the same Guid as Dsd. InterfaceIsIDispatch
	/// sends each call through IDispatch by DispId, so every DispId must stay matched to the
	/// control's own numbering. Renaming or reordering members does not break anything, but
	/// changing an ID would.
	/// </summary>
	[global::System.Runtime.InteropServices.GuidAttribute("F56A37C3-7049-11D0-9A3F-00C095ED7DD4")]
	[global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Int16)(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
	[global::System.Runtime.InteropServices.ComImportAttribute()]
	[global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DDsd
	{
		/// <summary>
		/// These declarations mirror DsdClass member for member, with the same IDs, argument types
		/// and BSTR marshalling.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(1)]
		int OpenScanner(int scannertype, int options, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string workDir);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(2)]
		int CloseScanner();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(3)]
		int ActivateSetup(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(4)]
		int GetScannerStatus();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(5)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetScannerLabel();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(6)]
		int SetImageStore([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string imageStore);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(7)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetImageStore();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(8)]
		int GetScannerVersion();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(9)]
		int ActivateScan(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(10)]
		int GetImageStatus();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(11)]
		int GetImageSize();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(12)]
		int GetPixelRange();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(13)]
		int GetImageFormat();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(14)]
		int SetPixelSize(int pixelsize_um);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(15)]
		int GetPixelSize();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(16)]
		int ActivateSM(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(17)]
		int SetImageFormat(int imageFormat);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(18)]
		int DiscardImage();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(19)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetImageId();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(20)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetImageParms();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(21)]
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetDeviceSerialNumber();

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(22)]
		int ReserveDevice(int options);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(23)]
		int SetPatientName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string patientName);
	}

	/// <summary>
	/// Source interface for the events. The Guid here is the IID that Init passes when it
	/// looks up the connection point.
	/// </summary>
	[global::System.Runtime.InteropServices.GuidAttribute("F56A37C4-7049-11D0-9A3F-00C095ED7DD4")]
	[global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Int16)global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
	[global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[global::System.Runtime.InteropServices.ComImportAttribute()]
	public interface _DDsdEvents
	{
		/// <summary>
		/// The control calls through this interface on each advised sink. Dispatch IDs 1 to 3
		/// select EndOfImage, StatusEvent and MCStatusEvent, which _DDsdEvents_SinkHelper
		/// implements.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(1)]
		void EndOfImage(int scanStatus);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(2)]
		void StatusEvent(int scannerStatus);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispIdAttribute(3)]
		void MCStatusEvent(int lEventParam, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string cEventParamStr);
	}
}
