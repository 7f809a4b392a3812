namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// ISO/IEC 19794 Standard Image Compression Algorithm
    /// </summary>
    public enum ISOImageCompressionAlgorithm
    {
        /// <summary>
        /// Uncompressed, native format
        /// </summary>
        UnCompressed = 0,
        /// <summary>
        /// Passed to the native capture as its integer value, so the numbers must match the native
        /// codes.
        /// </summary>
        BitPacked = 1,
        /// <summary>
        /// Uncompress WSQ format
        /// </summary>
        WSQ = 2,
        /// <summary>
        /// Uncompress JPEG
        /// </summary>
        JPEG = 3,
        /// <summary>
        /// Uncompress JPEG2000
        /// </summary>
        JPEG2000 = 4,
        /// <summary>
        /// PNG
        /// </summary>
        PNG = 5,
    }
}
