namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// 8-bit grey pixels, one byte each, rows top-down.
    /// </summary>
    public class RawFingerprintImageData : FingerprintImage
    {
        public RawFingerprintImageData(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
