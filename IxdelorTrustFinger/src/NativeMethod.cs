/*
 * Declares the entry points of the reader's native library, and each returns an int code that the
 * managed wrappers compare with OK. Global init comes first; opening a device by index then gives
 * a handle that capture, extraction, template and LED calls take until the device is closed.
 * Matching uses a separate algorithm context handle, and global free ends the session.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Imports of the reader's native library. Every call returns a TrustFingerErrorCode value.
    /// </summary>
    internal static class NativeMethod
    {
        /// <summary>
        /// Base name of the native library: libARAFPSCAN.so on Linux, ARAFPSCAN.dll on Windows.
        /// </summary>
        private const string LibraryName = "ARAFPSCAN";

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GlobalInit();

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GlobalFree();

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GetDeviceCount(ref int count);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GetDeviceDescription(int deviceIndex, ref NativeDeviceDescription description);

        /// <summary>
        /// The handle is written through ref, and CloseDevice also takes it by ref so the library
        /// can update the caller's variable.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_OpenDevice(ref IntPtr handle, int deviceIndex);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CloseDevice(ref IntPtr handle);

        /// <summary>
        /// A managed bool is marshalled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_EnableLFD(IntPtr handle, bool enable, int level);

        /// <summary>
        /// The caller allocates the buffer and no size is passed, so it must already be large
        /// enough for a whole image.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CaptureRawData(IntPtr handle, int timeout, byte[] rawData);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CaptureBitmapData(IntPtr handle, int timeout, byte[] bmpData);

        /// <summary>
        /// Unlike the raw and bitmap captures, these two pass a length by ref along with the
        /// buffer, plus a finger position and a compression code.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CaptureISOData(IntPtr handle, int timeout, int position, int compression, byte[] isoData, ref int length);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CaptureANSIData(IntPtr handle, int timeout, int position, int compression, byte[] ansiData, ref int length);

        /// <summary>
        /// The feature buffers are allocated by the caller, and no size is passed.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_ExtractFeature(IntPtr handle, int position, byte[] feature);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_ExtractISOFeature(IntPtr handle, int position, byte[] feature);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_ExtractANSIFeature(IntPtr handle, int position, byte[] feature);

        /// <summary>
        /// Reads a record's valid length from its buffer, which matches the buffer-and-length pair
        /// kept by the feature classes.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GetISOFeatureLength(byte[] feature, ref int length);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GetANSIFeatureLength(byte[] feature, ref int length);

        /// <summary>
        /// Combines three features into one template, which is written to the caller's buffer.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GeneralizeTemplate(IntPtr handle, byte[] feature1, byte[] feature2, byte[] feature3, byte[] template);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_CreateAlgorithmContext(ref IntPtr handle);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_DestroyAlgorithmContext(ref IntPtr handle);

        /// <summary>
        /// Takes the algorithm context handle, not a device handle, and sets both out values; the
        /// demo offers levels 1 to 5.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_Verify(IntPtr handle, int level, byte[] source, byte[] target, out int similarity, out int isMatch);

        /// <summary>
        /// Needs no handle: quality comes from the width, height and raw pixels alone.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_ImgQuality(int width, int height, byte[] raw, out byte quality);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_GetLedStatus(IntPtr handle, int index, ref int status);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_SetLedStatus(IntPtr handle, int index, int status);

        /// <summary>
        /// A live capture runs as Begin, then any number of frame calls, then End.
        /// </summary>
        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_BeginLiveCapture(IntPtr handle);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_LiveCaptureRawData(IntPtr handle, byte[] rawData);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_LiveCaptureBitmap(IntPtr handle, byte[] bmpData);

        [DllImport(LibraryName)]
        public static extern int ARAFPSCAN_EndLiveCapture(IntPtr handle);
    }
}
