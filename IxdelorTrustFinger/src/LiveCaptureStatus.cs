namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Live Capture Finger Print image status
    /// </summary>
    public enum LiveCaptureStatus
    {
        /// <summary>
        /// Live Capturing
        /// </summary>
        Capturing = 0,
        /// <summary>
        /// Stop Live Capture
        /// </summary>
        Stop = 1
    }
}
