namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// SDK-wide calls: start and stop the SDK, and enumerate the readers.
    /// </summary>
    public static class TrustFingerManager
    {
        /// <summary>
        /// Initialize the SDK; must come before any other call.
        /// </summary>
        public static void GlobalInitialize()
        {
            Check(NativeMethod.ARAFPSCAN_GlobalInit());
        }
        /// <summary>
        /// Release the SDK.
        /// </summary>
        public static void GlobalFree()
        {
            Check(NativeMethod.ARAFPSCAN_GlobalFree());
        }
        /// <summary>
        /// Number of connected readers.
        /// </summary>
        public static int GetDeviceCount()
        {
            int count = 0;
            Check(NativeMethod.ARAFPSCAN_GetDeviceCount(ref count));
            return count;
        }
        /// <summary>
        /// Description of the reader at the index.
        /// </summary>
        public static DeviceDescription GetDeviceDescription(int deviceIndex)
        {
            NativeDeviceDescription nativeDesc = new NativeDeviceDescription();
            Check(NativeMethod.ARAFPSCAN_GetDeviceDescription(deviceIndex, ref nativeDesc));
            DeviceDescription desc = new DeviceDescription();
            desc.Clone(nativeDesc);
            return desc;
        }

        private static void Check(int returnCode)
        {
            if (returnCode != (int)TrustFingerErrorCode.OK)
            {
                throw new TrustFingerException(returnCode);
            }
        }
    }
}
