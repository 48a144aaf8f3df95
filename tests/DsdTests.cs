/*
 * Each test builds its own Dsd and checks the return codes and read-back values for one area: the
 * device session, the acquisition settings, or a scan's image. A return code of 0 means the call
 * was accepted and a nonzero one means it was refused, so call order matters: calls made before
 * OpenScanner or after CloseScanner are expected to fail.
 */
namespace DSDLib.Tests
{
	/// <summary>
	/// One test a job, each through new Dsd() against the stand-in control, so that a broken slot
	/// order, string marshalling or CoClass link shows as a wrong answer.
	/// </summary>
	public class DsdTests
	{
		[global::Xunit.Fact]
		public void DeviceSessionOpensReportsAndCloses()
		{
			global::DSDLib.Dsd dsd = new global::DSDLib.Dsd();
			// Reserving is refused with 1 before OpenScanner and accepted with 0 once the scanner
			// is open.
			global::Xunit.Assert.Equal(1, dsd.ReserveDevice(0));
			global::Xunit.Assert.Equal(0, dsd.OpenScanner(7, 0, "/tmp/work"));
			global::Xunit.Assert.Equal(1, dsd.GetScannerStatus());
			global::Xunit.Assert.Equal(0, dsd.ReserveDevice(0));
			global::Xunit.Assert.Equal(0, dsd.ActivateSetup(0));
			global::Xunit.Assert.Equal(0, dsd.ActivateSM(0));
			global::Xunit.Assert.Contains("type 7", dsd.GetScannerLabel());
			global::Xunit.Assert.Equal(100, dsd.GetScannerVersion());
			global::Xunit.Assert.Equal("STANDIN-0001", dsd.GetDeviceSerialNumber());
			global::Xunit.Assert.Equal(0, dsd.CloseScanner());
			global::Xunit.Assert.Equal(0, dsd.GetScannerStatus());
			// After CloseScanner the status reads 0 again and setup is refused, just as it would
			// be before opening.
			global::Xunit.Assert.Equal(1, dsd.ActivateSetup(0));
		}

		[global::Xunit.Fact]
		public void AcquisitionSettingsAreKept()
		{
			global::DSDLib.Dsd dsd = new global::DSDLib.Dsd();
			global::Xunit.Assert.Equal(0, dsd.SetImageStore("/data/images/Ωmega"));
			global::Xunit.Assert.Equal("/data/images/Ωmega", dsd.GetImageStore());
			global::Xunit.Assert.Equal(0, dsd.SetPixelSize(40));
			global::Xunit.Assert.Equal(40, dsd.GetPixelSize());
			// A pixel size of 0 is refused and leaves the earlier 40 in place.
			global::Xunit.Assert.NotEqual(0, dsd.SetPixelSize(0));
			global::Xunit.Assert.Equal(40, dsd.GetPixelSize());
			global::Xunit.Assert.Equal(0, dsd.SetImageFormat(3));
			global::Xunit.Assert.Equal(3, dsd.GetImageFormat());
			global::Xunit.Assert.Equal(0, dsd.SetPatientName("Zoë Brontë"));
		}

		[global::Xunit.Fact]
		public void ScanLeavesAnImageToReadAndDiscard()
		{
			global::DSDLib.Dsd dsd = new global::DSDLib.Dsd();
			dsd.SetPatientName("Zoë Brontë");
			dsd.SetPixelSize(40);
			dsd.SetImageFormat(3);
			// Scanning before OpenScanner is refused and does not use up an image number, because
			// the first accepted scan still gets the suffix -1.
			global::Xunit.Assert.Equal(1, dsd.ActivateScan(0));
			dsd.OpenScanner(1, 0, "/tmp/work");
			global::Xunit.Assert.Equal(0, dsd.GetImageStatus());
			global::Xunit.Assert.Equal(0, dsd.ActivateScan(0));
			global::Xunit.Assert.Equal(1, dsd.GetImageStatus());
			global::Xunit.Assert.Equal("Zoë Brontë-1", dsd.GetImageId());
			global::Xunit.Assert.Equal(900 * 600, dsd.GetImageSize());
			global::Xunit.Assert.Equal(4095, dsd.GetPixelRange());
			global::Xunit.Assert.Equal("pixelsize=40um format=3 width=900 height=600", dsd.GetImageParms());
			global::Xunit.Assert.Equal(0, dsd.DiscardImage());
			global::Xunit.Assert.Equal(0, dsd.GetImageStatus());
			// A second discard finds no image and fails, and the next scan gets -2, so discarding
			// does not reset the image count.
			global::Xunit.Assert.NotEqual(0, dsd.DiscardImage());
			dsd.ActivateScan(0);
			global::Xunit.Assert.Equal("Zoë Brontë-2", dsd.GetImageId());
		}
	}
}
