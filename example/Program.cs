namespace DsdExample
{
	/// <summary>
	/// Drives the scanner control the way a program that uses DSDLib would: open, set up, scan and
	/// read each image, then close. Arguments: patient name, image store, pixel size in µm, scans.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Every call's result is printed, since the control reports failures as return codes
		/// rather than exceptions.
		/// </summary>
		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				global::System.Console.Error.WriteLine("usage: DsdExample.exe <patient name> <image store> <pixel size um> <scans>");
				return 2;
			}
			string patientName = args[0];
			string imageStore = args[1];
			int pixelSize = int.Parse(args[2]);
			int scans = int.Parse(args[3]);

			global::DSDLib.Dsd dsd = new global::DSDLib.Dsd();
			// Mono does not route dsd.EndOfImage += ... to the event provider as .NET Framework
			// does, so this takes the runtime's step: create the provider that
			// _DDsdEvents_Event's attribute names, with the control as its container.
			global::System.Runtime.InteropServices.ComEventInterfaceAttribute eventInterface = (global::System.Runtime.InteropServices.ComEventInterfaceAttribute)global::System.Attribute.GetCustomAttribute(typeof(global::DSDLib._DDsdEvents_Event), typeof(global::System.Runtime.InteropServices.ComEventInterfaceAttribute));
			global::DSDLib._DDsdEvents_Event events = (global::DSDLib._DDsdEvents_Event)global::System.Activator.CreateInstance(eventInterface.EventProvider, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, new object[] { dsd }, null);
			global::DSDLib._DDsdEvents_EndOfImageEventHandler onEndOfImage = scanStatus => global::System.Console.WriteLine("  event EndOfImage: scanStatus=" + scanStatus);
			global::DSDLib._DDsdEvents_StatusEventEventHandler onStatus = scannerStatus => global::System.Console.WriteLine("  event StatusEvent: scannerStatus=" + scannerStatus);
			global::DSDLib._DDsdEvents_MCStatusEventEventHandler onMCStatus = (lEventParam, cEventParamStr) => global::System.Console.WriteLine("  event MCStatusEvent: " + lEventParam + " " + cEventParamStr);
			events.EndOfImage += onEndOfImage;
			events.StatusEvent += onStatus;
			events.MCStatusEvent += onMCStatus;

			global::System.Console.WriteLine("OpenScanner: " + dsd.OpenScanner(1, 0, imageStore));
			global::System.Console.WriteLine("SetImageStore: " + dsd.SetImageStore(imageStore));
			global::System.Console.WriteLine("GetImageStore: " + dsd.GetImageStore());
			global::System.Console.WriteLine("SetPatientName: " + dsd.SetPatientName(patientName));
			global::System.Console.WriteLine("SetPixelSize: " + dsd.SetPixelSize(pixelSize));
			global::System.Console.WriteLine("GetPixelSize: " + dsd.GetPixelSize());
			global::System.Console.WriteLine("ReserveDevice: " + dsd.ReserveDevice(0));
			for (int scan = 1; scan <= scans; scan++)
			{
				global::System.Console.WriteLine("ActivateScan: " + dsd.ActivateScan(0));
				global::System.Console.WriteLine("GetImageStatus: " + dsd.GetImageStatus());
				global::System.Console.WriteLine("GetImageId: " + dsd.GetImageId());
				global::System.Console.WriteLine("GetImageSize: " + dsd.GetImageSize());
				global::System.Console.WriteLine("GetPixelRange: " + dsd.GetPixelRange());
				global::System.Console.WriteLine("GetImageFormat: " + dsd.GetImageFormat());
				global::System.Console.WriteLine("GetImageParms: " + dsd.GetImageParms());
				global::System.Console.WriteLine("DiscardImage: " + dsd.DiscardImage());
			}
			global::System.Console.WriteLine("GetScannerLabel: " + dsd.GetScannerLabel());
			global::System.Console.WriteLine("GetScannerVersion: " + dsd.GetScannerVersion());
			global::System.Console.WriteLine("GetDeviceSerialNumber: " + dsd.GetDeviceSerialNumber());
			global::System.Console.WriteLine("GetScannerStatus: " + dsd.GetScannerStatus());
			global::System.Console.WriteLine("CloseScanner: " + dsd.CloseScanner());
			global::System.Console.WriteLine("GetScannerStatus: " + dsd.GetScannerStatus());
			// The runtime's part of releasing the control: Dispose the provider, which unadvises
			// every handler still added, then release the control itself.
			((global::System.IDisposable)events).Dispose();
			global::System.Console.WriteLine("Dispose: done");
			global::System.Console.WriteLine("ReleaseComObject: " + global::System.Runtime.InteropServices.Marshal.ReleaseComObject(dsd));
			return 0;
		}
	}
}
