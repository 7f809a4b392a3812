namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A live frame as a .bmp file
    /// </summary>
    public class LiveCaptureFingerprintBitmapData : LiveCaptureFingerprintImage
    {
        public LiveCaptureFingerprintBitmapData()
            : base(null)
        {
        }
        public LiveCaptureFingerprintBitmapData(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
