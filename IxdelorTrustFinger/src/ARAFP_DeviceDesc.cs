using System.Runtime.InteropServices;
using System.Security;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Description of a Fingerprint Sensor
    /// </summary>
    struct ARAFP_DeviceDesc
    {
        /// <summary>
        /// serial number of device, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string serialNumber;
        /// <summary>
        /// vendor of device, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string companyName;
        /// <summary>
        /// product name, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string productName;
        /// <summary>
        /// product model, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string productModel;
        /// <summary>
        /// firmware version, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string fwVersion;
        /// <summary>
        /// hardware version, a read-only character string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string hwVersion;
        /// <summary>
        /// image width，unit in pixel
        /// </summary>
        public int imageWidth;
        /// <summary>
        /// image height，unit in pixel
        /// </summary>
        public int imageHeight;
        /// <summary>
        /// dpi. DPI DEFAULT 500, the field of fingerprint
        /// sensor has a default dpi before being calibrated 
        /// with the tester, namely after the tester scans
        /// calibration slice. In most cases, this parameter will not change
        /// </summary>
        public int Dpi;
        /// <summary>
        /// whether the fingerprint sensor supports USB communication, true means support
        /// </summary>
        public bool isUSBSupported;
        /// <summary>
        /// whether the fingerprint sensor supports UART communication, true means support
        /// </summary>
        public bool isUARTSupported;
        /// <summary>
        /// whether the fingerprint sensor supports SPI communication, true means support
        /// </summary>
        public bool isSPISupported;
        /// <summary>
        /// device open status
        /// </summary>
        public bool IsHandleOpened;
    }
}
