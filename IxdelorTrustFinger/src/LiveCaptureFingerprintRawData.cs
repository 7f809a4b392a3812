namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A live frame as 8-bit grey pixels
    /// </summary>
    public class LiveCaptureFingerprintRawData : LiveCaptureFingerprintImage
    {
        public LiveCaptureFingerprintRawData()
            : base(null)
        {
        }
        public LiveCaptureFingerprintRawData(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
