namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Similarity is filled even when IsMatch is false.
    /// </summary>
    public class VerifyResult
    {
        /// <summary>
        /// Get comparison
        /// </summary>
        public int Similarity { get; set; }
        /// <summary>
        /// Determine if match
        /// </summary>
        public bool IsMatch { get; set; }
    }
}
