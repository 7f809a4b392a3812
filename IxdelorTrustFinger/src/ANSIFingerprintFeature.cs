/*
 * Holds an ANSI minutiae record as a buffer plus its count of valid bytes, with a finger position
 * the caller may set.
 */
namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// ANSI/INCITS 378 finger minutiae record
    /// </summary>
    public class ANSIFingerprintFeature : FingerprintFeature
    {
        public ANSIFingerprintFeature(byte[] featureData, int length)
            : base(featureData, length)
        {
        }
        public FingerPosition FingerPosition { get; set; }
    }
}
