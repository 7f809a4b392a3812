/*
 * Exercises the SDK's public calls against reader 0 and the finger image Finger writes. It covers
 * counting and describing readers, opening and closing, capture in each format, extraction,
 * verification, template merging, quality rating, LEDs, fake finger detection and live capture.
 * Each test starts with the SDK initialized, reader 0 open and a whorl on the reader. Dispose
 * disposes the device, frees the SDK and lifts the finger, so any test that frees the SDK must
 * initialize it again before it ends. Parallelization is off because the SDK state and the finger
 * file are shared across the process.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Ixdelor.TrustFinger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrustFinger.Tests
{
    /// <summary>
    /// The SDK's jobs through its public calls, against the native stand-in with reader 0 open.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// Several tests close or dispose this device early, and Dispose still disposes it, so
        /// disposing after Close is expected to work.
        /// </summary>
        private readonly TrustFingerDevice device = new TrustFingerDevice();

        public DeviceTests()
        {
            TrustFingerManager.GlobalInitialize();
            device.Open(0);
            Finger.Whorl();
        }

        public void Dispose()
        {
            device.Dispose();
            TrustFingerManager.GlobalFree();
            Finger.Lift();
        }

        private byte[] Feature()
        {
            // Extraction works on the last captured image, so the capture must come first; with no
            // capture ExtractFeature throws, as ExtractsFeaturesFromTheLastCapture checks.
            device.CaptureRawData();
            return device.ExtractFeature(FingerPosition.RightThumb).FeatureData;
        }

        [Fact]
        public void InitializeTwiceAndFreeTwiceAreRefused()
        {
            // A second initialize is refused with SDKAlreadyInited.
            var again = Assert.Throws<TrustFingerException>(() => TrustFingerManager.GlobalInitialize());
            Assert.Equal((int)TrustFingerErrorCode.SDKAlreadyInited, again.ErrorCode);
            // The device is closed before the free. After the free, calls report GloalInitNotCall,
            // and a second free throws.
            device.Close();
            TrustFingerManager.GlobalFree();
            var notInitialized = Assert.Throws<TrustFingerException>(() => TrustFingerManager.GetDeviceCount());
            Assert.Equal((int)TrustFingerErrorCode.GloalInitNotCall, notInitialized.ErrorCode);
            Assert.Throws<TrustFingerException>(() => TrustFingerManager.GlobalFree());
            // Initialized again so that Dispose's GlobalFree has an SDK to free.
            TrustFingerManager.GlobalInitialize();
        }

        [Fact]
        public void CountsAndDescribesTheReader()
        {
            // Exactly one reader exists, so index 1 is missing.
            Assert.Equal(1, TrustFingerManager.GetDeviceCount());
            DeviceDescription description = TrustFingerManager.GetDeviceDescription(0);
            Assert.Equal(256, description.ImagePixelWidth);
            Assert.Equal(360, description.ImagePixelHeight);
            Assert.Equal(500, description.Resolution);
            Assert.NotEmpty(description.SerialNumber);
            var missing = Assert.Throws<TrustFingerException>(() => TrustFingerManager.GetDeviceDescription(1));
            Assert.Equal((int)TrustFingerErrorCode.DeviceNotExit, missing.ErrorCode);
            // The exception message carries the name of the error code.
            Assert.Contains("DeviceNotExit", missing.Message);
        }

        [Fact]
        public void OpenReaderHasItsSizeAndClosedReaderThrows()
        {
            Assert.Equal(256, device.ImageWidth);
            Assert.Equal(360, device.ImageHeight);
            Assert.Equal(500, device.Resolution);
            Assert.Equal("SIM-1", device.ScannerDescription.ProductModel);
            // Opening a device that is already open throws InvalidOperationException, not an SDK
            // error.
            Assert.Throws<InvalidOperationException>(() => device.Open(0));
            device.Close();
            device.Dispose();
            Assert.Throws<InvalidOperationException>(() => device.ImageWidth);
            Assert.Throws<InvalidOperationException>(() => device.ScannerDescription);
            Assert.Throws<InvalidOperationException>(() => device.CaptureRawData());
            Assert.Throws<InvalidOperationException>(() => device.ExtractFeature(FingerPosition.UnKnow));
            // A negative index fails the argument check, while index 1 reaches the SDK and comes
            // back as DeviceNotExit.
            Assert.Throws<ArgumentException>(() => new TrustFingerDevice().Open(-1));
            var missing = Assert.Throws<TrustFingerException>(() => new TrustFingerDevice().Open(1));
            Assert.Equal((int)TrustFingerErrorCode.DeviceNotExit, missing.ErrorCode);
        }

        [Fact]
        public void CapturesImagesOfTheReaderSizeAndSavesThem()
        {
            RawFingerprintImageData raw = device.CaptureRawData();
            Assert.Equal(256 * 360, raw.FingerprintImageData.Length);
            // Skip(15) drops the PGM header (P5, 256 360 and 255, each ending in a newline), so
            // the raw data must equal the file's pixels byte for byte.
            Assert.Equal(File.ReadAllBytes(Finger.Path).Skip(15), raw.FingerprintImageData);
            BmpFingerprintImageData bmp = device.CaptureBitmapData();
            string fileName = Path.GetTempFileName();
            // Saved to a file and reloaded, the bitmap must give back the raw pixels, so the BMP
            // holds the image unchanged.
            bmp.Save(fileName);
            using (var bitmap = new Bitmap(fileName))
            {
                Assert.Equal(new Size(256, 360), bitmap.Size);
                Assert.Equal(raw.FingerprintImageData, TrustFingerDevice.BitmapToByteArray(bitmap));
            }
            File.Delete(fileName);
            ISOFingerprintImage iso = device.CaptureISOImageData(FingerPosition.LeftThumb, ISOImageCompressionAlgorithm.UnCompressed);
            ANSIFingerprintImage ansi = device.CaptureANSIImageData(FingerPosition.LeftThumb, ISOImageCompressionAlgorithm.UnCompressed);
            foreach (StandardFingerprintImage record in new StandardFingerprintImage[] { iso, ansi })
            {
                // Both records start with FIR and a null byte, and carry the raw pixels after a
                // 50-byte header.
                Assert.Equal("FIR\0", System.Text.Encoding.ASCII.GetString(record.FingerprintImageData, 0, 4));
                Assert.Equal(raw.FingerprintImageData, record.FingerprintImageData.Skip(50));
                Assert.Equal(FingerPosition.LeftThumb, record.FingerPosition);
            }
        }

        [Fact]
        public void CaptureErrorsAreReported()
        {
            // A last argument of 0 for a bitmap capture, and of -1 for an ISO capture, is refused
            // as ArgumentException.
            Assert.Throws<ArgumentException>(() => device.CaptureBitmapData(0));
            Assert.Throws<ArgumentException>(() => device.CaptureISOImageData(FingerPosition.UnKnow, ISOImageCompressionAlgorithm.UnCompressed, -1));
            // WSQ and PNG compression are refused as CaptureException, and the WSQ message names
            // WSQNotSupport.
            var wsq = Assert.Throws<CaptureException>(() => device.CaptureISOImageData(FingerPosition.UnKnow, ISOImageCompressionAlgorithm.WSQ));
            Assert.Contains("WSQNotSupport", wsq.Message);
            Assert.Throws<CaptureException>(() => device.CaptureANSIImageData(FingerPosition.UnKnow, ISOImageCompressionAlgorithm.PNG));
            Finger.Lift();
            // With no finger image, the capture reports a timeout as TimeoutException.
            Assert.Throws<TimeoutException>(() => device.CaptureRawData());
            Assert.Throws<TimeoutException>(() => device.CaptureBitmapData());
        }

        [Fact]
        public void ExtractsFeaturesFromTheLastCapture()
        {
            // This test has not captured yet, so there is no image to extract from.
            Assert.Throws<ExtractFeatureException>(() => device.ExtractFeature(FingerPosition.UnKnow));
            byte[] feature = Feature();
            Assert.Equal(512, feature.Length);
            ISOFingerprintFeature iso = device.ExtractISOFeature(FingerPosition.RightThumb);
            ANSIFingerprintFeature ansi = device.ExtractANSIFeature(FingerPosition.RightThumb);
            // The ISO and ANSI features are shorter than the 512-byte native feature and differ
            // from each other in length.
            Assert.InRange(iso.Length, 1, 511);
            Assert.InRange(ansi.Length, 1, 511);
            Assert.NotEqual(iso.Length, ansi.Length);
            Assert.Equal(FingerPosition.RightThumb, iso.FingerPosition);
            // Two ISO extractions of the same image compare at similarity 100, so Verify takes ISO
            // features too.
            Assert.Equal(100, device.Verify(1, iso.FeatureData, device.ExtractISOFeature(FingerPosition.RightThumb).FeatureData).Similarity);
            Finger.Blank();
            device.CaptureRawData();
            // The blank image is captured, but it has no ridges, so extraction fails.
            Assert.Throws<ExtractFeatureException>(() => device.ExtractISOFeature(FingerPosition.UnKnow));
        }

        [Fact]
        public void VerifiesTheSameFingerAndRejectsAnother()
        {
            byte[] whorl = Feature();
            // Two captures of the same whorl match fully at level 4.
            VerifyResult same = device.Verify(4, whorl, Feature());
            Assert.True(same.IsMatch);
            Assert.Equal(100, same.Similarity);
            Finger.Arch();
            byte[] arch = Feature();
            VerifyResult other = device.Verify(4, whorl, arch);
            Assert.False(other.IsMatch);
            // The arch scores at most 40 against the whorl, and level 4 does not accept it.
            Assert.InRange(other.Similarity, 0, 40);
            Assert.Throws<ArgumentNullException>(() => device.Verify(4, null, arch));
            // Level 6 is refused with ArgumentError; the tests use levels 1 to 5.
            var level = Assert.Throws<TrustFingerException>(() => device.Verify(6, whorl, arch));
            Assert.Equal((int)TrustFingerErrorCode.ArgumentError, level.ErrorCode);
            // The reader is closed first to show that TrustFingerVerify compares features without
            // an open device.
            device.Close();
            var verifier = new TrustFingerVerify();
            // An arch matches itself at level 5, while whorl against arch fails even at level 1.
            Assert.True(verifier.Verify(5, arch, arch).IsMatch);
            Assert.False(verifier.Verify(1, whorl, arch).IsMatch);
            Assert.Throws<ArgumentNullException>(() => verifier.Verify(1, whorl, null));
            // A second Dispose is tolerated, and Verify after Dispose throws TrustFingerException.
            verifier.Dispose();
            verifier.Dispose();
            Assert.Throws<TrustFingerException>(() => verifier.Verify(5, arch, arch));
        }

        [Fact]
        public void MergesThreeFeaturesOfOneFinger()
        {
            // Three features of the same whorl merge into a template that still matches a new
            // capture at level 5.
            byte[] template = device.GeneralizeTemplate(Feature(), Feature(), Feature());
            Assert.True(device.Verify(5, template, Feature()).IsMatch);
            Assert.Throws<ArgumentNullException>(() => device.GeneralizeTemplate(template, null, template));
            Finger.Arch();
            // Merging with a feature from a different finger fails with GeneralizeTemplateFail.
            var mixed = Assert.Throws<TrustFingerException>(() => device.GeneralizeTemplate(template, template, Feature()));
            Assert.Equal((int)TrustFingerErrorCode.GeneralizeTemplateFail, mixed.ErrorCode);
        }

        [Fact]
        public void RatesImageQualityByContrast()
        {
            byte[] raw = device.CaptureRawData().FingerprintImageData;
            // The whorl's pixels, 128 + 100 x sine, range from 28 to 228, and this full contrast
            // rates 90 to 100.
            int ridged = device.ImageQuality(raw, 256, 360);
            Assert.InRange(ridged, 90, 100);
            using (var bitmap = new Bitmap(new MemoryStream(device.CaptureBitmapData().FingerprintImageData)))
            {
                // The bitmap overload must give the BMP of the same image the same rating.
                Assert.Equal(ridged, device.ImageQuality(bitmap));
            }
            using (var cropped = new Bitmap(255, 360, System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
            {
                // 255 pixels a row, padded to 256 bytes in the bitmap; a quarter of the contrast.
                byte[] rows = Enumerable.Range(0, 360).SelectMany(y => raw.Skip(y * 256).Take(255)).Select(p => (byte)(96 + p / 4)).ToArray();
                // LockBits exposes the padded stride, so each 255-byte row is copied to the start
                // of its own bitmap row.
                var data = cropped.LockBits(new Rectangle(0, 0, 255, 360), System.Drawing.Imaging.ImageLockMode.WriteOnly, cropped.PixelFormat);
                for (int y = 0; y < 360; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(rows, y * 255, data.Scan0 + y * data.Stride, 255);
                }
                cropped.UnlockBits(data);
                // The palette is replaced with greys so that index i shows grey i. The colour copy
                // below then keeps the same levels.
                var palette = cropped.Palette;
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                }
                cropped.Palette = palette;
                // BitmapToByteArray drops the row padding and returns 255 bytes per row.
                Assert.Equal(rows, TrustFingerDevice.BitmapToByteArray(cropped));
                // Pixels from 28 to 228 become 103 to 153 here, a quarter of the contrast, which
                // rates only 10 to 50.
                Assert.InRange(device.ImageQuality(rows, 255, 360), 10, 50);
                Assert.Equal(device.ImageQuality(rows, 255, 360), device.ImageQuality(cropped));
                // new Bitmap(cropped) makes a 32-bit colour copy, and its greys must rate the same
                // as the raw bytes.
                using (var colour = new Bitmap(cropped))
                {
                    Assert.Equal(device.ImageQuality(rows, 255, 360), device.ImageQuality(colour));
                }
            }
            Finger.Blank();
            // An image with no contrast rates 0.
            Assert.Equal(0, device.ImageQuality(device.CaptureRawData().FingerprintImageData, 256, 360));
            using (var colour = new Bitmap(4, 4))
            {
                // Assert.Throws checks the exact type, so BitmapToByteArray must raise a plain
                // Exception for a 32-bit colour bitmap, while ImageQuality accepted one above.
                Assert.Throws<Exception>(() => TrustFingerDevice.BitmapToByteArray(colour));
            }
            Assert.Throws<ArgumentNullException>(() => device.ImageQuality(null, 256, 360));
        }

        [Fact]
        public void LedsReadBackWhatWasSet()
        {
            // Setting LED 1 leaves LED 0 off.
            device.SetLedStatus(1, LedStatus.On);
            Assert.Equal(LedStatus.On, device.GetLedStatus(1));
            Assert.Equal(LedStatus.Off, device.GetLedStatus(0));
            device.SetLedStatus(1, LedStatus.Off);
            Assert.Equal(LedStatus.Off, device.GetLedStatus(1));
            // LED index 2 is refused.
            Assert.Throws<TrustFingerException>(() => device.SetLedStatus(2, LedStatus.On));
            device.Close();
            var closed = Assert.Throws<TrustFingerException>(() => device.GetLedStatus(0));
            // Unlike the members checked in OpenReaderHasItsSizeAndClosedReaderThrows, the LED
            // calls on a closed device fail in the SDK with DeviceNotOpen.
            Assert.Equal((int)TrustFingerErrorCode.DeviceNotOpen, closed.ErrorCode);
        }

        [Fact]
        public void FakeFingerDetectionChangesOnlyOnSuccess()
        {
            // Level 1 is accepted. Level 2 is refused and leaves IsLFD as it was, so the flag
            // changes only on a successful call.
            device.EnableLFD(true, 1);
            Assert.True(device.IsLFD);
            Assert.Throws<ArgumentException>(() => device.EnableLFD(false, 2));
            Assert.True(device.IsLFD);
            // Turning detection off at level 0 succeeds.
            device.EnableLFD(false, 0);
            Assert.False(device.IsLFD);
            device.Close();
            // On a closed device, EnableLFD throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => device.EnableLFD(true, 0));
        }

        [Fact]
        public void LiveCaptureRunsBetweenBeginAndEnd()
        {
            // Live capture calls made before BeginLiveCapture throw CaptureException.
            Assert.Throws<CaptureException>(() => device.LiveCaptureRawData());
            device.BeginLiveCapture();
            LiveCaptureFingerprintRawData raw = device.LiveCaptureRawData();
            Assert.Equal(LiveCaptureStatus.Capturing, raw.CaptureStatus);
            Assert.Equal(256 * 360, raw.FingerprintImageData.Length);
            LiveCaptureFingerprintBitmapData bmp = device.LiveCaptureBitmapData();
            // A BMP file starts with the B of its BM signature.
            Assert.Equal((byte)'B', bmp.FingerprintImageData[0]);
            device.EndLiveCapture();
            Assert.Throws<CaptureException>(() => device.LiveCaptureBitmapData());
            device.BeginLiveCapture();
            // Closing during a live capture makes the live calls report Stop and a null bitmap
            // instead of throwing, and beginning again on the closed device throws
            // TrustFingerException.
            device.Close();
            Assert.Equal(LiveCaptureStatus.Stop, device.LiveCaptureRawData().CaptureStatus);
            Assert.Null(device.LiveCaptureBitmapData().FingerprintImageData);
            Assert.Throws<TrustFingerException>(() => device.BeginLiveCapture());
        }
    }
}
