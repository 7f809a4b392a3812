namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A finger image record of the ISO or ANSI standard.
    /// </summary>
    public abstract class StandardFingerprintImage : FingerprintImage
    {
        protected StandardFingerprintImage(byte[] imageData)
            : base(imageData)
        {
        }
        public ISOImageCompressionAlgorithm CompressionAlgorithm { get; internal set; }
        public FingerPosition FingerPosition { get; internal set; }
    }
}
