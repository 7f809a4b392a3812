/*
 * Holds a reader's description as properties with private setters, which are filled after
 * construction by Clone copying each value from a native description.
 */
using System;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Description of a fingerprint reader
    /// </summary>
    public class DeviceDescription
    {
        public string SerialNumber { get; private set; }
        public string Manufacturer { get; private set; }
        public string ProductName { get; private set; }
        public string ProductModel { get; private set; }
        public string FirmwareVersion { get; private set; }
        public string HardwareVersion { get; private set; }
        public int ImagePixelWidth { get; private set; }
        public int ImagePixelHeight { get; private set; }
        public int Resolution { get; private set; }
        /// <summary>
        /// Stored as an unsigned 16-bit value, so it ranges from 0 to 65535.
        /// </summary>
        public UInt16 DeviceId { get; private set; }

        /// <summary>
        /// Copy the values of a description read from the native library.
        /// </summary>
        internal void Clone(NativeDeviceDescription native)
        {
            // Clone sets every property, and the setters are private, so Clone is the only place
            // these values change after construction.
            SerialNumber = native.SerialNumber;
            Manufacturer = native.Manufacturer;
            ProductName = native.ProductName;
            ProductModel = native.ProductModel;
            FirmwareVersion = native.FirmwareVersion;
            HardwareVersion = native.HardwareVersion;
            // These values are the image size in pixels, so an 8-bit raw frame of this reader
            // takes width times height bytes, e.g. 256 by 360 gives 92160.
            ImagePixelWidth = native.ImagePixelWidth;
            ImagePixelHeight = native.ImagePixelHeight;
            Resolution = native.Resolution;
            DeviceId = native.DeviceId;
        }
    }
}
