/*
 * Holds an ISO minutiae record as a buffer plus its count of valid bytes, with a finger position
 * the caller may set.
 */
namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// ISO/IEC 19794-2 finger minutiae record
    /// </summary>
    public class ISOFingerprintFeature : FingerprintFeature
    {
        public ISOFingerprintFeature(byte[] featureData, int length)
            : base(featureData, length)
        {
        }
        public FingerPosition FingerPosition { get; set; }
    }
}
