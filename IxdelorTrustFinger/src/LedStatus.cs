namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Led Light
    /// </summary>
    public enum LedStatus
    {
        /// <summary>
        /// Cast directly from the native status, so these values must match the native ones.
        /// </summary>
        On = 1,
        Off = 0
    }
}
