namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// fingerprint feature
    /// </summary>
    public interface IFingerprintFeature
    {
        /// <summary>
        /// feature data
        /// </summary>
        byte[] FeatureData { get; }
        /// <summary>
        /// Number of valid template bytes; may be smaller than FeatureData.Length.
        /// </summary>
        int Length { get; }
    }

}
