using System;
using Ixdelor.TrustFinger;

namespace Demo
{
    /// <summary>
    /// One selectable scanner entry, pairing its display name with the index the SDK uses to open
    /// it.
    /// </summary>
    public class DeviceItem
    {
        /// <summary>
        /// Name of the device.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Index of the device.
        /// </summary>
        public int DeviceIndex
        {
            get;
            set;
        }
    }
}
