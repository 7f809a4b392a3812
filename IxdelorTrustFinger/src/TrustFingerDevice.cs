/*
 * Wraps one native fingerprint reader handle. Open gets the handle from ARAFPSCAN_OpenDevice,
 * reads the device description and caches width, height and resolution, and each capture sizes its
 * buffer from those cached values. The one-shot captures map native codes to results: OK and
 * NoFinger return an image marked not fake, FakeFinger and UnknownFinger return marked images only
 * while LFD is enabled, Timeout and CaptureFail throw, and any other code throws CaptureException.
 * The live-capture readers return a Stop frame when closed instead of throwing. Close and Dispose
 * end live capture and release the handle, after which Open can be called again.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// TrustFinger fingerprint reader device
    /// </summary>
    public class TrustFingerDevice : IDisposable
    {
        #region private fields
        /// <summary>
        /// TrustFinger Native Device Handle
        /// </summary>
        private IntPtr devHandle = IntPtr.Zero;
        /// <summary>
        /// Device Index(Device Identifier) 
        /// </summary>
        private int deviceIndex;
        /// <summary>
        /// openstatus
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// enableLFD
        /// </summary>
        private bool isLFD;
        /// <summary>
        /// imageWidth
        /// </summary>
        private int width;
        /// <summary>
        /// imageHeight
        /// </summary>
        private int height;
        /// <summary>
        /// 对应分辨率
        /// </summary>
        private int dpi;
        /// <summary>
        /// Filled in Open from the native description; Close leaves the last value in place, but
        /// ScannerDescription only hands it out while IsOpen is true.
        /// </summary>
        private DeviceDescription description;
        #endregion
        #region Constructor & Destructor functions
        /// <summary>
        /// 构造函数
        /// </summary>
        public TrustFingerDevice()
        {
        }
        #endregion

        #region public properties
        /// <summary>
        /// Device Index
        /// </summary>
        public int DeviceIndex { get => deviceIndex; private set => deviceIndex = value; }
        /// <summary>
        /// Scanner Description
        /// </summary>
        public DeviceDescription ScannerDescription
        {
            get
            {
                // Guards against returning a default description before Open, or the previous one
                // after Close.
                if (!IsOpen)
                {
                    throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
                }
                return description;
            }
            // Set only from Open, after DeviceDescription.Clone has been given the native struct.
            private set => description = value;
        }
        /// <summary>
        /// Acquired Image Width
        /// </summary>
        public int ImageWidth
        {
            get
            {
                // Width and height size every capture buffer; reading them while closed throws
                // rather than returning zero or a size left from an earlier open.
                if (!IsOpen)
                {
                    throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
                }
                return width;
            }
            // Written only in Open, from DeviceDescription.ImagePixelWidth.
            private set => width = value;
        }
        /// <summary>
        /// Acquired Image Height
        /// </summary>
        public int ImageHeight
        {
            get
            {
                // Width times height is the raw frame size, e.g. a 256 by 360 sensor gives 92160
                // bytes.
                if (!IsOpen)
                {
                    throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
                }
                return height;
            }
            private set => height = value;
        }
        /// <summary>
        /// Acquire Resolution
        /// </summary>
        public int Resolution
        {
            get
            {
                // Cached from DeviceDescription.Resolution at Open; it is only reported here and
                // takes no part in any buffer size.
                if (!IsOpen)
                {
                    throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
                }
                return dpi;
            }
            private set => dpi = value;
        }
        /// <summary>
        /// Device Whether Open
        /// </summary>
        public bool IsOpen { get => isOpen; private set => isOpen = value; }
        /// <summary>
        /// Device Whether Enable Fake Finger Deteching
        /// </summary>
        public bool IsLFD { get => isLFD; private set => isLFD = value; }
        #endregion
        /// <summary>
        /// Set Whether Enable Fake Finger Deterching.
        /// If enabled then fake finger deteching while capture will be performed.
        /// </summary>
        /// <param name="pEnableLFD">bool</param>
        /// <param name="LFD_Level">0:normal, 1:high security level.</param>
        public void EnableLFD(bool pEnableLFD, int LFD_Level)
        {
            // The native call needs the open handle, so a closed device is rejected before
            // reaching it.
            if (!IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // The flag and level go straight to the native side; IsLFD changes only after OK, so a
            // failed call keeps the previous setting.
            int returnCode = NativeMethod.ARAFPSCAN_EnableLFD(this.devHandle, pEnableLFD, LFD_Level);
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // IsLFD later decides whether FakeFinger and UnknownFinger codes from a capture
                // produce a marked image or fall through to the final CaptureException.
                IsLFD = pEnableLFD;
                return;
            }
            else if (returnCode == (int)TrustFingerErrorCode.GloalInitNotCall)
            {
                // This code is reported with a fixed message; the numeric code is not carried in
                // the exception.
                throw new InvalidOperationException("SDK not init");
            }
            else if (returnCode == (int)TrustFingerErrorCode.ArgumentError)
            {
                throw new ArgumentException("Invalid parameter");
            }
            else
            {
                // Every other code, EnableLFDFail included, ends here with a generic message and
                // without the code.
                throw new InvalidOperationException("Set LFD function fail");
            }
        }
        /// <summary>
        /// 打开指纹仪
        /// </summary>
        /// <param name="deviceIndex">设备标识，传0</param>
        public void Open(int deviceIndex)
        {
            // Stored before the open check, so calling Open on an open device overwrites
            // DeviceIndex even though that call then throws.
            this.DeviceIndex = deviceIndex;

            // A second Open without Close throws, so one instance holds at most one native handle
            // at a time.
            if (!this.IsOpen)
            {

                // devHandle is passed by ref to receive the handle; on any non-OK code IsOpen
                // stays false.
                int returnCode = NativeMethod.ARAFPSCAN_OpenDevice(ref devHandle, DeviceIndex);
                if (returnCode == (int)TrustFingerErrorCode.OK)
                {
                    // Set first so that the guarded getters used by every later capture will pass
                    // once the sizes below are stored.
                    this.IsOpen = true;
                    NativeDeviceDescription nativeDesc = new NativeDeviceDescription();
                    // The description is looked up by device index rather than by the handle just
                    // opened.
                    NativeMethod.ARAFPSCAN_GetDeviceDescription(deviceIndex, ref nativeDesc);
                    DeviceDescription desc = new DeviceDescription();
                    // The public DeviceDescription is filled from the native struct through Clone,
                    // and the cached sizes below are read from it.
                    desc.Clone(nativeDesc);
                    this.ScannerDescription = desc;

                    // These three cached values drive every later buffer: a raw frame takes
                    // ImagePixelWidth times ImagePixelHeight bytes.
                    this.ImageHeight = desc.ImagePixelHeight;
                    this.ImageWidth = desc.ImagePixelWidth;
                    this.Resolution = desc.Resolution;
                }
                else if (returnCode == (int)TrustFingerErrorCode.ArgumentError)
                {
                    // The native side rejected the index.
                    throw new ArgumentException("DeviceIndex invalid");
                }
                else if (returnCode == (int)TrustFingerErrorCode.DeviceNotExit)
                {
                    // Rebuilt from the enum value; equal to returnCode here.
                    throw new TrustFingerException((int)TrustFingerErrorCode.DeviceNotExit);
                }
                else
                {
                    // Any other code goes out as TrustFingerException carrying the raw value.
                    throw new TrustFingerException(returnCode);
                }
            }
            else
            {
                // Reached when Open is called twice without a Close in between.
                throw new InvalidOperationException("Fingerprint Scaner alreay open.");
            }
        }
        /// <summary>
        /// 关闭指纹仪
        /// </summary>
        public void Close()
        {
            // Nothing to do for a device that never opened or is already closed, so Close and
            // Dispose can be called repeatedly.
            if (this.devHandle == IntPtr.Zero) { return; }
            if (this.devHandle != IntPtr.Zero)
            {
                // Live capture is ended before the handle is closed so a running stream does not
                // outlive it; this runs even if BeginLiveCapture never did.
                NativeMethod.ARAFPSCAN_EndLiveCapture(this.devHandle);
                // The handle goes by ref; it is also zeroed on the next line so later calls see a
                // closed device.
                NativeMethod.ARAFPSCAN_CloseDevice(ref this.devHandle);
                this.devHandle = IntPtr.Zero;
                // Cleared last; the cached description and sizes remain but are unreachable
                // through the guarded getters.
                this.IsOpen = false;
            }
        }
        /// <summary>
        /// Release TrustFingerDevice
        /// </summary>
        public void Dispose()
        {
            // Dispose does nothing beyond Close, so the same repeat-safe behaviour applies.
            this.Close();
        }
        /// <summary>
        /// Capture Fingerprint Source Data.
        /// </summary>
        /// <param name="nTimeout">Time unit: sencond</param>
        /// <returns></returns>
        public RawFingerprintImageData CaptureRawData(int nTimeout = 5)
        {
            // Must be open: the buffer size below reads ImageHeight and ImageWidth, which throw
            // when closed.
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // One byte per pixel, no header; the native call writes directly into this array.
            byte[] imageData = new byte[this.ImageHeight * this.ImageWidth];
            // nTimeout is passed on as given, in seconds; this method does not reject zero or
            // negative values.
            int returnCode = NativeMethod.ARAFPSCAN_CaptureRawData(this.devHandle, nTimeout, imageData);


            // OK returns the frame marked not fake; the remaining branches are tested in order.
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return new RawFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.Timeout)
            {
                // Timeout becomes TimeoutException rather than CaptureException, so callers can
                // tell the two apart.
                throw new TimeoutException(MessageHelper.FormatCode(TrustFingerErrorCode.Timeout));
            }
            else if (returnCode == (int)TrustFingerErrorCode.CaptureFail)
            {
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.CaptureFail));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                // FakeFinger only yields an image while LFD is enabled; with LFD off the same code
                // drops through to the final CaptureException.
                return new RawFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.TRUE
                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                // UnknownFinger returns the frame marked UNKNOWN, under the same LFD condition.
                return new RawFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                // NoFinger is not treated as an error: the buffer comes back marked not fake,
                // holding whatever the native side wrote.
                return new RawFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Every remaining code, including FakeFinger or UnknownFinger with LFD off, is
                // formatted from the raw value.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }
        /// <summary>
        /// 采集指纹BMP数据
        /// </summary>
        /// <param name="timeout">超时时间，必须大于0</param>
        /// <returns></returns>
        public BmpFingerprintImageData CaptureBitmapData(int timeout = 5)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // Zero or negative timeouts are rejected here before any native call.
            if (timeout <= 0)
            {
                throw new ArgumentException("timeout");
            }
            // The pixel area plus 1078 extra bytes: a 256 by 360 sensor needs 92160 + 1078 = 93238
            // bytes.
            byte[] imageData = new byte[this.ImageWidth * this.ImageHeight + 1078];
            // The native side writes into the whole buffer; it is not trimmed afterwards, unlike
            // the ISO and ANSI captures.
            int returnCode = NativeMethod.ARAFPSCAN_CaptureBitmapData(this.devHandle, timeout, imageData);


            // Same outcome mapping as CaptureRawData; CaptureFail is tested before Timeout, but
            // the codes differ, so the order does not change the result.
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return new BmpFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.CaptureFail)
            {
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.CaptureFail));
            }
            else if (returnCode == (int)TrustFingerErrorCode.Timeout)
            {
                throw new TimeoutException(MessageHelper.FormatCode(TrustFingerErrorCode.Timeout));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked TRUE.
                return new BmpFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.TRUE
                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                return new BmpFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                // NoFinger still returns the buffer, marked not fake.
                return new BmpFingerprintImageData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Any other code, including fake results with LFD off, throws.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }
        /// <summary>
        /// Captures one finger as a record built natively for the given position and compression;
        /// unlike CaptureBitmapData, a timeout of zero is accepted.
        /// </summary>
        public ISOFingerprintImage CaptureISOImageData(FingerPosition position, ISOImageCompressionAlgorithm compressionAlgorithm, int timeout = 5)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // Only negative timeouts are rejected; zero goes to the native call.
            if (timeout < 0)
            {
                throw new ArgumentException("timeout coule not less then 0");
            }
            // The pixel area plus 50 bytes of record header. The array is cut to the length
            // reported in imageLength, which is shorter for a compressed record.
            byte[] imageData = new byte[this.ImageWidth * this.ImageHeight + 50];
            // Receives the record length from the native side; if it stays 0 the buffer is kept at
            // full size.
            int imageLength = 0;

            // Position and compression are sent as their enum integer values, so the enum
            // numbering must match what the native side expects.
            int returnCode = NativeMethod.ARAFPSCAN_CaptureISOData(this.devHandle, timeout, (int)position, (int)compressionAlgorithm, imageData, ref imageLength);
            // Trimmed before the code is checked, so fake and NoFinger records are cut too; e.g. a
            // 256 by 360 sensor allocates 92210 bytes, and a 20000-byte record is resized to
            // 20000.
            if (imageLength > 0) { Array.Resize(ref imageData, imageLength); }


            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // The returned record keeps the requested compression and position alongside the
                // cached sizes.
                return new ISOFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.Timeout)
            {
                throw new TimeoutException(MessageHelper.FormatCode(TrustFingerErrorCode.Timeout));
            }
            else if (returnCode == (int)TrustFingerErrorCode.CaptureFail)
            {
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.CaptureFail));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked TRUE.
                return new ISOFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.TRUE
                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked UNKNOWN.
                return new ISOFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                // NoFinger still returns the trimmed record, marked not fake.
                return new ISOFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Remaining codes throw with the formatted raw value.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }
        /// <summary>
        /// Same flow as CaptureISOImageData, calling the ANSI native capture instead.
        /// </summary>
        public ANSIFingerprintImage CaptureANSIImageData(FingerPosition position, ISOImageCompressionAlgorithm compressionAlgorithm, int timeout = 5)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // Only negative timeouts are rejected; zero is passed on.
            if (timeout < 0)
            {
                throw new ArgumentException("timeout coule not less then 0");
            }
            // Sized like the ISO buffer, and cut to imageLength as well.
            byte[] imageData = new byte[this.ImageWidth * this.ImageHeight + 50];
            // Stays 0 if nothing is written, in which case the full buffer is returned.
            int imageLength = 0;
            // Position and compression go as their enum integer values.
            int returnCode = NativeMethod.ARAFPSCAN_CaptureANSIData(this.devHandle, timeout, (int)position, (int)compressionAlgorithm, imageData, ref imageLength);
            // Cut to the reported length before any code check, as in the ISO path.
            if (imageLength > 0) { Array.Resize(ref imageData, imageLength); }
            // OK returns the record marked not fake; fake outcomes below depend on IsLFD.
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return new ANSIFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.Timeout)
            {
                throw new TimeoutException(MessageHelper.FormatCode(TrustFingerErrorCode.Timeout));
            }
            else if (returnCode == (int)TrustFingerErrorCode.CaptureFail)
            {
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.CaptureFail));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked TRUE.
                return new ANSIFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.TRUE
                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked UNKNOWN.
                return new ANSIFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN
                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                // NoFinger still returns the record, marked not fake.
                return new ANSIFingerprintImage(imageData)
                {
                    CompressionAlgorithm = compressionAlgorithm,
                    FingerPosition = position,
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Remaining codes throw with the formatted raw value.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }
        /// <summary>
        /// 提取指纹特征
        /// </summary>
        public FingerprintFeature ExtractFeature(FingerPosition position)
        {
            // The native extractor needs the open handle.
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // The native extractor writes into a fixed 512-byte buffer.
            byte[] feature = new byte[512]; // could not be change;

            // No image is passed; the native call works from the device handle and the finger
            // position alone.
            int returnCode = NativeMethod.ARAFPSCAN_ExtractFeature(this.devHandle, (int)position, feature);


            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // The whole 512-byte array becomes the feature, with no length trimming.
                return new FingerprintFeature(feature);
            }
            else if (returnCode == (int)TrustFingerErrorCode.ExtractFeatureFail)
            {
                // ExtractFeatureFail gets its own exception type; other codes become
                // TrustFingerException.
                throw new ExtractFeatureException(TrustFingerErrorCode.ExtractFeatureFail);
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
        }

        /// <summary>
        /// Extracts an ANSI template and records its real length next to the fixed buffer.
        /// </summary>
        public ANSIFingerprintFeature ExtractANSIFeature(FingerPosition position)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // Fixed 512-byte buffer for the native ANSI extractor.
            byte[] feature = new byte[512]; // could not be change;

            // Works from the handle and the finger position; no image is passed.
            int returnCode = NativeMethod.ARAFPSCAN_ExtractANSIFeature(this.devHandle, (int)position, feature);


            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // The real template length is read back from the buffer itself by a second native
                // call.
                int actualFeatureLength = 0;
                NativeMethod.ARAFPSCAN_GetANSIFeatureLength(feature, ref actualFeatureLength);
                // Gets the full 512-byte buffer plus the measured length, e.g. a 300-byte template
                // leaves 212 unused bytes.
                return new ANSIFingerprintFeature(feature, actualFeatureLength) { FingerPosition = position };
            }
            else if (returnCode == (int)TrustFingerErrorCode.ExtractFeatureFail)
            {
                // Extraction failure has its own exception type.
                throw new ExtractFeatureException(TrustFingerErrorCode.ExtractFeatureFail);
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// Same flow as ExtractANSIFeature, using the ISO extractor and the ISO length call.
        /// </summary>
        public ISOFingerprintFeature ExtractISOFeature(FingerPosition position)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException(MessageHelper.FormatCode(TrustFingerErrorCode.DeviceNotOpen));
            }
            // Fixed 512-byte buffer for the native ISO extractor.
            byte[] feature = new byte[512]; // could not be change;

            int returnCode = NativeMethod.ARAFPSCAN_ExtractISOFeature(this.devHandle, (int)position, feature);


            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                int actualFeatureLength = 0;
                // The real length is measured from the filled buffer, as in the ANSI path.
                NativeMethod.ARAFPSCAN_GetISOFeatureLength(feature, ref actualFeatureLength);
                return new ISOFingerprintFeature(feature, actualFeatureLength) { FingerPosition = position };
            }
            else if (returnCode == (int)TrustFingerErrorCode.ExtractFeatureFail)
            {
                throw new ExtractFeatureException(TrustFingerErrorCode.ExtractFeatureFail);
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// 获取Led状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns>LED_On/LED_Off</returns>
        public LedStatus GetLedStatus(int index)
        {
            // Only returned when the call reports OK.
            int status = 0;
            // index selects the LED; there is no IsOpen check, so IntPtr.Zero is passed when the
            // device is closed and the native code decides the outcome.
            int returnCode = NativeMethod.ARAFPSCAN_GetLedStatus(this.devHandle, index, ref status);
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // The cast accepts any integer; values other than 0 and 1 give an unnamed
                // LedStatus.
                return (LedStatus)status;
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// 设置Led状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="status">LED_On/LED_Off</param>
        public void SetLedStatus(int index, LedStatus status)
        {
            // On and Off are sent as 1 and 0; as with GetLedStatus there is no IsOpen check.
            int returnCode = NativeMethod.ARAFPSCAN_SetLedStatus(this.devHandle, index, (int)status);
            if (returnCode != (int)TrustFingerErrorCode.OK)
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// combine three finger features into 1 template
        /// </summary>
        /// <param name="feature1"></param>
        /// <param name="feature2"></param>
        /// <param name="feature3"></param>
        /// <returns></returns>
        public byte[] GeneralizeTemplate(byte[] feature1, byte[] feature2, byte[] feature3)
        {
            // All three features are required before the native call.
            if (feature1 == null || feature2 == null || feature3 == null)
            {
                throw new ArgumentNullException("fearture could not be null");
            }
            // The merged template is written into a fixed 512-byte buffer and returned whole.
            byte[] template = new byte[512];
            // Merges the three feature arrays through the device handle.
            int returnCode = NativeMethod.ARAFPSCAN_GeneralizeTemplate(this.devHandle, feature1, feature2, feature3, template);

            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return template;
            }
            else if (returnCode == (int)TrustFingerErrorCode.GeneralizeTemplateFail)
            {
                // Rebuilt from the enum value; equal to returnCode here.
                throw new TrustFingerException((int)TrustFingerErrorCode.GeneralizeTemplateFail);
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// convert System.Drawing.Bitmap to byte array
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static byte[] BitmapToByteArray(System.Drawing.Bitmap image)
        {
            byte[] byte_pixel = null;
            // Only 8bpp indexed images pass; every other format throws a plain Exception.
            if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                // ReadWrite lock because the bytes are written back into the bitmap below.
                System.Drawing.Imaging.BitmapData bitmapData = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadWrite, image.PixelFormat);

                int imagepixels = image.Width * image.Height;
                // 8 / 8 = 1 byte per pixel for this format, so the result holds width times height
                // bytes without row padding.
                int BytesPerPixel = System.Drawing.Image.GetPixelFormatSize(image.PixelFormat) / 8;
                byte[] TmpPixels = new byte[imagepixels * BytesPerPixel];
                IntPtr ptr = bitmapData.Scan0;
                // Rows are padded to the stride, a multiple of 4 bytes, so each row is copied on its own.
                int rowLength = image.Width * BytesPerPixel;
                for (int row = 0; row < image.Height; row++)
                {
                    // E.g. width 250 gives a 250-byte row but a 252-byte stride, so row 1 is read
                    // from Scan0 + 252 and placed at offset 250.
                    Marshal.Copy(ptr + row * bitmapData.Stride, TmpPixels, row * rowLength, rowLength);
                }
                // The caller gets a separate clone, so later changes to it do not reach TmpPixels
                // or the bitmap.
                byte_pixel = (byte[])TmpPixels.Clone();
                for (int row = 0; row < image.Height; row++)
                {
                    // The same bytes are written back row by row, skipping the stride padding.
                    Marshal.Copy(TmpPixels, row * rowLength, ptr + row * bitmapData.Stride, rowLength);
                }
                // Must follow the write-back; the bitmap stays locked until this call.
                image.UnlockBits(bitmapData);
            }
            else
            {
                throw new Exception("8bpp indexed image required");
            }
            return byte_pixel;
        }
        /// <summary>
        /// analyze fingerprint image quality. 
        /// </summary>
        /// <param name="image"></param>
        /// <returns>return Image quality 0-100</returns>
        public int ImageQuality(System.Drawing.Bitmap image)
        {
            // Null is rejected before the format check reads PixelFormat.
            if (image == null) { throw new ArgumentNullException("image"); }
            // 8bpp indexed bitmaps give their palette indexes directly, not colours looked up
            // through the palette.
            if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                var raw = BitmapToByteArray(image);
                return ImageQuality(raw, image.Width, image.Height);
            }
            else
            {
                // Other formats are turned into 8-bit grey levels, one byte a pixel.
                byte[] raw = new byte[image.Width * image.Height];
                for (int y = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        // GetPixel handles any format GDI+ can read, one pixel per call.
                        System.Drawing.Color color = image.GetPixel(x, y);
                        // The weights sum to 1000, so white (255,255,255) gives 255 and pure red
                        // (255,0,0) gives 76245 / 1000 = 76 after integer division.
                        raw[y * image.Width + x] = (byte)((color.R * 299 + color.G * 587 + color.B * 114) / 1000);
                    }
                }
                // Both paths end in the raw overload with one byte per pixel.
                return ImageQuality(raw, image.Width, image.Height);
            }
        }
        /// <summary>
        /// analyze fingerprint image quality.
        /// </summary>
        /// <param name="raw">raw image data of fingerprint</param>
        /// <param name="width">image width</param>
        /// <param name="height">image height</param>
        /// <returns>return Image quality 0-100</returns>
        public int ImageQuality(byte[] raw, int width, int height)
        {
            // This overload needs no open device or handle.
            if (raw == null) { throw new ArgumentNullException("image"); }
            byte quality = 0;
            // Only the array and the given sizes are passed, so width times height must describe
            // raw.
            int returnCode = NativeMethod.ARAFPSCAN_ImgQuality(width, height, raw, out quality);
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                // The byte widens to int; the 0-100 range comes from the native call.
                return quality;
            }
            else { throw new TrustFingerException(returnCode); }
        }
        /// <summary>
        /// 比较两个指纹特征
        /// </summary>
        /// <param name="level">匹配阈值级别</param>
        /// <param name="source">模板1</param>
        /// <param name="target">模板2</param>
        /// <returns></returns>
        public VerifyResult Verify(int level, byte[] source, byte[] target)
        {
            // Both templates are required before the native call.
            if (source == null || target == null)
            {
                throw new ArgumentNullException("fearture could not be null");
            }
            VerifyResult result = new VerifyResult();
            int similarity = 0;
            int isMatch = 0;
            // The device handle serves as the matching context; TrustFingerVerify makes the same
            // call with its own algorithm context instead.
            int returnCode = NativeMethod.ARAFPSCAN_Verify(this.devHandle, level, source, target, out similarity, out isMatch);

            // OK and VerifyFail both yield a result: VerifyFail means a comparison below the
            // threshold, not an error. Only isMatch == 1 counts as a match.
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                result.Similarity = similarity;
                result.IsMatch = isMatch == 1;
            }
            else if (returnCode == (int)TrustFingerErrorCode.VerifyFail)
            {
                result.Similarity = similarity;
                result.IsMatch = isMatch == 1;
            }
            else
            {
                // Any code other than OK or VerifyFail throws with the raw value.
                throw new TrustFingerException(returnCode);
            }
            return result;
        }
        /// <summary>
        /// 开始指纹流实时采集
        /// </summary>
        /// <returns></returns>
        public void BeginLiveCapture()
        {
            // No IsOpen check; the native code alone decides whether streaming starts, and the two
            // live readers take frames from it until EndLiveCapture or Close.
            int returnCode = NativeMethod.ARAFPSCAN_BeginLiveCapture(this.devHandle);
            if (returnCode != (int)TrustFingerErrorCode.OK)
            {
                throw new TrustFingerException(returnCode);
            }
        }
        /// <summary>
        /// 实时获取指纹流,返回值是灰度数据
        /// </summary>
        /// <returns></returns>
        public LiveCaptureFingerprintRawData LiveCaptureRawData()
        {
            // A closed device yields a Stop frame instead of an exception, so a caller polling
            // frames can stop on CaptureStatus.
            if (!this.IsOpen)
            {
                // Only CaptureStatus is set; width and height stay at their defaults.
                return new LiveCaptureFingerprintRawData
                {
                    CaptureStatus = LiveCaptureStatus.Stop
                };
            }
            // 从指纹采集仪实时获取一张原始指纹图像
            byte[] imageData = new byte[this.ImageHeight * this.ImageWidth];
            // No timeout: each call reads one frame from the running stream.
            int returnCode = NativeMethod.ARAFPSCAN_LiveCaptureRawData(this.devHandle, imageData);

            // OK gives a Capturing frame marked not fake.
            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return new LiveCaptureFingerprintRawData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.FALSE

                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.LiveCaptureNotOpen)
            {
                // This code throws rather than returning a Stop frame, so Stop only ever signals a
                // closed device.
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.LiveCaptureNotOpen));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked TRUE.
                return new LiveCaptureFingerprintRawData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.TRUE

                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                // Returned only while LFD is enabled, marked UNKNOWN.
                return new LiveCaptureFingerprintRawData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN

                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                // NoFinger frames still count as Capturing, so polling continues.
                return new LiveCaptureFingerprintRawData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Any other code, including fake results with LFD off, throws.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }

        /// <summary>
        /// Bitmap counterpart of LiveCaptureRawData, with a buffer of the pixel area plus 1078
        /// bytes as in CaptureBitmapData.
        /// </summary>
        public LiveCaptureFingerprintBitmapData LiveCaptureBitmapData()
        {
            // Closed devices give a Stop frame, as in the raw live reader.
            if (!this.IsOpen)
            {
                return new LiveCaptureFingerprintBitmapData
                {
                    CaptureStatus = LiveCaptureStatus.Stop
                };
            }
            // 从指纹采集仪实时获取一张BMP指纹图像
            byte[] imageData = new byte[this.ImageWidth * this.ImageHeight + 1078];
            // One frame from the running stream, written into the whole untrimmed buffer.
            int returnCode = NativeMethod.ARAFPSCAN_LiveCaptureBitmap(this.devHandle, imageData);

            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                return new LiveCaptureFingerprintBitmapData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.FALSE

                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.LiveCaptureNotOpen)
            {
                // No running stream throws rather than returning Stop.
                throw new CaptureException(MessageHelper.FormatCode(TrustFingerErrorCode.LiveCaptureNotOpen));
            }
            else if ((returnCode == (int)TrustFingerErrorCode.FakeFinger) && this.IsLFD)
            {
                return new LiveCaptureFingerprintBitmapData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.TRUE

                };
            }
            else if ((returnCode == (int)TrustFingerErrorCode.UnknownFinger) && this.IsLFD)
            {
                return new LiveCaptureFingerprintBitmapData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.UNKNOWN

                };
            }
            else if (returnCode == (int)TrustFingerErrorCode.NoFinger)
            {
                return new LiveCaptureFingerprintBitmapData(imageData)
                {
                    Width = this.ImageWidth,
                    Height = this.ImageHeight,
                    CaptureStatus = LiveCaptureStatus.Capturing,
                    FakeFingerStatus = IsFakeFinger.FALSE
                };
            }
            else
            {
                // Remaining codes throw with the formatted raw value.
                throw new CaptureException(MessageHelper.FormatReturnCode(returnCode));
            }
        }
        /// <summary>
        /// 停止指纹流实时采集
        /// </summary>
        public void EndLiveCapture()
        {
            // The return code is ignored, so ending a stream that never began is silent; Close
            // calls this every time it releases a handle.
            NativeMethod.ARAFPSCAN_EndLiveCapture(this.devHandle);
        }
    }
}
