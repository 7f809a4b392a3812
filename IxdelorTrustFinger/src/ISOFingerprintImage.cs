namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// ISO/IEC 19794-4 finger image record
    /// </summary>
    public class ISOFingerprintImage : StandardFingerprintImage
    {
        public ISOFingerprintImage(byte[] imageData)
            : base(imageData)
        {
        }
    }
}
