/*
 * xUnit makes a new EventTests for each test, so every test starts with its own control, its own
 * provider and an empty calls list, with the patient name already set and the scanner open. Each
 * handler adds one string per call to calls, and each test compares that list, in order, with the
 * events its close, open and scan calls should raise.
 */
namespace DSDLib.Tests
{
	/// <summary>
	/// Events through _DDsdEvents_EventProvider and the stand-in's connection point. Mono does not
	/// create the provider on dsd.EndOfImage += ..., so each test takes that runtime step itself.
	/// </summary>
	public class EventTests
	{
		private readonly global::DSDLib.Dsd dsd = new global::DSDLib.Dsd();

		private readonly global::DSDLib._DDsdEvents_Event events;

		/// <summary>
		/// Records each handler call as text in the order it arrives, so a test can check both
		/// which events came and the values they carried.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> calls = new global::System.Collections.Generic.List<string>();

		/// <summary>
		/// Creates the provider as .NET Framework's runtime would: the class that
		/// _DDsdEvents_Event's ComEventInterfaceAttribute names, with the control as container.
		/// </summary>
		public EventTests()
		{
			global::System.Runtime.InteropServices.ComEventInterfaceAttribute eventInterface = (global::System.Runtime.InteropServices.ComEventInterfaceAttribute)global::System.Attribute.GetCustomAttribute(typeof(global::DSDLib._DDsdEvents_Event), typeof(global::System.Runtime.InteropServices.ComEventInterfaceAttribute));
			// The binding flags also admit a non-public constructor, and the control is passed as
			// its one argument.
			this.events = (global::DSDLib._DDsdEvents_Event)global::System.Activator.CreateInstance(eventInterface.EventProvider, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, new object[] { this.dsd }, null);
			this.dsd.SetPatientName("Zoë");
			// Opening here lets every test scan at once; tests that expect StatusEvent close and
			// reopen the scanner after adding their handlers.
			this.dsd.OpenScanner(1, 0, "/tmp/work");
		}

		private void OnEndOfImage(int scanStatus)
		{
			this.calls.Add("EndOfImage " + scanStatus);
		}

		private void OnStatus(int scannerStatus)
		{
			this.calls.Add("StatusEvent " + scannerStatus);
		}

		private void OnMCStatus(int lEventParam, string cEventParamStr)
		{
			this.calls.Add("MCStatusEvent " + lEventParam + " " + cEventParamStr);
		}

		[global::Xunit.Fact]
		public void HandlersGetEachEventWithTheDevicesValues()
		{
			this.events.EndOfImage += this.OnEndOfImage;
			this.events.StatusEvent += this.OnStatus;
			this.events.MCStatusEvent += this.OnMCStatus;
			this.dsd.CloseScanner();
			this.dsd.OpenScanner(1, 0, "/tmp/work");
			this.dsd.ActivateScan(0);
			// Close raises StatusEvent 0 and open raises StatusEvent 1; the scan then raises
			// EndOfImage 0, followed by MCStatusEvent 1 with the image id built from the name Zoë
			// and scan number 1.
			global::Xunit.Assert.Equal(new[] { "StatusEvent 0", "StatusEvent 1", "EndOfImage 0", "MCStatusEvent 1 Zoë-1" }, this.calls);
		}

		[global::Xunit.Fact]
		public void RemovingAHandlerNeverAddedChangesNothing()
		{
			this.events.EndOfImage -= this.OnEndOfImage;
			this.events.EndOfImage += this.OnEndOfImage;
			// A new lambda equals no added delegate, so this remove, like the remove before any
			// add, leaves the EndOfImage handler in place.
			this.events.EndOfImage -= scanStatus => this.calls.Add("never added");
			this.events.StatusEvent -= this.OnStatus;
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Equal(new[] { "EndOfImage 0" }, this.calls);
		}

		[global::Xunit.Fact]
		public void RemovingOneEventsHandlerLeavesAnotherEventsHandler()
		{
			this.events.StatusEvent += this.OnStatus;
			this.events.EndOfImage += this.OnEndOfImage;
			// Only the StatusEvent handler goes; otherwise the close and open below would add
			// StatusEvent entries.
			this.events.StatusEvent -= this.OnStatus;
			this.dsd.CloseScanner();
			this.dsd.OpenScanner(1, 0, "/tmp/work");
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Equal(new[] { "EndOfImage 0" }, this.calls);
		}

		[global::Xunit.Fact]
		public void DelegateAddedTwiceIsCalledTwiceAndNeedsTwoRemoves()
		{
			this.events.EndOfImage += this.OnEndOfImage;
			this.events.EndOfImage += this.OnEndOfImage;
			this.dsd.ActivateScan(0);
			// Each add makes a separate sink, so one scan calls the handler twice, and one remove
			// takes away only one of them.
			global::Xunit.Assert.Equal(2, this.calls.Count);
			this.events.EndOfImage -= this.OnEndOfImage;
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Equal(3, this.calls.Count);
			this.events.EndOfImage -= this.OnEndOfImage;
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Equal(3, this.calls.Count);
		}

		[global::Xunit.Fact]
		public void DisposeUnadvisesEveryHandlerStillAdded()
		{
			this.events.EndOfImage += this.OnEndOfImage;
			this.events.StatusEvent += this.OnStatus;
			this.events.MCStatusEvent += this.OnMCStatus;
			((global::System.IDisposable)this.events).Dispose();
			// Close, open and scan would raise all three events, so an empty list shows that every
			// sink was unadvised.
			this.dsd.CloseScanner();
			this.dsd.OpenScanner(1, 0, "/tmp/work");
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Empty(this.calls);
		}

		[global::Xunit.Fact]
		public void RemovedHandlerIsCalledNoMoreUntilAddedAgain()
		{
			this.events.EndOfImage += this.OnEndOfImage;
			this.events.EndOfImage -= this.OnEndOfImage;
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Empty(this.calls);
			this.events.EndOfImage += this.OnEndOfImage;
			this.dsd.ActivateScan(0);
			global::Xunit.Assert.Equal(new[] { "EndOfImage 0" }, this.calls);
		}
	}
}
