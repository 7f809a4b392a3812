/*
 * Holds a feature as a byte buffer together with a count of how many of its bytes are valid.
 */
namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Fingerprint feature in the reader's own format
    /// </summary>
    public class FingerprintFeature : IFingerprintFeature
    {
        /// <summary>
        /// Treats the whole array as valid, and a null array throws here because its Length is
        /// read.
        /// </summary>
        public FingerprintFeature(byte[] featureData)
            : this(featureData, featureData.Length)
        {
        }
        /// <summary>
        /// Subclasses pass a shorter valid length, and the array reference is stored as is.
        /// </summary>
        protected FingerprintFeature(byte[] featureData, int length)
        {
            FeatureData = featureData;
            Length = length;
        }
        public byte[] FeatureData { get; private set; }
        public int Length { get; private set; }
    }
}
