using System;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A native call returned an error code.
    /// </summary>
    public class TrustFingerException : Exception
    {
        public TrustFingerException(int errorCode)
            : base(MessageHelper.FormatReturnCode(errorCode))
        {
            ErrorCode = errorCode;
        }
        /// <summary>
        /// The native return code
        /// </summary>
        public int ErrorCode { get; private set; }
    }
}
