namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// ANSI/INCITS 381 finger image record
    /// </summary>
    public class ANSIFingerprintImage : StandardFingerprintImage
    {
        public ANSIFingerprintImage(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
