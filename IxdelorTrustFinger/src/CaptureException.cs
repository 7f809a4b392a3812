using System;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// A capture did not give an image.
    /// </summary>
    public class CaptureException : Exception
    {
        public CaptureException(string message)
            : base(message)
        {
        }
    }
}
