/*
 * Fixed-layout mirror of the native device description, filled by reference in
 * TrustFingerDevice.Open and then handed to DeviceDescription.Clone. The strings are inline
 * fixed-size character buffers, so field order and every SizeConst must match the native layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdelor.TrustFinger
{
    internal struct NativeDeviceDescription
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string SerialNumber;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Manufacturer;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]

        public string ProductName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ProductModel;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string FirmwareVersion;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string HardwareVersion;

        public Int32 ImagePixelWidth;

        public Int32 ImagePixelHeight;

        public Int32 Resolution;

        public UInt16 DeviceId;

        /// <summary>
        /// I1 marshals each flag as one byte instead of the default four-byte BOOL, which keeps the
        /// offsets of the following fields in line.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public Boolean IsUSBSupported;

        [MarshalAs(UnmanagedType.I1)]
        public Boolean IsUARTSupported;

        [MarshalAs(UnmanagedType.I1)]
        public Boolean IsSPISupported;

        [MarshalAs(UnmanagedType.I1)]
        public Boolean IsLedSupported;
    }
}
