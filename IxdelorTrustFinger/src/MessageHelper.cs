/*
 * Turns a native return code into text made of a name and the number, which TrustFingerException
 * uses as its message.
 */
using System;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Readable messages for the SDK's return codes.
    /// </summary>
    internal static class MessageHelper
    {
        public static string FormatCode(TrustFingerErrorCode code)
        {
            return FormatReturnCode((int)code);
        }

        public static string FormatReturnCode(int code)
        {
            // An undefined code N gives "Unknown error (error code N)".
            string name = Enum.IsDefined(typeof(TrustFingerErrorCode), code) ? ((TrustFingerErrorCode)code).ToString() : "Unknown error";
            return name + " (error code " + code + ")";
        }
    }
}
