namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// One frame of a live capture; a stopped capture has no image.
    /// </summary>
    public abstract class LiveCaptureFingerprintImage : FingerprintImage
    {
        protected LiveCaptureFingerprintImage(byte[] imageData)
            : base(imageData)
        {
        }
        public LiveCaptureStatus CaptureStatus { get; internal set; }
    }
}
