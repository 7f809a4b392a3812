namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// No feature could be extracted from the last capture.
    /// </summary>
    public class ExtractFeatureException : TrustFingerException
    {
        public ExtractFeatureException(TrustFingerErrorCode errorCode)
            : base((int)errorCode)
        {
        }
    }
}
