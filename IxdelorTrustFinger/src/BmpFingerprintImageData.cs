namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A whole 8-bit grey .bmp file.
    /// </summary>
    public class BmpFingerprintImageData : FingerprintImage
    {
        public BmpFingerprintImageData(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
